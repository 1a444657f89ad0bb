/*
 * Scrolls a background texture and picks its sprite from the saved tile colour.
 */
using UnityEngine;


public class Parallax : MonoBehaviour
{
    private float offSetX;
    private Material mat;
    public bool parallaxActive;

    public Sprite bg;

    public GameObject player;
    private PlayerCtrl playerCtrl;
    private SpriteRenderer sr;

    void Awake()
    {

        sr = GetComponent<SpriteRenderer>();

        // Colours 1, 2 and 3 each load their own sprite. Any other value, 4 included, loads
        // bg_zalia.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            sr.sprite = Resources.Load<Sprite>("BG/bg_elek");
        }else if(DataCtrl.instance.data.tileColor == 2)
        {
            sr.sprite = Resources.Load<Sprite>("BG/bg_melyna");
        }else if(DataCtrl.instance.data.tileColor == 3)
        {
            sr.sprite = Resources.Load<Sprite>("BG/bg_viol");
        }
        else
        {
            sr.sprite = Resources.Load<Sprite>("BG/bg_zalia");
        }

        useGUILayout = false;
        // The scrolling below changes this material's texture offset.
        mat = GetComponent<Renderer>().material;

        playerCtrl = player.GetComponent<PlayerCtrl>();

        parallaxActive = false;
    }

    void LateUpdate()
    {

        // Scrolls only after parallaxActive is set, because Awake clears it, and never for colour
        // 4. The 0.001 step is per frame, not per second, so at 60 fps the offset grows by 0.06
        // each second.
        if(parallaxActive && DataCtrl.instance.data.tileColor != 4)
        {
            offSetX += 0.001f;
            mat.SetTextureOffset("_MainTex", new Vector2(offSetX, 0));
        }

    }

    public void ResetParallax()
    {
        offSetX = 0;
        mat.SetTextureOffset("_MainTex", new Vector2(offSetX, 0));
    }
}
