/*
 * Leaderboard contract: it reports total and survival scores, and loads the top survival entries
 * or the player's own entry through callbacks.
 */
using System;

public interface ILeaderboard
{
	void ReportTotalScore(int score);
	void ReportSurvivalScore(int score);
	void LoadTopSurvivalEntries(int entriesCount, Action<LeaderboardEntryData[]> callback);
	void LoadPlayerSurvivalEntry(Action<LeaderboardEntryData> callback);
}
