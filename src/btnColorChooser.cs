/*
 * Themes the sound and music sliders and the pause, second-chance and level-complete UI once, in
 * Awake, by DataCtrl.instance.data.tileColor. Values 1 and 4 each get their own look, and any
 * other value gets a third set. Slider parts get fixed Color32 tints and note sprites assigned in
 * the Inspector. Every other image gets a sprite picked by index from the assets loaded under
 * Resources "UI/btn_all", or from "UI/btnRest" for the leaderboard. DataCtrl.instance must already
 * exist with its data loaded when this Awake runs, and every referenced Image must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnColorChooser : MonoBehaviour
{
    public Image soundFillColor;
    public Image soundBackgroundColor;
    public Image soundHandle;
    public Image musicFillColor;
    public Image musicBackgroundColor;
    public Image musicHandle;
    public Image btnPauseOriginaliamUI;
    public Sprite elekrineNata;
    public Sprite violetineNata;
    public Sprite zaliaNata;

    public Image pauseBlokasFonas;
    public Image btnHome;
    public Image btnRestart;
    public Image btnResume;
    public Image btnMusic;
    public Image btnSound;
    public Image secondChanceBlokasFonas;
    public Image btnCancel;
    public Image btnWatchAd;
    public Image levelCompleteBlokas;
    public Image kairysBlokas;
    public Image desinysBlokas;
    public Image exitToMenu;
    public Image restartLevel;
    public Image leaderboard;
    public Image watchVideoAd;
    public Image btnSkipScene;
    public Image btnResetScene;
    public Image btnGiveUp;

    private void Awake()
    {
        // Every branch gives both sliders the same fill, background, handle sprite and handle
        // tint, so a theme change has to be made for both.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            soundFillColor.color = new Color32(17, 67, 79, 255);
            soundBackgroundColor.color = new Color32(86, 165, 176, 255);

            musicFillColor.color = new Color32(17, 67, 79, 255);
            musicBackgroundColor.color = new Color32(86, 165, 176, 255);

            // The handle sprite is one of the three Inspector-assigned note sprites, one per
            // theme, with a tint applied on top.
            soundHandle.sprite = elekrineNata;
            soundHandle.color = new Color32(128, 229, 210, 255);

            musicHandle.sprite = elekrineNata;
            musicHandle.color = new Color32(128, 229, 210, 255);
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            soundFillColor.color = new Color32(14, 74, 19, 255);
            soundBackgroundColor.color = new Color32(115, 235, 113, 255);

            musicFillColor.color = new Color32(14, 74, 19, 255);
            musicBackgroundColor.color = new Color32(115, 235, 113, 255);

            soundHandle.sprite = zaliaNata;
            soundHandle.color = new Color32(212, 212, 212, 255);

            musicHandle.sprite = zaliaNata;
            musicHandle.color = new Color32(212, 212, 212, 255);
        }
        else
        {
            // Any tileColor other than 1 or 4, such as 0 or 2, falls to this third theme.
            soundFillColor.color = new Color32(60, 13, 92, 255);
            soundBackgroundColor.color = new Color32(177, 103, 212, 255);

            musicFillColor.color = new Color32(60, 13, 92, 255);
            musicBackgroundColor.color = new Color32(177, 103, 212, 255);

            soundHandle.sprite = violetineNata;
            soundHandle.color = new Color32(215, 171, 212, 255);

            musicHandle.sprite = violetineNata;
            musicHandle.color = new Color32(215, 171, 212, 255);
        }

        // The indices below point into these arrays in the order LoadAll returns them. An index
        // past the end throws IndexOutOfRangeException and a non-Sprite entry throws
        // InvalidCastException, so changing the assets under either path can break or reshuffle
        // every assignment.
        Object[] buttonsAll = Resources.LoadAll("UI/btn_all");
        Object[] buttonsRest = Resources.LoadAll("UI/btnRest");

        // Each element repeats the same three-way tileColor test. A new theme value needs a branch
        // in every chain, or it takes the else sprites.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            btnPauseOriginaliamUI.sprite = (Sprite)buttonsAll[17];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnPauseOriginaliamUI.sprite = (Sprite)buttonsAll[23];
        }
        else
        {
            btnPauseOriginaliamUI.sprite = (Sprite)buttonsAll[34];
        }

        if (DataCtrl.instance.data.tileColor == 1)
        {
            // The skip and reset buttons share one sprite with the pause, second-chance and
            // level-complete backgrounds: index 6, 7 or 5 per theme.
            btnSkipScene.sprite = (Sprite)buttonsAll[6];
            btnResetScene.sprite = (Sprite)buttonsAll[6];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnSkipScene.sprite = (Sprite)buttonsAll[7];
            btnResetScene.sprite = (Sprite)buttonsAll[7];
        }
        else
        {
            btnSkipScene.sprite = (Sprite)buttonsAll[5];
            btnResetScene.sprite = (Sprite)buttonsAll[5];
        }

        if (DataCtrl.instance.data.tileColor == 1)
        {
            pauseBlokasFonas.sprite = (Sprite)buttonsAll[6];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            pauseBlokasFonas.sprite = (Sprite)buttonsAll[7];
        }
        else
        {
            pauseBlokasFonas.sprite = (Sprite)buttonsAll[5];
        }

        // Theme 1 mostly uses indices 10 to 17 and theme 4 uses 20 to 27. The third theme uses
        // scattered indices such as 29, 36 and 40, so no index can be computed from another.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            btnHome.sprite = (Sprite)buttonsAll[11];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnHome.sprite = (Sprite)buttonsAll[21];
        }
        else
        {
            btnHome.sprite = (Sprite)buttonsAll[29];
        }

        // restartLevel in the level-complete block reuses these indices: 13, 24 and 36.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            btnRestart.sprite = (Sprite)buttonsAll[13];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnRestart.sprite = (Sprite)buttonsAll[24];
        }
        else
        {
            btnRestart.sprite = (Sprite)buttonsAll[36];
        }

        if (DataCtrl.instance.data.tileColor == 1)
        {
            btnResume.sprite = (Sprite)buttonsAll[14];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnResume.sprite = (Sprite)buttonsAll[25];
        }
        else
        {
            btnResume.sprite = (Sprite)buttonsAll[35];
        }

        // These music and sound buttons are separate from the slider handles above, which use the
        // note sprites rather than buttonsAll entries.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            btnMusic.sprite = (Sprite)buttonsAll[12];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnMusic.sprite = (Sprite)buttonsAll[22];
        }
        else
        {
            btnMusic.sprite = (Sprite)buttonsAll[33];
        }

        if (DataCtrl.instance.data.tileColor == 1)
        {
            btnSound.sprite = (Sprite)buttonsAll[15];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnSound.sprite = (Sprite)buttonsAll[26];
        }
        else
        {
            btnSound.sprite = (Sprite)buttonsAll[39];
        }

        // Uses the same per-theme index as the pause background.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            secondChanceBlokasFonas.sprite = (Sprite)buttonsAll[6];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            secondChanceBlokasFonas.sprite = (Sprite)buttonsAll[7];
        }
        else
        {
            secondChanceBlokasFonas.sprite = (Sprite)buttonsAll[5];
        }

        // btnCancel, btnGiveUp and exitToMenu all take index 10, 20 or 9, so they always show the
        // same sprite.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            btnCancel.sprite = (Sprite)buttonsAll[10];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnCancel.sprite = (Sprite)buttonsAll[20];
        }
        else
        {
            btnCancel.sprite = (Sprite)buttonsAll[9];
        }

        if (DataCtrl.instance.data.tileColor == 1)
        {
            btnGiveUp.sprite = (Sprite)buttonsAll[10];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnGiveUp.sprite = (Sprite)buttonsAll[20];
        }
        else
        {
            btnGiveUp.sprite = (Sprite)buttonsAll[9];
        }

        // watchVideoAd reuses these indices (16, 27 and 40), so both ad buttons always match.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            btnWatchAd.sprite = (Sprite)buttonsAll[16];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            btnWatchAd.sprite = (Sprite)buttonsAll[27];
        }
        else
        {
            btnWatchAd.sprite = (Sprite)buttonsAll[40];
        }

        // In the level-complete panel, the three background blocks use the shared panel index and
        // the buttons copy indices set above.
        if (DataCtrl.instance.data.tileColor == 1)
        {
            levelCompleteBlokas.sprite = (Sprite)buttonsAll[6];
            kairysBlokas.sprite = (Sprite)buttonsAll[6];
            desinysBlokas.sprite = (Sprite)buttonsAll[6];
            exitToMenu.sprite = (Sprite)buttonsAll[10];
            restartLevel.sprite = (Sprite)buttonsAll[13];
            watchVideoAd.sprite = (Sprite)buttonsAll[16];
            leaderboard.sprite = (Sprite)buttonsRest[1];
        }
        else if (DataCtrl.instance.data.tileColor == 4)
        {
            levelCompleteBlokas.sprite = (Sprite)buttonsAll[7];
            kairysBlokas.sprite = (Sprite)buttonsAll[7];
            desinysBlokas.sprite = (Sprite)buttonsAll[7];
            exitToMenu.sprite = (Sprite)buttonsAll[20];
            restartLevel.sprite = (Sprite)buttonsAll[24];
            watchVideoAd.sprite = (Sprite)buttonsAll[27];
            leaderboard.sprite = (Sprite)buttonsRest[2];
        }
        else
        {
            levelCompleteBlokas.sprite = (Sprite)buttonsAll[5];
            kairysBlokas.sprite = (Sprite)buttonsAll[5];
            desinysBlokas.sprite = (Sprite)buttonsAll[5];
            exitToMenu.sprite = (Sprite)buttonsAll[9];
            restartLevel.sprite = (Sprite)buttonsAll[36];
            watchVideoAd.sprite = (Sprite)buttonsAll[40];
            // Only themes 1 and 4 read buttonsRest, at indices 1 and 2; the third theme takes its
            // leaderboard sprite from buttonsAll instead.
            leaderboard.sprite = (Sprite)buttonsAll[31];
        }

    }
}
