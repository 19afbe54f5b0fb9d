// Stand-in for the parts of the Google Play Games plugin that src uses and does not hold
// (no Play services here): PlayGamesPlatform.Activate, and plain declarations of the types
// that src/GooglePlayGames and src/Com name.
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool IsActivated { get; private set; }

        /// <summary>Makes the platform the active social platform; here UnityEngine.Social's local
        /// stand-in stays the one that answers.</summary>
        public static void Activate()
        {
            IsActivated = true;
            Debug.Log("Play Games platform activated");
        }
    }

    public class TokenClient { }
}

namespace GooglePlayGames.Native
{
    public class NativeClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
    public class PlayerStats { }
    public enum CommonStatusCodes { Success = 0 }
    public enum ResponseStatus { Success = 1 }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }
    public class Invitation { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient { }
    public class Status { }
    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}
