/*
 * Achievement tracking a lifetime total of one resource. Every newly added amount of it raises
 * count, and count / requiredCount is reported as progress.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/TotaGatheredResourceCount")]
public class TotaGatheredResourceCountAchievement : AchievementBase
{
    [SerializeField]
    private ResourceType resource;

    [SerializeField]
    private int requiredCount;

    [System.NonSerialized]
    private int count;

    public override void Init()
    {
        base.Init();
        Game.Instance.resources.onAddNew += Check;
    }

    public override void Load(string serializedData)
    {
        base.Load(serializedData);
        // Rebuilds the count from saved progress with truncation; for example, progress 0.75 with
        // a requiredCount of 200 restores 150.
        count = (int)(progress * requiredCount);
    }

    public override void Dispose()
    {
        base.Dispose();
        if (Game.Instance != null)
        {
            Game.Instance.resources.onAddNew -= Check;
        }
    }

    private void Check(ResourceType resType, int resCount)
    {
        if (resType != resource)
            return;
        count += resCount;
        // Float division keeps fractional progress; the ratio goes above 1 once the total passes
        // the goal.
        Report((float)count / requiredCount);
    }

    public override void LoadDefault()
    {
        base.LoadDefault();
        count = 0;
    }
}
