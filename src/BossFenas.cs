using UnityEngine;

/// <summary>
/// Empty component that can be attached and found by type; PotatoeMove enables it when the fight
/// starts.
/// </summary>
public class BossFenas : MonoBehaviour
{

}
