using UnityEngine;

public class LineTest : MonoBehaviour
{
    private LineRenderer lr;
    // Start is called before the first frame update
    void Start()
    {
        lr = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        lr.SetPosition(0, transform.position);

        RaycastHit hit;
        // Physics.Raycast queries 3D colliders only, so Collider2D objects are not hit.
        if (Physics.Raycast(transform.position, transform.up, out hit))
        {
            if (hit.collider)
            {
                if (hit.collider.tag == "Player")
                {
                    Debug.Log("nx");
                }
                lr.SetPosition(1, hit.point);
            }
        }
        else lr.SetPosition(1, transform.position + transform.up * 5000);
    }
}
