/*
 * Achievement for consecutive mission wins. Each mission-end event for a mission key different
 * from the last one adds one on success or resets the count to zero on failure, then reports count
 * / requiredCount.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/WinsInARow")]
public class WinsInARowAchievement : AchievementBase
{
    [SerializeField]
    private int requiredCount;

    private int count;
    private string lastMissionKey;

    public override void Init()
    {
        base.Init();
        MissionStats.Instance.onMissionEndStats += Check;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (MissionStats.Instance != null)
        {
            MissionStats.Instance.onMissionEndStats -= Check;
        }
    }

    public override void Load(string serializedData)
    {
        base.Load(serializedData);
        // Restores the streak from saved progress with truncation; for example, 0.6 of 5 gives 3.
        count = (int)(progress * requiredCount);
    }

    private void Check(bool success, MissionStats stats)
    {
        // Repeated end events for the same mission key are ignored, so winning one mission again
        // does not extend the streak.
        if (lastMissionKey != Game.Instance.missions.CurrentMissionKey)
        {
            lastMissionKey = Game.Instance.missions.CurrentMissionKey;
            count = success ? count + 1 : 0;
            Report((float)count / requiredCount);
        }
    }

    public override void LoadDefault()
    {
        base.LoadDefault();
        lastMissionKey = string.Empty;
        count = 0;
    }
}
