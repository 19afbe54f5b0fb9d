/*
 * Recycle achievement that adds up rewards from recycled nodes and completes when the sum reaches
 * requiredCount. The sum restarts at zero whenever a mission finishes loading.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/ResourceFromRecycle")]
public class ResourceFromRecycleAchievement : NodeRecycledAchievement
{
    [SerializeField]
    private int requiredCount;

    private int returnedCount;

    public override void Init()
    {
        base.Init();
        Game.Instance.missions.onLoadingFinish += LoadDefault;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (Game.Instance != null)
        {
            Game.Instance.missions.onLoadingFinish -= LoadDefault;
        }
    }

    public override void LoadDefault()
    {
        base.LoadDefault();
        returnedCount = 0;
    }

    protected override void Check(int recycleReward)
    {
        // Rewards from all nodes in the mission add up; for example, rewards of 30 and 25 reach a
        // requiredCount of 50.
        returnedCount += recycleReward;
        if (returnedCount >= requiredCount)
        {
            Report(1.0f);
        }
    }
}
