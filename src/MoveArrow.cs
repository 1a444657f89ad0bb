/*
 * Aims and launches with a mouse drag. While canInteract and controllerChoseThis are both set, the
 * arrow sprite shows. A press starts tracking, and the drag rotates or moves the arrow between two
 * x limits. The release pushes rb along the arrow head's right axis and hands control back through
 * playerCtrl.canMoveArrow.
 */
using UnityEngine;

public class MoveArrow : MonoBehaviour
{

    public GameObject arrowHead;

    public bool canInteract = true;

    private float mouseDistance;
    private float lastMouseDistance;
    private float moveByWhat;
    private Vector3 lastPos;
    private bool trackMouse;
    private float totalMoved;

    public Transform pointB;
    public Transform pointC;

    private float remainingMouseDistance;


    public GameObject player;
    public Rigidbody2D rb;
    private PlayerCtrl playerCtrl;

    public bool controllerChoseThis;
    public SpriteRenderer arrowSprite;

    private bool galiJudet;
    public bool galiSpaust;


    void Start()
    {

        lastPos = Vector3.zero;
        playerCtrl = player.GetComponent<PlayerCtrl>();



    }

    void Update()
    {

        if(canInteract && controllerChoseThis)
        {
            arrowSprite.enabled = true;

            // A drag can start only while galiSpaust is true. This class only clears that flag, so
            // each time it is set allows one press. GetMouseButton also accepts a button that is
            // already held down.
            if (galiSpaust && Input.GetMouseButton(0))
            {
                trackMouse = true;
                lastPos = Input.mousePosition;
                galiJudet = true;
                galiSpaust = false;
            }

            

            if (Input.GetMouseButtonUp(0) && galiJudet)
            {
                canInteract = false;
                rb.AddForce(arrowHead.transform.right * 600);
                trackMouse = false;
                // The x movement counted while the arrow moved is taken off the running total and
                // then reset to zero.
                mouseDistance = mouseDistance - remainingMouseDistance;
                remainingMouseDistance = 0;

                arrowSprite.enabled = false;

                galiJudet = false;

                playerCtrl.canMoveArrow = true;
            }
        }
  

        if (trackMouse)
        {
            Vector3 currentPos = Input.mousePosition;

            mouseDistance += currentPos.x - lastPos.x;
            mouseDistance += currentPos.y - lastPos.y;

            // The drag total adds the x and y mouse deltas. It moves the arrow only toward the
            // allowed side: up past pointB is blocked, and down past pointC is blocked. A drag of
            // 50 px right and 30 px up adds 80, so Translate moves the arrow by -0.8 on its local
            // y axis.
            if((transform.position.x < pointB.transform.position.x && mouseDistance > lastMouseDistance) || (mouseDistance < lastMouseDistance && transform.position.x > pointC.transform.position.x))
            {
                moveByWhat = (mouseDistance - lastMouseDistance) / 100;
                transform.Translate(0, -moveByWhat, 0);
                remainingMouseDistance += currentPos.x - lastPos.x;
            }


            lastMouseDistance = mouseDistance;
            lastPos = currentPos;
        }
    }
}
