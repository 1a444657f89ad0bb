/*
 * Caches its Animator at start; Update does nothing with it.
 */
using UnityEngine;

public class RecordNewAnim : MonoBehaviour
{
    private Animator anim;

    private void Start()
    {
         anim = GetComponent<Animator>();
    }

    void Update()
    {
		
	}
}
