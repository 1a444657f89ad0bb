/*
 * While the player stays in this trigger, this calls kryptis every physics step with code 1 to 4
 * for the first flag set, checked as up, down, left, right. With no flag set, nothing is called.
 * The PlayerCtrl is found once in Start.
 */
using UnityEngine;

public class TopDownBlock : MonoBehaviour
{
    PlayerCtrl playerCtrl;

    public bool up;
    public bool down;
    public bool left;
    public bool right;

    void Start()
    {
        playerCtrl = FindObjectOfType(typeof(PlayerCtrl)) as PlayerCtrl;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (up == true)
            {
                playerCtrl.kryptis(1);
            }
            else if (down == true)
            {
                playerCtrl.kryptis(2);
            }
            else if (left == true)
            {
                playerCtrl.kryptis(3);
            }
            else if (right == true)
            {
                playerCtrl.kryptis(4);
            }
        }
    }
}
