/*
 * Each physics step, the object either orbits target about the Z axis by speed degrees or spins in
 * place by speed degrees. freezeRotation then resets its orientation, so it orbits without
 * turning.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public float speed;
    public Transform target;
    public bool freezeRotation;
    public bool requiresTarget = true;
    private Vector3 zAxis = Vector3.forward;

    void FixedUpdate()
    {
        // With requiresTarget true, target must be assigned.
        if(requiresTarget)
            transform.RotateAround(target.position, zAxis, speed);
        else
            transform.Rotate(0, 0, speed);

        if(freezeRotation)
            transform.rotation = Quaternion.identity;
    }
}
