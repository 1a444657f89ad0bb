/*
 * Retags this GameObject "Player" when one of its 2D joints breaks.
 */
using UnityEngine;

public class ChainBreakScript : MonoBehaviour
{
    private void OnJointBreak2D(Joint2D other)
    {
        gameObject.tag = "Player";
    }
}
