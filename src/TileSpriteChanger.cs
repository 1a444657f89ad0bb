/*
 * Picks one sprite for a tile when it wakes, from a set of assets loaded out of the Resources
 * folder. A shared tile colour in DataCtrl.instance.data selects one of four themes, and the
 * Inspector flags select the tile shape within that theme. When random colours are on, the colour
 * can be re-rolled, at most once per frame, by whichever tile wakes first in that frame. Each
 * theme maps every shape to a fixed index into the loaded array, and the component then switches
 * itself off.
 */
using UnityEngine;

public class TileSpriteChanger : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake from the same GameObject, so a SpriteRenderer has to be present before any
    /// assignment below.
    /// </summary>
    private SpriteRenderer sr;
    /// <summary>
    /// Shape flags are set in the Inspector. Within a theme, Awake tests them in a fixed order,
    /// from tiles_11 first to crystal3 last, and the first true flag wins. If both tiles_12 and
    /// kolona are set, only the tiles_12 sprite is used. If no tested flag is set, the renderer
    /// keeps the sprite it already had.
    /// </summary>
    public bool tiles_11;
    public bool tiles_12;
    public bool tiles_13;
    public bool tiles_22_tuscias_be_seselio;
    public bool tiles_22_tuscias_be_seselio_su_linija;
    public bool tiles_22_puse_seselio;
    public bool tiles_22_puse_seselio_kaire_linija;
    public bool tiles_22_puse_seselio_desine_linija;
    public bool tiles_22_pilnas_seselis;
    public bool tiles_22_pilnas_seselis_su_linija;

    public bool tile_moving;

    public bool tiles_caution;

    public bool kolona;

    public bool spygliai;

    public bool spygliai_pilni;

    public bool platforma;

    public bool crystal1;
    public bool crystal2;
    public bool crystal3;

    /// <summary>
    /// Holds the rolled theme only until it is copied into the shared data.
    /// </summary>
    private int randomColor;
    /// <summary>
    /// This is static, so every TileSpriteChanger shares one value. It starts at -1, which means
    /// the first tile ever to wake always rolls, because Time.frameCount is never negative.
    /// </summary>
    private static int rolledOnFrame = -1;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();

        // Loads every asset under this Resources path into one array, and every index below
        // depends on that array's order and length. An index past the end throws. An entry that is
        // not a Sprite makes the cast throw.
        Object[] sprites = Resources.LoadAll("EpicTilesSutvarkytas");

        // Random.Range with int arguments excludes the upper bound, so the theme is 1 to 4. The
        // first tile of a loaded scene rolls it and writes it back; the tiles that wake in the same
        // frame keep that theme.
        if (DataCtrl.instance.data.tileColorRandom && rolledOnFrame != Time.frameCount)
        {
            // The frame is recorded as part of the roll, so the other tiles waking in this frame
            // fail the frame test and reuse the stored theme. A tile that wakes in a later frame
            // rolls again.
            rolledOnFrame = Time.frameCount;
            randomColor = Random.Range(1, 5);
            // Writing the roll back to the shared data means this tile and every other tile read
            // the same value in the chains below.
            DataCtrl.instance.data.tileColor = randomColor;
        }

        // Theme 1. A tileColor outside 1 to 4 matches none of the four branches and leaves the
        // sprite unchanged.
        if (DataCtrl.instance.data.tileColor == 1)
        {         
                if (tiles_11)
                {
                    // Example: theme 1 with tiles_11 set gives sprites[29]. The same shape uses
                    // index 31 in theme 2, 32 in theme 3 and 30 in theme 4.
                    sr.sprite = (Sprite)sprites[29];
                }

                else if (tiles_12)
                {
                    sr.sprite = (Sprite)sprites[33];
                }

                else if (tiles_13)
                {
                    sr.sprite = (Sprite)sprites[37];
                }

                else if (tiles_22_tuscias_be_seselio)
                {
                    sr.sprite = (Sprite)sprites[42];
                }

                else if (tiles_22_puse_seselio)
                {
                    sr.sprite = (Sprite)sprites[41];
                }

                else if (tiles_22_pilnas_seselis)
                {
                    sr.sprite = (Sprite)sprites[40];
                }

                else if (tile_moving)
                {
                    // In every theme tile_moving reuses the tiles_22_tuscias_be_seselio sprite:
                    // 42, 46, 51 and 45.
                    sr.sprite = (Sprite)sprites[42];
                }

                else if (tiles_caution)
                {
                    sr.sprite = (Sprite)sprites[13];
                }

                else if (kolona)
                {
                    sr.sprite = (Sprite)sprites[16];
                }

                else if (spygliai)
                {
                    sr.sprite = (Sprite)sprites[25];
                }

                else if (spygliai_pilni)
                {
                }

                else if (platforma)
                {
                    sr.sprite = (Sprite)sprites[21];
                }

                else if (crystal1)
                {
                    // Each theme gives the crystals three consecutive indices: 10 to 12 here, 4 to
                    // 6 in theme 2, 7 to 9 in theme 3 and 1 to 3 in theme 4.
                    sr.sprite = (Sprite)sprites[10];
                }

                else if (crystal2)
                {
                    sr.sprite = (Sprite)sprites[11];
                }

                else if (crystal3)
                {
                    sr.sprite = (Sprite)sprites[12];
                }
            }
        

        else if (DataCtrl.instance.data.tileColor == 2)
        {
            
                // Theme 2 tests the shapes in the same order as theme 1, with different indices.
                if (tiles_11)
                {
                    sr.sprite = (Sprite)sprites[31];
                }

                else if (tiles_12)
                {
                    sr.sprite = (Sprite)sprites[35];
                }

                else if (tiles_13)
                {
                    sr.sprite = (Sprite)sprites[38];
                }

                else if (tiles_22_tuscias_be_seselio)
                {
                    sr.sprite = (Sprite)sprites[46];
                }

                else if (tiles_22_puse_seselio)
                {
                    sr.sprite = (Sprite)sprites[48];
                }

                else if (tiles_22_pilnas_seselis)
                {
                    sr.sprite = (Sprite)sprites[47];
                }

                else if (tile_moving)
                {
                    sr.sprite = (Sprite)sprites[46];
                }

                else if (tiles_caution)
                {
                    sr.sprite = (Sprite)sprites[20];
                }

                else if (kolona)
                {
                    sr.sprite = (Sprite)sprites[18];
                }

                else if (spygliai)
                {
                    sr.sprite = (Sprite)sprites[27];
                }

                else if (spygliai_pilni)
                {
                }

                else if (platforma)
                {
                    sr.sprite = (Sprite)sprites[23];
                }

                else if (crystal1)
                {
                    sr.sprite = (Sprite)sprites[4];
                }

                else if (crystal2)
                {
                    sr.sprite = (Sprite)sprites[5];
                }

                else if (crystal3)
                {
                    sr.sprite = (Sprite)sprites[6];
                }
            }
        

        else if (DataCtrl.instance.data.tileColor == 3)
        {
            
                // Theme 3 uses the same shape order again.
                if (tiles_11)
                {
                    sr.sprite = (Sprite)sprites[32];
                }

                else if (tiles_12)
                {
                    sr.sprite = (Sprite)sprites[36];
                }

                else if (tiles_13)
                {
                    sr.sprite = (Sprite)sprites[39];
                }

                else if (tiles_22_tuscias_be_seselio)
                {
                    sr.sprite = (Sprite)sprites[51];
                }

                else if (tiles_22_puse_seselio)
                {
                    sr.sprite = (Sprite)sprites[50];
                }

                else if (tiles_22_pilnas_seselis)
                {
                    sr.sprite = (Sprite)sprites[49];
                }

                else if (tile_moving)
                {
                    sr.sprite = (Sprite)sprites[51];
                }

                else if (tiles_caution)
                {
                    sr.sprite = (Sprite)sprites[53];
                }

                else if (kolona)
                {
                    sr.sprite = (Sprite)sprites[19];
                }

                else if (spygliai)
                {
                    sr.sprite = (Sprite)sprites[28];
                }

                else if (spygliai_pilni)
                {
                }

                else if (platforma)
                {
                    sr.sprite = (Sprite)sprites[24];
                }

                else if (crystal1)
                {
                    sr.sprite = (Sprite)sprites[7];
                }

                else if (crystal2)
                {
                    sr.sprite = (Sprite)sprites[8];
                }

                else if (crystal3)
                {
                    sr.sprite = (Sprite)sprites[9];
                }
            }
        

        else if (DataCtrl.instance.data.tileColor == 4)
        {
            
                // Theme 4 uses the same shape order again.
                if (tiles_11)
                {
                    sr.sprite = (Sprite)sprites[30];
                }

                else if (tiles_12)
                {
                    sr.sprite = (Sprite)sprites[34];
                }

                else if (tiles_13)
                {
                    // In this theme tiles_13 is at index 52, outside the 37 to 39 run that the
                    // other themes use for that shape.
                    sr.sprite = (Sprite)sprites[52];
                }

                else if (tiles_22_tuscias_be_seselio)
                {
                    sr.sprite = (Sprite)sprites[45];
                }

                else if (tiles_22_puse_seselio)
                {
                    sr.sprite = (Sprite)sprites[44];
                }

                else if (tiles_22_pilnas_seselis)
                {
                    sr.sprite = (Sprite)sprites[43];
                }

                else if (tile_moving)
                {
                    sr.sprite = (Sprite)sprites[45];
                }

                else if (tiles_caution)
                {
                    sr.sprite = (Sprite)sprites[14];
                }

                else if (kolona)
                {
                    sr.sprite = (Sprite)sprites[17];
                }

                else if (spygliai)
                {
                    sr.sprite = (Sprite)sprites[26];
                }

                else if (spygliai_pilni)
                {
                }

                else if (platforma)
                {
                    sr.sprite = (Sprite)sprites[22];
                }

                else if (crystal1)
                {
                    sr.sprite = (Sprite)sprites[1];
                }

                else if (crystal2)
                {
                    sr.sprite = (Sprite)sprites[2];
                }

                else if (crystal3)
                {
                    sr.sprite = (Sprite)sprites[3];
                }
            }

        // The assigned sprite stays on the renderer. Disabling the component only stops Unity from
        // sending it further per-frame callbacks.
        this.enabled = false;
    }
}
