namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// <para>Entry point for stats-related operations.
	/// </para>
	/// </summary>
	public interface Stats
	{
		/// <summary>
		/// <para>Retrieves the stats for the currently signed in player.</para>
		/// </summary>
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg0, bool arg1);
	}

	/// <summary>
	/// <para>Result delivered when player stats have been loaded.</para>
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>
		/// Stats are read from this result, and its status comes from Result.getStatus.
		/// </summary>
		PlayerStats getPlayerStats();
	}
}
