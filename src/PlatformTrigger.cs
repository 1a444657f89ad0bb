using UnityEngine;

public class PlatformTrigger : MonoBehaviour
{

    //paimu platformos boxcollider componenta, kad galeciau ignore collisions su ta platform kad liptu ant plt

    public BoxCollider2D boxCol;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Collision is ignored only for this player–platform pair while inside the zone.
            Physics2D.IgnoreCollision(other.GetComponent<Collider2D>(), boxCol);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Passing false restores collision between the pair on exit.
            Physics2D.IgnoreCollision(other.GetComponent<Collider2D>(), boxCol,false);
        }
    }
}
