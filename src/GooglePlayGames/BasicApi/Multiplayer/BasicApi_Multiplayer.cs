namespace GooglePlayGames.BasicApi.Multiplayer
{
    /**
   * A callback function that is passed into Turn Based Multiplayer invitation flows so that you will know
   * which match caused the game to be launched. If there is an error, the match will be <code>null</code>.
   * @param match The TurnBasedMatch object to start playing.
   * @param shouldAutoLaunch returns if turnbasedmatch should start playing immediately.
   */
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
