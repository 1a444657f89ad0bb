/*
 * Applies the sorting layer name and order set in the inspector to this object's renderer on
 * Awake.
 */
using UnityEngine;

public class SortingOrder : MonoBehaviour
{
    public string layerToPushTo;
    public int layerNumberToPushTo;
    private void Awake()
    {
        GetComponent<Renderer>().sortingLayerName = layerToPushTo;
        GetComponent<Renderer>().sortingOrder = layerNumberToPushTo;
    }

}
