/*
 * Sets the head sprite once in Awake from the player's saved colour index, mapping the values 0 to
 * 8 onto the nine assigned sprites.
 */
using UnityEngine;

public class HeadChooser : MonoBehaviour
{
    public SpriteRenderer naudojama;
    public Sprite regular;
    public Sprite melynaSv;
    public Sprite melynaTamsiai;
    public Sprite geltona;
    public Sprite oranzine;
    public Sprite raudona;
    public Sprite rozine;
    public Sprite violetine;
    public Sprite zalia;

    private void Awake()
    {
        // Any index outside 0..8 matches no case, so naudojama keeps the sprite it already had.
        // DataCtrl.instance must be set up before this Awake runs.
        switch (DataCtrl.instance.data.zaidejoSpalva)
        {
            case 0:
                naudojama.sprite = regular;
                break;
            case 1:
                naudojama.sprite = melynaSv;
                break;
            case 2:
                naudojama.sprite = melynaTamsiai;
                break;
            case 3:
                naudojama.sprite = geltona;
                break;
            case 4:
                naudojama.sprite = oranzine;
                break;
            case 5:
                naudojama.sprite = raudona;
                break;
            case 6:
                naudojama.sprite = rozine;
                break;
            case 7:
                naudojama.sprite = violetine;
                break;
            case 8:
                naudojama.sprite = zalia;
                break;
        }
    }
}
