using UnityEngine;

public class PendulumUnity : MonoBehaviour
{
    public float speed;
    public Vector3 obj1;
    public Vector3 obj2;

    Quaternion bandomfrom;
    Quaternion bandomto;
    float mmm;
    private void Start()
    {
        bandomfrom = Quaternion.Euler(obj1);
        bandomto = Quaternion.Euler(obj2);
    }

    void FixedUpdate()
    {
            // Advances a fixed ~1/60 per physics step. With speed 1, PingPong reaches obj2 after
            // about 60 steps and returns after 120.
            mmm += 0.01665f;
            
            // SmoothStep eases the swing in and out at both ends.
            float t = Mathf.SmoothStep(0, 1, Mathf.PingPong(mmm * speed, 1));
            transform.rotation = Quaternion.Slerp(bandomfrom, bandomto, t);        
    }
}
