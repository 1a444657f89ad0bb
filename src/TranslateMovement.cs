using UnityEngine;

public class TranslateMovement : MonoBehaviour
{
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along the local x axis at speed units per second, independent of frame rate.
        transform.Translate(speed * Time.deltaTime, 0f, 0f);
    }
}
