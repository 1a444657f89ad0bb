/*
 * Holds a player reference; Start and both public methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;




public class MobileUICtrl : MonoBehaviour
{

    public GameObject player;

    void Start()
    {

    }

    public void MobileControl()
    {
    }

    public void MobileStop()
    {
    }
}
