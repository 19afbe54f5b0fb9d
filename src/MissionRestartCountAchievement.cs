/*
 * Achievement counting repeated loads of the same campaign mission. Each loading start for the
 * same mission key as the last one adds one, a different mission resets the count, and reaching
 * requiredCount reports completion.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/MissionRestartCount")]
public class MissionRestartCountAchievement : AchievementBase
{
    [SerializeField]
    private int requiredCount;

    private int count;
    private string lastMissionKey;

    public override void Init()
    {
        base.Init();
        Game.Instance.missions.onLoadingStart += Check;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (Game.Instance != null)
        {
            Game.Instance.missions.onLoadingStart -= Check;
        }
    }

    public override void LoadDefault()
    {
        base.LoadDefault();
        lastMissionKey = string.Empty;
    }

    private void Check(MissionData missionData)
    {
        // Loads outside campaign mode are ignored and leave both the count and the last key
        // unchanged.
        if (GameModeInitializer.Mode == GameMode.CAMPAIGN)
        {
            if (lastMissionKey != missionData.nameKey)
            {
                lastMissionKey = missionData.nameKey;
                count = 0;
            }
            else
            {
                // The first load of a mission leaves count at 0, so a requiredCount of 2 needs
                // three loads of that mission in a row.
                count++;
                if (count >= requiredCount)
                {
                    Report(1.0f);
                }
            }
        }
    }
}
