/*
 * Krenta makes the body dynamic, so physics and gravity start moving it.
 */
using UnityEngine;

public class Spike_btn_Gravity : MonoBehaviour
{
    private Rigidbody2D rb;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }


    public void Krenta()
    {
        rb.isKinematic = false;
    }
}
