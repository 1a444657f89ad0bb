/*
 * Moves a Rigidbody2D between pos1 and pos2, one leg per left mouse click. Update flips the target
 * on each press. FixedUpdate moves toward the target at speed units per second and stops once the
 * object sits on it.
 */
using UnityEngine;

public class TriggerTheSpikes : MonoBehaviour
{
    public Transform pos1;
    public Transform pos2;
    public float speed;
    public bool activateSpikes;

    public bool linkPos2;

    private Vector2 nextPos;

    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        // Start aims at pos2 with movement turned on, so the object first travels to pos2 without
        // any click.
        nextPos = pos2.position;

        linkPos2 = true;

        activateSpikes = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (linkPos2 && Input.GetMouseButtonDown(0))
        {
            linkPos2 = false;
            nextPos = pos1.position;
            activateSpikes = true;
        }
        else if(linkPos2 == false && Input.GetMouseButtonDown(0))
        {
            linkPos2 = true;
            nextPos = pos2.position;
            activateSpikes = true;
        }
    }

    private void FixedUpdate()
    {
        // Unity's Vector3 == allows a tiny tolerance, and MoveTowards returns exactly the target
        // once it is within one step. So these checks match on arrival and stop the movement.
        if (transform.position == pos1.position && linkPos2 == false)
        {
            activateSpikes = false;
        }

        if (transform.position == pos2.position && linkPos2 == true)
        {
            activateSpikes = false;
        }

        if (activateSpikes == true)
        {
            Moving(speed);
        }

    }

    private void Moving(float x)
    {
        speed = x;
        rb.MovePosition(Vector2.MoveTowards(transform.position, nextPos, speed * Time.deltaTime));
    }
}
