// Stand-in for Steamworks.NET (no Steam client here): an in-memory leaderboard service for one
// local user. Each call returns a handle whose result is handed to the CallResult that the code
// sets on it, at once, where the Steam client would hand it over in SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public struct SteamAPICall_t
    {
        public ulong m_SteamAPICall;
        public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }
    }

    public struct CSteamID
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public bool IsValid() => m_SteamID != 0;
        public static bool operator ==(CSteamID a, CSteamID b) => a.m_SteamID == b.m_SteamID;
        public static bool operator !=(CSteamID a, CSteamID b) => !(a == b);
        public override bool Equals(object obj) => obj is CSteamID other && other == this;
        public override int GetHashCode() => m_SteamID.GetHashCode();
    }

    public struct SteamLeaderboard_t
    {
        public ulong m_SteamLeaderboard;
        public SteamLeaderboard_t(ulong value) { m_SteamLeaderboard = value; }
    }

    public struct SteamLeaderboardEntries_t
    {
        public ulong m_SteamLeaderboardEntries;
        public SteamLeaderboardEntries_t(ulong value) { m_SteamLeaderboardEntries = value; }
    }

    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    public struct LeaderboardScoresDownloaded_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
        public int m_cEntryCount;
    }

    public struct LeaderboardEntry_t
    {
        public CSteamID m_steamIDUser;
        public int m_nGlobalRank;
        public int m_nScore;
        public int m_cDetails;
    }

    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodNone,
        k_ELeaderboardUploadScoreMethodKeepBest,
        k_ELeaderboardUploadScoreMethodForceUpdate
    }

    public enum ELeaderboardDataRequest
    {
        k_ELeaderboardDataRequestGlobal,
        k_ELeaderboardDataRequestGlobalAroundUser,
        k_ELeaderboardDataRequestFriends,
        k_ELeaderboardDataRequestUsers
    }

    public sealed class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private APIDispatchDelegate func;

        public static CallResult<T> Create(APIDispatchDelegate func = null) => new CallResult<T> { func = func };

        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null) this.func = func;
            if (SteamUserStats.results.TryGetValue(hAPICall.m_SteamAPICall, out var result) && result is T param)
            {
                SteamUserStats.results.Remove(hAPICall.m_SteamAPICall);
                this.func?.Invoke(param, false);
            }
        }
    }

    public static class SteamUser
    {
        /// <summary>
        /// A fixed ID here, where Steam gives the ID of the logged-in user.
        /// </summary>
        public static CSteamID GetSteamID() => new CSteamID(76561197960265729UL);
    }

    public static class SteamFriends
    {
        public static string GetFriendPersonaName(CSteamID id) => id == SteamUser.GetSteamID() ? "Player" : id.m_SteamID.ToString();
    }

    public static class SteamUserStats
    {
        internal static readonly Dictionary<ulong, object> results = new Dictionary<ulong, object>();
        private static readonly Dictionary<string, ulong> boardIds = new Dictionary<string, ulong>();
        private static readonly Dictionary<ulong, Dictionary<CSteamID, int>> boards = new Dictionary<ulong, Dictionary<CSteamID, int>>();
        private static readonly Dictionary<ulong, LeaderboardEntry_t[]> downloads = new Dictionary<ulong, LeaderboardEntry_t[]>();
        private static ulong nextHandle = 1;

        private static SteamAPICall_t Result(object result)
        {
            var handle = nextHandle++;
            results[handle] = result;
            return new SteamAPICall_t(handle);
        }

        private static Dictionary<CSteamID, int> Board(SteamLeaderboard_t board)
        {
            if (!boards.TryGetValue(board.m_SteamLeaderboard, out var entries)) boards[board.m_SteamLeaderboard] = entries = new Dictionary<CSteamID, int>();
            return entries;
        }

        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
        {
            // An unknown name makes a new empty board, so every search is found; Steam's
            // FindLeaderboard reports not found for a board that does not exist.
            if (!boardIds.TryGetValue(pchLeaderboardName, out var id)) boardIds[pchLeaderboardName] = id = nextHandle++;
            return Result(new LeaderboardFindResult_t { m_hSteamLeaderboard = new SteamLeaderboard_t(id), m_bLeaderboardFound = 1 });
        }

        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod method, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            var entries = Board(hSteamLeaderboard);
            var user = SteamUser.GetSteamID();
            // Higher always wins here and None acts as ForceUpdate, where Steam follows the sort
            // method the board was made with.
            if (method != ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest || !entries.TryGetValue(user, out var best) || nScore > best)
                entries[user] = nScore;
            // The result is a plain true, so only a CallResult<bool> receives it, and the score
            // details are dropped; Steam hands over a LeaderboardScoreUploaded_t.
            return Result(true);
        }

        private static SteamAPICall_t Download(SteamLeaderboard_t board, IEnumerable<LeaderboardEntry_t> entries)
        {
            var handle = nextHandle++;
            downloads[handle] = entries.ToArray();
            return Result(new LeaderboardScoresDownloaded_t
            {
                m_hSteamLeaderboard = board,
                m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t(handle),
                m_cEntryCount = downloads[handle].Length
            });
        }

        /// <summary>
        /// The request type is never read, so GlobalAroundUser and Friends downloads also count
        /// global ranks from 1, and higher scores always rank first; Steam reads the range around
        /// the user or among friends and ranks by the board's sort method.
        /// </summary>
        private static IEnumerable<LeaderboardEntry_t> Ranked(SteamLeaderboard_t board) =>
            Board(board).OrderByDescending(e => e.Value)
                .Select((e, i) => new LeaderboardEntry_t { m_steamIDUser = e.Key, m_nGlobalRank = i + 1, m_nScore = e.Value });

        /// <summary>Global ranks from nRangeStart to nRangeEnd, both counted from 1.</summary>
        public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest request, int nRangeStart, int nRangeEnd) =>
            Download(hSteamLeaderboard, Ranked(hSteamLeaderboard).Where(e => e.m_nGlobalRank >= nRangeStart && e.m_nGlobalRank <= nRangeEnd));

        public static SteamAPICall_t DownloadLeaderboardEntriesForUsers(SteamLeaderboard_t hSteamLeaderboard, CSteamID[] prgUsers, int cUsers) =>
            Download(hSteamLeaderboard, Ranked(hSteamLeaderboard).Where(e => prgUsers.Take(cUsers).Contains(e.m_steamIDUser)));

        /// <summary>False, with an empty entry, for an index outside the download.</summary>
        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
        {
            pLeaderboardEntry = default;
            if (!downloads.TryGetValue(hSteamLeaderboardEntries.m_SteamLeaderboardEntries, out var entries) || index < 0 || index >= entries.Length) return false;
            pLeaderboardEntry = entries[index];
            return true;
        }
    }
}
