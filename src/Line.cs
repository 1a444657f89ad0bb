/*
 * Each physics step, draws a two-point LineRenderer segment between startPosition and endPosition
 * so that it follows them as they move.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    private LineRenderer lr;
    public GameObject startPosition;
    public GameObject endPosition;
    Vector3[] positions = new Vector3[2];

    // Start is called before the first frame update
    void Start()
    {
        lr = GetComponent<LineRenderer>();
    }

    private void FixedUpdate()
    {
        positions[0] = startPosition.transform.position;
        positions[1] = endPosition.transform.position;

        lr.positionCount = positions.Length;
        lr.SetPositions(positions);

    }

}
