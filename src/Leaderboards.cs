/*
 * Connects game events to a leaderboard service. On enable it subscribes to mission success and
 * survival end, and reports the sum of every mission's best score. It also forwards load requests
 * for the top ten survival entries and the player's own survival entry. The backend is created on
 * first use.
 */
using UnityEngine;

public class Leaderboards : MonoBehaviour
{
    private ILeaderboard m_LeaderBoard = null;

    private ILeaderboard Leaderboard
    {
        get {
            if (m_LeaderBoard == null)
            {
                m_LeaderBoard = new MobileLeaderboard();
            }
            return m_LeaderBoard;
        }
    }

    private void OnEnable()
    {
        MonoSingletone<Game>.Instance.missions.onCurrentMissionSuccess += ReportCampaignScore;
        MonoSingletone<Game>.Instance.missions.onSurvivalEnd += ReportSurvivalScore;
	}

    private void OnDisable()
    {
        // Guarded because the Game singleton may already be gone when this component is disabled.
        if (MonoSingletone<Game>.Instance != null)
        {
            MonoSingletone<Game>.Instance.missions.onCurrentMissionSuccess -= ReportCampaignScore;
            MonoSingletone<Game>.Instance.missions.onSurvivalEnd -= ReportSurvivalScore;
        }
    }

    /// <summary>
    /// Runs only in campaign mode. The total is the sum of every mission's bestScore, not the score
    /// of the mission that just succeeded.
    /// </summary>
    void ReportCampaignScore(MissionBase mission)
    {
        if (GameModeInitializer.Mode == GameMode.CAMPAIGN)
		{
            int totalScore = 0;
            for (int i = 0; i < MonoSingletone<Game>.Instance.missions.Missions.Count; ++i)
            {
                totalScore += MonoSingletone<Game>.Instance.missions.Missions[i].bestScore;
            }
            Leaderboard.ReportTotalScore(totalScore);
        }
    }

	/// <summary>
	/// Reports the same best-score sum as the campaign total, without a mode check.
	/// </summary>
	void ReportSurvivalScore()
	{
        int totalScore = 0;
        for (int i = 0; i < MonoSingletone<Game>.Instance.missions.Missions.Count; ++i)
        {
            totalScore += MonoSingletone<Game>.Instance.missions.Missions[i].bestScore;
        }

        Leaderboard.ReportSurvivalScore(totalScore);
    }

    public void LoadTopEntries(System.Action<LeaderboardEntryData[]> callback)
    {
        Leaderboard.LoadTopSurvivalEntries(10, callback);
    }

    public void LoadPlayerEntry(System.Action<LeaderboardEntryData> callback)
    {
        Leaderboard.LoadPlayerSurvivalEntry(callback);
    }
}
