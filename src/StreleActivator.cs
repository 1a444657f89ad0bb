/*
 * When the player enters, this sets new horizontal and vertical speeds on the enemy's
 * SimpleMovement and destroys the boxCol collider.
 */
using UnityEngine;

public class StreleActivator : MonoBehaviour
{
    public GameObject enemy;

    SimpleMovement moveScript;

    public BoxCollider2D boxCol;

    public float newSpeed;
    public float newSpeedY;

    void Start()
    {
        moveScript = enemy.GetComponent<SimpleMovement>();
   
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            moveScript.speed = newSpeed;
            moveScript.speedY = newSpeedY;
            Destroy(boxCol);
        }
    }
}
