/*
 * Each frame, turns the object about Z so its X axis eases toward target.
 */
using UnityEngine;

public class RotateObjectTowards : MonoBehaviour {

    public Transform target;
    public float speed = 50;
  

	void Update () {

        if (target != null)
        {
            Vector2 vectorToTarget = target.position - transform.position;
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
            // Slerp clamps t = speed × deltaTime at 1; at speed 50 and 60 fps t ≈ 0.83, so the
            // turn is almost immediate.
            transform.rotation = Quaternion.Slerp(transform.rotation, q, speed * Time.deltaTime);
        }
    }
}
