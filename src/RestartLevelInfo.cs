/*
 * On scene start, reopens the level stored in whichLevelToCheckForStars by calling the matching
 * menu method. Values 1 to 12 select level1 to level12, 13 selects RandomAllLevels, and any other
 * value does nothing. The menu reference is assigned in the inspector through the serialized
 * field.
 */
using UnityEngine;

public class RestartLevelInfo : MonoBehaviour
{
    [SerializeField] private menu menu;
 

    /// <summary>
    /// The value is read once here; 0, a negative value or anything above 13 leaves the scene
    /// unchanged.
    /// </summary>
    void Start()
    {
        if (DataCtrl.instance.data.whichLevelToCheckForStars == 1)
        {
            menu.level1();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 2)
        {
            menu.level2();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 3)
        {
            menu.level3();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 4)
        {
            menu.level4();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 5)
        {
            menu.level5();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 6)
        {
            menu.level6();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 7)
        {
            menu.level7();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 8)
        {
            menu.level8();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 9)
        {
            menu.level9();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 10)
        {
            menu.level10();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 11)
        {
            menu.level11();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 12)
        {
            menu.level12();
        }

        else if (DataCtrl.instance.data.whichLevelToCheckForStars == 13)
        {
            menu.RandomAllLevels();
        }
    }
}
