/*
 * Unlocks level buttons at Start by enabling howManyLevelsUnlocked + 1 buttons and hiding their
 * locks. For example, a stored 2 unlocks indices 0, 1 and 2.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelsUnlocker : MonoBehaviour
{
    public Button[] btnLevels;
    public SpriteRenderer[] locks;
    int levelsLeft;

    private void Start()
    {
        levelsLeft = DataCtrl.instance.data.howManyLevelsUnlocked;
        int i = 0;
        while (levelsLeft >= 0)
        {
            btnLevels[i].enabled = true;
            locks[i].enabled = false;
            levelsLeft = levelsLeft - 1;
            i++;
        }
    }


}
