using UnityEngine;

/// <summary>
/// Holds a camera and target aspect; Start does nothing with them.
/// </summary>
public class ScreenResolutionChanger : MonoBehaviour
{
    public Camera cam;
    public float targetAspect;
    // Start is called before the first frame update
    void Start()
    {
    }
}
