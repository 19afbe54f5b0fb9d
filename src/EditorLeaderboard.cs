/*
 * Supplies fixed leaderboard data through ILeaderboard without any network access. Both load
 * methods build their entries in place and call the callback synchronously, before they return.
 * Both report methods only write the score to the Unity log.
 */
using UnityEngine;

public class EditorLeaderboard : ILeaderboard
{
	public void LoadPlayerSurvivalEntry(System.Action<LeaderboardEntryData> callback)
	{
        // Scores built as DayCode * SCORE_OFFSET_MULT + n, mixed with small plain values, so the list
        // contains both forms.
        LeaderboardEntryData entry = new LeaderboardEntryData(105, "player", DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + 1, true);
        callback(entry);
	}

	/// <summary>
	/// Ignores entriesCount and always returns eleven entries, one more than the ten Leaderboards
	/// asks for. Ranks run from 1 to 11 in order, but the scores are not sorted by value.
	/// </summary>
	public void LoadTopSurvivalEntries(int entriesCount, System.Action<LeaderboardEntryData[]> callback)
	{
		LeaderboardEntryData[] entries = new LeaderboardEntryData[]
		{
            new LeaderboardEntryData(1, "a", 120, false),
            new LeaderboardEntryData(2, "b", 100, false),
			new LeaderboardEntryData(3, "c", DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + 100, false),
			new LeaderboardEntryData(4, "d", DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + 100, false),
			new LeaderboardEntryData(5, "e", DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + 100, false),
			new LeaderboardEntryData(6, "f", DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + 100, false),
			new LeaderboardEntryData(7, "g", DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + 100, false),
			new LeaderboardEntryData(8, "h", DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + 30, false),
			new LeaderboardEntryData(9, "i", 20, false),
			new LeaderboardEntryData(10, "g", DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + 10, false),
			new LeaderboardEntryData(11, "j", DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + 5, false)
		};
		callback(entries);
	}

	/// <summary>
	/// Nothing is stored, so later loads keep returning the same fixed entries whatever was
	/// reported.
	/// </summary>
	public void ReportSurvivalScore(int score)
	{
		Debug.Log("[ReportSurvivalScore] " + score);
	}

	public void ReportTotalScore(int score)
	{
		Debug.Log("[ReportTotalScore] " + score);
	}
}
