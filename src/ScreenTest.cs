using UnityEngine;
public class ScreenTest : MonoBehaviour {
    void Start () {
    useGUILayout = false;

	// set the desired aspect ratio (the values in this example are
	// hard-coded for 16:9, but you could make them into public
	// variables instead so you can set them at design time)
	float targetaspect = 16.0f / 9.0f;

	// determine the game window's current aspect ratio
	float windowaspect = (float)Screen.width / (float)Screen.height;
    // Thresholds bucket the screen: 1.7 and up is 16:9 (about 1.778), 1.5 and up is 3:2, anything
    // narrower is 4:3.
    if (windowaspect >= 1.7)
    {
        DataCtrl.instance.data.AspectRatioScreen=169;
            }
    else if (windowaspect >= 1.5)
    {
        DataCtrl.instance.data.AspectRatioScreen = 32;
    }else {
        DataCtrl.instance.data.AspectRatioScreen = 43;
    }
     

	// current viewport height should be scaled by this amount
	float scaleheight = windowaspect / targetaspect;

	// obtain camera component so we can modify its viewport
	Camera camera = GetComponent<Camera>();

	// if scaled height is less than current height, add letterbox
	if (scaleheight < 1.0f) {  
	Rect rect = camera.rect;

	rect.width = 1.0f;
	rect.height = scaleheight;
	rect.x = 0;
	// Centers the band vertically; with 0.75 height, y = 0.125 leaves equal bars.
	rect.y = (1.0f - scaleheight) / 2.0f;
	
	camera.rect = rect;
	} else { // add pillarbox
	// Wider than 16:9, e.g. 2.0 gives scaleheight 1.125 and width 0.889, centered at x about
	// 0.056.
	float scalewidth = 1.0f / scaleheight;

	Rect rect = camera.rect;

	rect.width = scalewidth;
	rect.height = 1.0f;
	rect.x = (1.0f - scalewidth) / 2.0f;
	rect.y = 0;

	camera.rect = rect;
	}
    }
}
