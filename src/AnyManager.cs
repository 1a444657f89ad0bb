using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The manager object of scene 3. It loads the chosen level next to scene 3 before SceneManageris
/// reads sceneToLoad, and starts the run once the level is in.
/// </summary>
public class AnyManager : MonoBehaviour
{
    public int sceneToLoad;

    void Awake()
    {
        sceneToLoad = DataCtrl.instance.data.LevelToLoad;
        // In random mode the next level is picked now; SceneManageris reads it from sceneForLoading.
        if (DataCtrl.instance.data.loadRandomized == true)
        {
            DataCtrl.instance.RandomLevel();
        }
        SceneManager.LoadScene(sceneToLoad, LoadSceneMode.Additive);
    }

    void Start()
    {
        // In easy mode the tip keeps the game paused until the first tap, which PlayerCtrl handles.
        GameCtrl.instance.TipsStartUp();
        if (DataCtrl.instance.data.easyModeEnabled == false)
        {
            GameCtrl.instance.isPaused = false;
        }
    }
}
