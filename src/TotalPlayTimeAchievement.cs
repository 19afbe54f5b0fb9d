/*
 * Achievement for total play time. Each GameTime minute event adds GameTime.MINUTE seconds, and
 * seconds / requiredSeconds is reported as progress.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/TotalPlayTime")]
public class TotalPlayTimeAchievement : AchievementBase
{
    [SerializeField]
    private int requiredSeconds;

    private float seconds;

    public override void Init()
    {
        base.Init();
        GameTime.onMinute += Check;
    }

    public override void Load(string serializedData)
    {
        base.Load(serializedData);
        // Restores the accumulated seconds from saved progress; for example, 0.5 of 3600 gives
        // 1800.
        seconds = progress * requiredSeconds;
    }

    public override void Dispose()
    {
        base.Dispose();
        GameTime.onMinute -= Check;
    }

    private void Check()
    {
        seconds += GameTime.MINUTE;
        Report(seconds / requiredSeconds);
    }

    public override void LoadDefault()
    {
        base.LoadDefault();
        seconds = 0.0f;
    }
}
