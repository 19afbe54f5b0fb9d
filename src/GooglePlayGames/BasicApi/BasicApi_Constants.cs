/*
 * Enum constants for data source, leaderboard query options, video capture and popup gravity;
 * every value is written out explicitly, so the order of declaration does not set any of them.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }


    /// <summary>
    /// This enum starts at 1, so default(LeaderboardCollection) is 0 and matches no named member;
    /// the same holds for LeaderboardTimeSpan, LeaderboardStart and VideoCaptureOverlayState.
    /// </summary>
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,
    }


    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }


    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,
    }


    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown is -1, so a zero default reads as SD rather than Unknown.
        /// </summary>
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    }


    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4,
    }


    public enum VideoCaptureMode
    {
        Unknown = -1,
        File = 0,
        Stream = 1,
    }

    public enum Gravity
    {
        TOP = 0x30,
        BOTTOM = 0x50,
        LEFT = 0x3,
        RIGHT = 0x5,
        CENTER_HORIZONTAL = 0x01,
    };
}
