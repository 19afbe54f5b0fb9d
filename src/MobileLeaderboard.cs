/*
 * Implements ILeaderboard with Unity's Social API. Scores are reported to two leaderboard ids. The
 * survival board is created on the first top-entries load and set to today's global scores. The
 * player's own entry is read from data that load fetched, so LoadPlayerSurvivalEntry returns NONE
 * until such a load has filled the local user's score.
 */
using System.Collections.Generic;
using UnityEngine;

public class MobileLeaderboard : ILeaderboard
{
    private const string TOTAL_SCORE_LB_NAME = "TOTAL_SCORE_LEADERBOARD_ID";
    private const string SURVIVAL_SCORE_LB_NAME = "SURVIVAL_SCORE_LEADERBOARD_ID";

    private UnityEngine.SocialPlatforms.ILeaderboard survivalLB;

	private List<UnityEngine.SocialPlatforms.IScore> topScores = new List<UnityEngine.SocialPlatforms.IScore>();

    public void LoadPlayerSurvivalEntry(System.Action<LeaderboardEntryData> callback)
    {
        if (survivalLB != null && survivalLB.localUserScore != null)
        {
            callback?.Invoke(new LeaderboardEntryData(survivalLB.localUserScore.rank, Social.localUser.userName, (int)survivalLB.localUserScore.value, true));
        }
        else
        {
            callback?.Invoke(LeaderboardEntryData.NONE);
        }
    }

	public void LoadTopSurvivalEntries(int entriesCount, System.Action<LeaderboardEntryData[]> callback)
	{
        if (survivalLB == null)
        {
            survivalLB = Social.CreateLeaderboard();
            survivalLB.id = SURVIVAL_SCORE_LB_NAME;
            survivalLB.timeScope = UnityEngine.SocialPlatforms.TimeScope.Today;
            survivalLB.userScope = UnityEngine.SocialPlatforms.UserScope.Global;
        }

        // Loading is asynchronous, so the callback runs later rather than before this method
        // returns.
        survivalLB.LoadScores(success => {
            if (success && survivalLB.scores != null)
            {
                topScores.Clear();

                // At most ten rows, whatever entriesCount asks for.
                int count = Mathf.Min(survivalLB.scores.Length, 10);

                LeaderboardEntryData[] res = new LeaderboardEntryData[count];

                string[] userIDs = new string[count];
                for (int i = 0; i < count; ++i)
                {
                    userIDs[i] = survivalLB.scores[i].userID;
                }

                // Rows are filled by index, pairing profile i with score i. If fewer profiles come
                // back, the remaining rows keep the default value, which IsEmpty reports as empty.
                Social.LoadUsers(userIDs, profiles =>
                {
                    for (int i = 0; i < profiles.Length; ++i)
                    {
                        res[i] = new LeaderboardEntryData(survivalLB.scores[i].rank, profiles[i].userName, (int)survivalLB.scores[i].value, survivalLB.scores[i].userID == Social.localUser.id);
                    }

                    callback?.Invoke(res);
                });
            }
            else
            {
                // On failure the callback receives null rather than an empty array.
                callback?.Invoke(null);
                Debug.Log("Can't download scores from " + survivalLB.id);
            }
        });
        
    }

    public void ReportSurvivalScore(int score)
	{
        // No completion callback is passed, so whether the report succeeded is never checked.
        Social.ReportScore(score, SURVIVAL_SCORE_LB_NAME, null);
	}

	public void ReportTotalScore(int score)
	{
        Social.ReportScore(score, TOTAL_SCORE_LB_NAME, null);
	}
}
