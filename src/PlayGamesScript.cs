/*
 * Connects the game to Google Play Games and wraps its social calls. The first instance keeps
 * itself across scenes, sets up and activates the platform, and signs in. Later copies destroy
 * themselves before any of that runs. The static helpers report achievements and scores, open the
 * achievement and leaderboard screens, and pick a leaderboard from the saved level number. test
 * loads the player's score into static fields.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class PlayGamesScript : MonoBehaviour
{

    public static PlayGamesScript Instance;

    private static bool scoresValid;
    private static float kiekis = 5;
    private static string zaidejoTaskai;
    private static string zaidejoVardas;

    void Start()
    {
        // Instance is set only here. A second copy returns before the setup lines, so the platform
        // is set up and activated only once.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

        //configuracion auth achievementu, ir kit
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        // Activate runs after the configuration, so the Social calls below go to Play Games.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        SignIn();
    }

    private void SignIn()
    {
        // The callback ignores the result, so sign-in success is not checked here.
        Social.localUser.Authenticate((bool success) => {
        });
    }

    public static void UnlockAchievement(string id)
    {
        // Reports progress 100, which unlocks the achievement in one call.
        Social.ReportProgress(id, 100, (bool success) => {
        });
    }

    public static void IncrementAchievement(string id, int stepsToIncrement)
    {
        // Adds steps to an incremental achievement. The callback ignores the outcome.
        PlayGamesPlatform.Instance.IncrementAchievement(id, stepsToIncrement, (bool success) => {
        });
    }

    public static void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public static void AddScoreToLeaderboard(string leaderboardID, long score)
    {
        Social.ReportScore(score, leaderboardID, (bool success) => {
        });
    }


    public static void ShowLeaderboardsUI()
    {
        Social.ShowLeaderboardUI();
    }


    public static void ShowCustomLeaderboard()
    {

        // Level numbers 1 to 13 each open one leaderboard. Any other value falls through and shows
        // nothing.
        switch (DataCtrl.instance.data.whichLevelToCheckForStars)
        {
            case 1:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_1");
                break;
            case 2:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_2");
                break;
            case 3:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_3");
                break;
            case 4:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_4");
                break;
            case 5:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_5");
                break;
            case 6:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_6");
                break;
            case 7:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_7");
                break;
            case 8:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_8");
                break;
            case 9:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_9");
                break;
            case 10:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_10");
                break;
            case 11:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_11");
                break;
            case 12:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_12");
                break;
            case 13:
                PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_13");
                break;

        }

    }


    public static void test()
    {
        // Asks for one score centred on the player, from the public all-time board. Results arrive
        // later in the callback.
        PlayGamesPlatform.Instance.LoadScores("LEADERBOARD_ID_TEST", LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) => {

            Debug.Log(data.Valid);
            Debug.Log(data.Id);
            Debug.Log(data.PlayerScore);
            // PlayerScore may be null, so the ?. reads give null and do not throw.
            Debug.Log(data.PlayerScore?.userID);
            Debug.Log(data.PlayerScore?.formattedValue);

            // The callback stores its results in static fields, so they replace the last call's
            // values.
            scoresValid = data.Valid;

            kiekis = data.ApproximateCount;
            zaidejoTaskai = data.PlayerScore?.formattedValue;
            zaidejoVardas = data.PlayerScore?.userID;

        });

    }

    


}
