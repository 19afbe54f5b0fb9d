// Stand-in for the platform's player and leaderboard service behind UnityEngine.Social: one
// local player, scores and achievement progress kept in memory, loads answered from what was
// reported.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }
    public enum UserScope { Global, FriendsOnly }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        TimeScope timeScope { get; set; }
        UserScope userScope { get; set; }
        IScore[] scores { get; }
        IScore localUserScore { get; }
        void LoadScores(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private class Profile : ILocalUser
        {
            public string userName { get; set; }
            public string id { get; set; }
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        private class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
            public string userID { get; set; }
            public int rank { get; set; }
        }

        private class Board : ILeaderboard
        {
            public string id { get; set; }
            public TimeScope timeScope { get; set; }
            public UserScope userScope { get; set; }
            public IScore[] scores { get; private set; }
            public IScore localUserScore { get; private set; }

            /// <summary>
            /// timeScope and userScope are ignored. Every reported score on the board is returned,
            /// unlike a platform leaderboard, which filters by them.
            /// </summary>
            public void LoadScores(Action<bool> callback)
            {
                scores = Scores(id);
                localUserScore = scores.FirstOrDefault(s => s.userID == localUser.id);
                callback?.Invoke(true);
            }
        }

        private static readonly Profile player = new Profile { userName = "Player", id = "local" };
        private static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

        /// <summary>Reported achievement progress by id, in percent.</summary>
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static ILocalUser localUser => player;

        internal static void Clear()
        {
            boards.Clear();
            achievements.Clear();
        }

        public static ILeaderboard CreateLeaderboard() => new Board();

        /// <summary>Keeps the best score of each user on each board.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out var entries)) boards[board] = entries = new Dictionary<string, long>();
            if (!entries.TryGetValue(player.id, out var best) || score > best) entries[player.id] = score;
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback?.Invoke(true);
        }

        /// <summary>The scores of a board, best first, ranked from 1.</summary>
        public static IScore[] Scores(string board)
        {
            if (!boards.TryGetValue(board, out var entries)) return new IScore[0];
            return entries.OrderByDescending(e => e.Value)
                .Select((e, i) => (IScore)new Score { leaderboardID = board, userID = e.Key, value = e.Value, rank = i + 1 }).ToArray();
        }

        /// <summary>
        /// Unknown users get their id as their user name; only the local player keeps its set name.
        /// </summary>
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) =>
            callback?.Invoke(userIDs.Select(id => (IUserProfile)new Profile { id = id, userName = id == player.id ? player.userName : id }).ToArray());
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized }

    /// <summary>Stand-in for the analytics service: records each event and writes it to the log.</summary>
    public static class Analytics
    {
        public static readonly List<(string name, IDictionary<string, object> data)> events = new List<(string, IDictionary<string, object>)>();
        public static string userId { get; private set; }

        public static AnalyticsResult SetUserId(string id)
        {
            userId = id;
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, new Dictionary<string, object>());

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add((customEventName, eventData));
            Debug.Log("Analytics event " + customEventName + " " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)));
            return AnalyticsResult.Ok;
        }
    }
}
