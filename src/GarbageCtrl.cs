/*
 * Kill zone: the player entering its trigger goes straight to PlayerDied, skipping the death
 * animation, and any other object is destroyed.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GarbageCtrl : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            GameCtrl.instance.PlayerDied(other.gameObject);
        }
        else
        {
            Destroy(other.gameObject);
        }
    }
}
