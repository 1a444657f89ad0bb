/*
 * Speeds up a MovingAtoB enemy when the Player enters this trigger. In the fixed mode it sets
 * speed 5 and removes boxCol, so it fires only once if boxCol is this trigger. In adjustable mode
 * it passes greitis1, greitis2 and laukt to AdjustableSpeed on every entry.
 */
using UnityEngine;

public class Kurmis_Activator : MonoBehaviour
{
    MovingAtoB movingAtoB;
    public GameObject enemy;
    public BoxCollider2D boxCol;

    public bool adjustable;
    public float greitis1, greitis2, laukt;
    void Start()
    {
        movingAtoB = enemy.GetComponent<MovingAtoB>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (!adjustable)
            {
                movingAtoB.SpeedChange(5);
                Destroy(boxCol);
            }
            else
            {
                Check();
            }
        }
    }
    void Check()
    {
        movingAtoB.AdjustableSpeed(greitis1, greitis2, laukt, true);
    }
}
