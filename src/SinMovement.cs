/*
 * Moves an object along its left direction while swinging it in a sine wave along the axis that
 * was its down direction at Start. The object is destroyed after destroyAfterSeconds.
 */
using UnityEngine;

public class SinMovement : MonoBehaviour
{
    public float MoveSpeed;
    public float frequency;
    public float magnitude;
    public int destroyAfterSeconds;
    Vector3 axis;
    Vector3 pos;
    float elapsed;
    public Animator anim;

    /// <summary>
    /// Phase added each physics step, independent of deltaTime. The hard-mode value makes the wave
    /// about 1.25 times faster.
    /// </summary>
    private float pridedamaSuma;

    private void Awake()
    {
        
        if (anim != null)
        {
            if (DataCtrl.instance.data.hardModeAnimation == true)
            {
                anim.speed = DataCtrl.instance.data.newAnimationSpeed;
                pridedamaSuma = 0.0208325f;
            }
            else
            {
                anim.speed = 1f;
                pridedamaSuma = 0.01665f;
            }
        }
        else
        {
            pridedamaSuma = 0.01665f;
        }
    }

    void Start()
    {
        pos = transform.position;
        Destroy(gameObject, destroyAfterSeconds);
        axis = -transform.up;
    }

    void FixedUpdate()
    {
        elapsed += pridedamaSuma;

        pos += -transform.right * Time.deltaTime * MoveSpeed;
        // pos holds the straight-line path, and the sine offset is added on top each step, so the
        // offset never accumulates.
        transform.position = pos + axis * Mathf.Sin(elapsed * frequency) * magnitude;
    }
}
