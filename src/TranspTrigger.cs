/*
 * A one-shot trigger: when the player enters, it starts the fade on the linked enemy's
 * Transparency and deactivates its own GameObject so it cannot fire again.
 */
using UnityEngine;

public class TranspTrigger : MonoBehaviour
{

    public BoxCollider2D boxCol;
    public GameObject enemy;
    private Transparency transparency;

    // Use this for initialization
    void Start()
    {
        transparency = enemy.GetComponent<Transparency>();

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            transparency.MakeTransparent();

            gameObject.SetActive(false);

        }
    }
}
