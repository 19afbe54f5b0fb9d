/*
 * Achievement that completes when the number of unlocked, non-hidden researches reaches count. All
 * researches are recounted on every unlock event.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/ResearchesCount")]
public class ResearchesCountAchievement : AchievementBase
{
    [Tooltip("If count > achievementsCount then count = achievementsCount")]
    public int count;

    public override void Init()
    {
        base.Init();
        Game.Instance.researches.onResearchUnlocked += Check;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (Game.Instance != null)
        {
            Game.Instance.researches.onResearchUnlocked -= Check;
        }
    }

    private void Check(ResearchType research)
    {
        var unlockCount = 0;
        var visibleResearchCount = 0;

        for (var i = 0; i < Game.Instance.researches.researches.Length; i++)
        {
            if (!Game.Instance.researches.researches[i].isHidden)
            {
                visibleResearchCount++;
                if (Game.Instance.researches.researches[i].isUnlocked)
                {
                    unlockCount++;
                }
            }
        }

        // The clamp writes back into the asset's count field and caps the goal at the number of
        // visible researches. For example, a count of 12 with 10 visible researches becomes 10, so
        // unlocking every visible one completes it. A negative count becomes 0 and completes on
        // the first unlock.
        count = Mathf.Clamp(count, 0, visibleResearchCount);

        if (unlockCount >= count)
        {
            Report(1.0f);
        }
    }
}
