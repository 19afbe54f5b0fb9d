/// <summary>
/// Holds one leaderboard row. NONE is the default value, whose zero rank and score and null name
/// make IsEmpty return true.
/// </summary>
public struct LeaderboardEntryData
{
	public static LeaderboardEntryData NONE = new LeaderboardEntryData();

	public int rank;
	
	public string name;
	
	public int score;
	
	public bool isPlayer;

    public LeaderboardEntryData(int nRank, string nName, int nScore, bool nIsPlayer)
    {
        rank = nRank;
        name = nName;
        score = nScore;
        isPlayer = nIsPlayer;
    }

    public bool IsEmpty()
	{
		return rank <= 0 && score <= 0 && string.IsNullOrEmpty(name);
	}
}
