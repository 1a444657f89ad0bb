/*
 * At start, moves this UI element to sibling index SortingOrder, which sets its draw order among
 * siblings.
 */
using UnityEngine;

public class RectTransformSortingLayer : MonoBehaviour
{
    public int SortingOrder;

    void Start()
    {
        RectTransform rt = this.gameObject.GetComponent<RectTransform>();
        rt.SetSiblingIndex(SortingOrder);
    }


}
