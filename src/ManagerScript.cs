/*
 * Keeps a single persistent manager across scene loads and forwards a level's tap count to that
 * level's leaderboard. Start keeps the first instance and marks it DontDestroyOnLoad, and any
 * later copy destroys its own GameObject. TapsMade maps levels 1 to 12 to their leaderboard id
 * strings, and any other level number submits nothing.
 */
using UnityEngine;

public class ManagerScript : MonoBehaviour
{
    public static ManagerScript Instance { get; private set; }
    public static int Counter { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        // This runs in Start rather than Awake, so Instance stays null until the first manager's
        // Start has run. Code reading it earlier sees null.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// taps is submitted unchanged as the score. For example, TapsMade(37, 4) posts 37 to
    /// LEADERBOARD_LEVEL_4_ID.
    /// </summary>
    public void TapsMade(int taps, int whichLevel)
    {
        if (whichLevel == 1)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_1_ID", taps);
        }
        else if (whichLevel == 2)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_2_ID", taps);
        }
        else if (whichLevel == 3)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_3_ID", taps);
        }
        else if (whichLevel == 4)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_4_ID", taps);
        }
        else if (whichLevel == 5)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_5_ID", taps);
        }
        else if (whichLevel == 6)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_6_ID", taps);
        }
        else if (whichLevel == 7)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_7_ID", taps);
        }
        else if (whichLevel == 8)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_8_ID", taps);
        }
        else if (whichLevel == 9)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_9_ID", taps);
        }
        else if (whichLevel == 10)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_10_ID", taps);
        }
        else if (whichLevel == 11)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_11_ID", taps);
        }
        else if (whichLevel == 12)
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_LEVEL_12_ID", taps);
        }
    }
}
