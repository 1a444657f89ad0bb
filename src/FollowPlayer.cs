using UnityEngine;

/// <summary>
/// The boomerang. It follows the cat; StartAttack throws it away from the cat, or at the boss in a
/// boss fight (the "Boss"-tagged object), and then it flies back.
/// </summary>
public class FollowPlayer : MonoBehaviour
{
    public Transform player;
    public bool bossFight;
    public float speed = 12f;
    public float throwDistance = 6f;

    private Vector3 target;
    private bool flyingOut;

    public void StartAttack()
    {
        if (bossFight)
        {
            target = GameObject.FindGameObjectWithTag("Boss").transform.position;
        }
        else
        {
            target = player.position + new Vector3(throwDistance, 0, 0);
        }
        flyingOut = true;
    }

    /// <summary>
    /// Puts the boomerang back on the cat at once.
    /// </summary>
    public void GetToTransform()
    {
        flyingOut = false;
        transform.position = player.position;
    }

    void Update()
    {
        if (flyingOut)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (transform.position == target)
            {
                flyingOut = false;
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }
    }
}
