/*
 * Event visibility states numbered from 1, so a zero default names neither state.
 */
namespace GooglePlayGames.BasicApi.Events
{
  public enum EventVisibility
  {
    Hidden = 1,
    Revealed = 2,
  }
}
