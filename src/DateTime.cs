/// <summary>
/// Calendar of the daily trial, in UTC so that every player shares the same day. Its name hides
/// System.DateTime in the project's files.
/// </summary>
public static class DateTime
{
    private static readonly System.DateTime DAY_CODE_START = new System.DateTime(2018, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    private static System.DateTime Now
    {
        get { return System.DateTime.UtcNow; }
    }

    /// <summary>
    /// Today as yyyyMMdd, e.g. 20261213.
    /// </summary>
    public static int Date
    {
        get { return Now.Year * 10000 + Now.Month * 100 + Now.Day; }
    }

    /// <summary>
    /// Days since 2018-01-01; it stays below 21475 until the 2070s, so DayCode * 100000 fits in an
    /// int.
    /// </summary>
    public static int DayCode
    {
        get { return (int)(Now.Date - DAY_CODE_START).TotalDays; }
    }

    /// <summary>
    /// Seconds left until the day rolls over.
    /// </summary>
    public static float DayTimer
    {
        get { return (float)(Now.Date.AddDays(1) - Now).TotalSeconds; }
    }
}
