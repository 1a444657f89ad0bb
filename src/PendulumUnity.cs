/*
 * Swings the object between two Euler rotations with eased motion.
 */
using UnityEngine;

public class PendulumUnity : MonoBehaviour
{
    public float speed;
    public Vector3 obj1;
    public Vector3 obj2;

    Quaternion fromRotation;
    Quaternion toRotation;
    float elapsed;
    private void Start()
    {
        fromRotation = Quaternion.Euler(obj1);
        toRotation = Quaternion.Euler(obj2);
    }

    void FixedUpdate()
    {
            // elapsed grows by a fixed amount each physics step. With speed 1, PingPong climbs
            // from 0 to 1 over about 60 steps, then falls back, and SmoothStep slows it at both
            // ends.
            elapsed += 0.01665f;
            
            float t = Mathf.SmoothStep(0, 1, Mathf.PingPong(elapsed * speed, 1));
            transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t);        
    }
}
