/// <summary>
/// Holds the current difficulty level in static state and picks per-level values from it. The
/// DifficultyValue setter acts only when the level really changes: it reloads game progress
/// additively through the persistence manager, then raises onDifficultyChanged. SilentChange and
/// Load assign the field directly, so they cause neither the reload nor the event. Int, Float, Bool
/// and Multiplier all switch on the same level, and any value other than EASY or NORMAL falls
/// through to the hard choice. Save and Load round-trip the level as JSON.
/// </summary>
public static class Difficulty
{
    private const string SAVE_KEY = "DIFFICULTY";

    private static DifficultyValue difficultyValue = DifficultyValue.NORMAL;

    private static float EASY_MULTIPLIER = 0.1f;
    private static float NORMAL_MULTIPLIER = 0.4f;
    private static float HARD_MULTIPLIER = 1;

    public static event System.Action<DifficultyValue> onDifficultyChanged;

    public static DifficultyValue DifficultyValue
    {
        get
        {
            return difficultyValue;
        }
        set
        {
            if (value != difficultyValue)
            {
                difficultyValue = value;
                // The field is already assigned here, so any read of DifficultyValue during the
                // reload sees the new level, and listeners hear of the change only after the
                // reload has run.
                MonoSingletone<PersistanceManager>.Instance.LoadGameProgressAdditive();
                onDifficultyChanged?.Invoke(value);
            }
        }
    }

    public static int Int(int easy, int normal, int hard)
    {
        switch (DifficultyValue)
        {
            case DifficultyValue.EASY: return easy;
            case DifficultyValue.NORMAL: return normal;
            default: return hard;
        }
    }

    public static float Float(float easy, float normal, float hard)
    {
        switch (DifficultyValue)
        {
            case DifficultyValue.EASY: return easy;
            case DifficultyValue.NORMAL: return normal;
            default: return hard;
        }
    }

    public static bool Bool(bool easy, bool normal, bool hard)
    {
        switch (DifficultyValue)
        {
            case DifficultyValue.EASY: return easy;
            case DifficultyValue.NORMAL: return normal;
            default: return hard;
        }
    }

    public static float Multiplier
    {
        get
        {
            switch (DifficultyValue)
            {
                case DifficultyValue.EASY: return EASY_MULTIPLIER;
                case DifficultyValue.NORMAL: return NORMAL_MULTIPLIER;
                default: return HARD_MULTIPLIER;
            }
        }
    }

    /// <summary>
    /// Scales by the level's factor. For example, ApplyMultiplier(50) gives 5 on EASY, 20 on NORMAL
    /// (50 × 0.4) and 50 on HARD.
    /// </summary>
    public static float ApplyMultiplier(float val)
    {
        return val * Multiplier;
    }

    public static string Save()
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(new DifficultySaveData() { difficultyValue = DifficultyValue });
    }

    public static void SilentChange(DifficultyValue difficulty)
    {
        difficultyValue = difficulty;
    }

    public static void Load(string serializedData)
    {
        var data = Newtonsoft.Json.JsonConvert.DeserializeObject<DifficultySaveData>(serializedData);
        difficultyValue = data.difficultyValue;
    }
}
