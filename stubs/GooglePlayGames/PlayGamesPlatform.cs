// Stand-in for the Play Games sign-in and achievements service (GooglePlayGames): not rebuilt.
// A plain stand-in: the local player signs in, reported progress, increments and scores are kept
// in memory, LoadScores answers from them, and the Show*UI calls are recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public enum LeaderboardStart { PlayerCentered }
    public enum LeaderboardCollection { Public }
    public enum LeaderboardTimeSpan { AllTime }

    public class LeaderboardScoreData
    {
        public string Id { get; internal set; }
        public bool Valid { get; internal set; }
        public IScore PlayerScore { get; internal set; }
        public ulong ApproximateCount { get; internal set; }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        const string PlayerId = "local";
        static PlayGamesPlatform instance;
        readonly LocalPlayer player = new LocalPlayer();
        // The steps of incremental achievements, kept as the service keeps them.
        readonly Dictionary<string, int> steps = new Dictionary<string, int>();

        /// <summary>What the service keeps: achievement progress, scores, and the screens shown.</summary>
        public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
        public readonly List<Score> Scores = new List<Score>();
        public readonly List<string> ScreensShown = new List<string>();

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => player;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Progress[achievementID] = Math.Max(progress, Progress.GetValueOrDefault(achievementID));
            callback?.Invoke(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            // Here the steps only add up and Progress is left untouched, while the service unlocks
            // an incremental achievement once its steps reach the total.
            this.steps[achievementID] = this.steps.GetValueOrDefault(achievementID) + steps;
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores.Add(new Score(board, PlayerId, score));
            callback?.Invoke(true);
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            var board = Scores.Where(s => s.leaderboardID == leaderboardId).ToList();
            // start, rowCount, collection and timeSpan are ignored and the callback runs at once,
            // where the service filters by them and answers after a network request.
            callback(new LeaderboardScoreData
            {
                Id = leaderboardId,
                Valid = true,
                ApproximateCount = (ulong)board.Select(s => s.userID).Distinct().Count(),
                PlayerScore = board.LastOrDefault(s => s.userID == PlayerId) ?? new Score(leaderboardId, PlayerId, 0),
            });
        }

        public void ShowAchievementsUI() => ScreensShown.Add("achievements");
        public void ShowLeaderboardUI() => ScreensShown.Add("leaderboards");
        public void ShowLeaderboardUI(string leaderboardId) => ScreensShown.Add(leaderboardId);

        class LocalPlayer : ILocalUser
        {
            /// <summary>
            /// Sign-in always succeeds at once with no dialog here, where the real service can fail
            /// or be cancelled.
            /// </summary>
            public void Authenticate(Action<bool> callback) => callback?.Invoke(true);
        }

        public class Score : IScore
        {
            public Score(string board, string user, long value) { leaderboardID = board; userID = user; this.value = value; }
            public string leaderboardID { get; }
            public long value { get; }
            public string userID { get; }
            public string formattedValue => value.ToString();
        }
    }
}
