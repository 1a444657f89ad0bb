/*
 * Removes this missile when it enters a trigger tagged GroundEnemy.
 */
using UnityEngine;

public class MissileRedBoss : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("GroundEnemy"))
        {
            Destroy(gameObject);
        }
    }
}
