/*
 * Reports scores to, and reads entries from, two Steam leaderboards through Steamworks.NET. The
 * constructor registers a CallResult handler for each asynchronous request, seeds both leaderboard
 * handles from fixed ids, then asks Steam to find each board by name. A successful find replaces
 * the seeded handle, and uploads use whichever handle is current at call time. Each load call
 * stores one callback and starts a download. When Steam answers, the entries become
 * LeaderboardEntryData, and the callback is invoked once and then cleared.
 */
using Steamworks;
using System;
using UnityEngine;

public class SteamLeaderboard : ILeaderboard
{
    #region Privates
    #region GETTERS\SETTERS
    private const string TOTAL_SCORE_LB_NAME = "total_score";
    private const string SURVIVAL_SCORE_LB_NAME = "survival_score";
    #endregion
    #region CALLBACKS
    private Steamworks.CallResult<Steamworks.LeaderboardFindResult_t> OnTotalLBFindResultCallResult;
    private Steamworks.CallResult<Steamworks.LeaderboardFindResult_t> OnSurvivalLBFindResultCallResult;

    private Steamworks.CallResult<Steamworks.LeaderboardScoresDownloaded_t> OnLeaderboardScoresDownloadedCallResult;
    private Steamworks.CallResult<Steamworks.LeaderboardScoresDownloaded_t> OnLeaderboardPlayerScoreCallResult;

    private Action<LeaderboardEntryData[]> onLoadTopEntriesCallback;
    private Action<LeaderboardEntryData> onLoadPlayerEntryCallback;
    #endregion
    #region STRUCTURES
    private Steamworks.SteamLeaderboard_t totalScoreLB;
    private Steamworks.SteamLeaderboard_t survivalLB;
    #endregion
    #region CONSTS
    private const int TOTAL_SCORE_LB_ID = 2335730;
    private const int SURVIVAL_SCORE_LB_ID = 2526828;
    #endregion
    #endregion
    #region Constructor
    public SteamLeaderboard()
    {
        // The handlers are created once and reused; each Set call binds one pending request to
        // them.
        OnTotalLBFindResultCallResult = Steamworks.CallResult<Steamworks.LeaderboardFindResult_t>.Create(OnTotalLBFindResult);
        OnSurvivalLBFindResultCallResult = Steamworks.CallResult<Steamworks.LeaderboardFindResult_t>.Create(OnSurvivalLBFindResult);

        OnLeaderboardScoresDownloadedCallResult = Steamworks.CallResult<Steamworks.LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloaded);
        OnLeaderboardPlayerScoreCallResult = Steamworks.CallResult<Steamworks.LeaderboardScoresDownloaded_t>.Create(OnLeaderboardPlayerScoreDownloaded);

        // These handles are used until the find results arrive, and stay in use if a board is not
        // found.
        totalScoreLB = new Steamworks.SteamLeaderboard_t(TOTAL_SCORE_LB_ID);
        survivalLB = new Steamworks.SteamLeaderboard_t(SURVIVAL_SCORE_LB_ID);

        // Any exception from the find requests is logged, and construction still finishes with the
        // seeded handles.
        try
        {
            OnTotalLBFindResultCallResult.Set(Steamworks.SteamUserStats.FindLeaderboard(TOTAL_SCORE_LB_NAME));
            OnSurvivalLBFindResultCallResult.Set(Steamworks.SteamUserStats.FindLeaderboard(SURVIVAL_SCORE_LB_NAME));
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }
    #endregion
    #region Publics
    public void ReportTotalScore(int score)
    {        
        // KeepBest keeps the stored score unless the new one is better by the board's sort order;
        // no detail values are sent.
        Steamworks.SteamUserStats.UploadLeaderboardScore(totalScoreLB, Steamworks.ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, null, 0);
    }
    public void ReportSurvivalScore(int score)
    {        
        Steamworks.SteamUserStats.UploadLeaderboardScore(survivalLB, Steamworks.ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, null, 0);
    }
    /// <summary>
    /// Requests global ranks 1 through entriesCount; a second call before the answer overwrites the
    /// stored callback, so only the latest caller is told.
    /// </summary>
    public void LoadTopSurvivalEntries(int entriesCount, Action<LeaderboardEntryData[]> callback)
    {
        onLoadTopEntriesCallback = callback;

        var callResult = Steamworks.SteamUserStats.DownloadLeaderboardEntries(survivalLB, Steamworks.ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, 1, entriesCount);
        OnLeaderboardScoresDownloadedCallResult.Set(callResult);
    }
    /// <summary>
    /// Downloads only the local user's entry on the survival board.
    /// </summary>
    public void LoadPlayerSurvivalEntry(Action<LeaderboardEntryData> callback)
    {
        onLoadPlayerEntryCallback = callback;

        var users = new Steamworks.CSteamID[] { Steamworks.SteamUser.GetSteamID() };
        var callResult = Steamworks.SteamUserStats.DownloadLeaderboardEntriesForUsers(survivalLB, users, users.Length);
         
        OnLeaderboardPlayerScoreCallResult.Set(callResult);
    }
    #endregion
    #region CALLBACKS
    private void OnLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        Steamworks.SteamLeaderboardEntries_t leaderboardEntries = pCallback.m_hSteamLeaderboardEntries; 

        // The array has one slot per returned entry; slots whose entry fails the checks below stay
        // at their default value.
        LeaderboardEntryData[] entriesData = new LeaderboardEntryData[pCallback.m_cEntryCount];
        Steamworks.LeaderboardEntry_t leaderBoardEntry;
        // No detail values are requested, so each buffer is empty, and an entry is accepted only
        // if it reports zero details and a valid user id.
        int[] details = new int[0];
       
        for (int i = 0; i <= pCallback.m_cEntryCount; i++)
        {
            int[] entryDetails = new int[details.GetLength(0)];
            Steamworks.SteamUserStats.GetDownloadedLeaderboardEntry(leaderboardEntries, i, out leaderBoardEntry, entryDetails, details.GetLength(0));

            if (leaderBoardEntry.m_cDetails == details.GetLength(0) && leaderBoardEntry.m_steamIDUser.IsValid())
            {
                // Each entry carries the global rank, the user's Steam persona name, the score and
                // whether it is the local user.
                entriesData[i] = new LeaderboardEntryData(leaderBoardEntry.m_nGlobalRank, SteamFriends.GetFriendPersonaName(leaderBoardEntry.m_steamIDUser), leaderBoardEntry.m_nScore, leaderBoardEntry.m_steamIDUser == SteamUser.GetSteamID());
            }
        }

        // The callback is cleared after use, so a later duplicate answer invokes nothing.
        onLoadTopEntriesCallback?.Invoke(entriesData);
        onLoadTopEntriesCallback = null;
    }
    private void OnLeaderboardPlayerScoreDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        Steamworks.SteamLeaderboardEntries_t leaderboardEntries = pCallback.m_hSteamLeaderboardEntries;
        // NONE goes to the callback when the user has no entry on the board.
        LeaderboardEntryData entryData = LeaderboardEntryData.NONE;

        Steamworks.LeaderboardEntry_t leaderBoardEntry;
        int[] details = new int[0];
        int[] entryDetails = new int[details.GetLength(0)];
        if (pCallback.m_cEntryCount > 0)
        {
            Steamworks.SteamUserStats.GetDownloadedLeaderboardEntry(leaderboardEntries, 0, out leaderBoardEntry, entryDetails, details.GetLength(0));
            entryData = new LeaderboardEntryData(leaderBoardEntry.m_nGlobalRank, SteamFriends.GetFriendPersonaName(leaderBoardEntry.m_steamIDUser), leaderBoardEntry.m_nScore, leaderBoardEntry.m_steamIDUser == SteamUser.GetSteamID());
        }

        onLoadPlayerEntryCallback?.Invoke(entryData);
        onLoadPlayerEntryCallback = null;
    }
    private void OnTotalLBFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        // A nonzero m_bLeaderboardFound means Steam found the board; otherwise the seeded handle
        // stays.
        if (pCallback.m_bLeaderboardFound != 0)
        {
            totalScoreLB = pCallback.m_hSteamLeaderboard;
            Debug.Log($"OnTotalLBFindResult:" + totalScoreLB.m_SteamLeaderboard);
        }
    }
    private void OnSurvivalLBFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        if (pCallback.m_bLeaderboardFound != 0)
        {
            survivalLB = pCallback.m_hSteamLeaderboard;
            Debug.Log($"OnSurvivalLBFindResult:" + survivalLB.m_SteamLeaderboard);
        }
    }
    #endregion
}
