using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
  /**
   * A callback function that will call when new Invitation has been registered and that Invitation
   * can be auto accepted.
   * @param invitation The Invitation that is available to be accepted.
   * @param shouldAutoAccept returns if this Invitation should be auto accepted.
   */
  public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
