using UnityEngine;

/// <summary>
/// Makes the linked potato flee when the player enters this trigger.
/// </summary>
public class RunAway : MonoBehaviour
{
    public GameObject potato;
    PotatoeMove potatoMove;
    // Start is called before the first frame update
    void Start()
    {
        // The potato object must carry a PotatoeMove component.
        potatoMove = potato.GetComponent<PotatoeMove>();
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            potatoMove.RunAway();
        }
    }
}
