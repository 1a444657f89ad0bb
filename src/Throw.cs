using UnityEngine;

/// <summary>
/// The potato boss's throws at the cat: FirstThrow starts them, and one follows every interval
/// seconds while this component is enabled.
/// </summary>
public class Throw : MonoBehaviour
{
    public GameObject projectile;
    public Transform throwPos;
    public float throwSpeed = 8f;
    public float interval = 2f;

    public void FirstThrow()
    {
        ThrowAtPlayer();
    }

    void ThrowAtPlayer()
    {
        if (!enabled)
        {
            return;
        }
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        Vector2 direction = player.position - throwPos.position;
        direction.Normalize();
        GameObject thrown = Instantiate(projectile, throwPos.position, Quaternion.identity);
        thrown.GetComponent<Rigidbody2D>().velocity = direction * throwSpeed;
        Invoke("ThrowAtPlayer", interval);
    }
}
