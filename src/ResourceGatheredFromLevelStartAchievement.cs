/*
 * Achievement for gathering requiredCount of one resource within the first time game seconds.
 * Newly added amounts are summed while GameTime.Time is at most time, and the sum resets when a
 * mission finishes loading.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/ResourceGatheredFromLevelStart")]
public class ResourceGatheredFromLevelStartAchievement : AchievementBase
{
    [SerializeField]
    private ResourceType resource;

    [SerializeField]
    private int requiredCount;

    [SerializeField]
    private float time;

    /// <summary>
    /// NonSerialized keeps the running sum out of the asset's serialized data.
    /// </summary>
    [System.NonSerialized]
    private int count;

    public override void Init()
    {
        base.Init();
        Game.Instance.resources.onAddNew += Check;
        Game.Instance.missions.onLoadingFinish += LoadDefault;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (Game.Instance != null)
        {
            Game.Instance.resources.onAddNew -= Check;
            Game.Instance.missions.onLoadingFinish -= LoadDefault;
        }
    }

    public override void LoadDefault()
    {
        base.LoadDefault();
        count = 0;
    }

    private void Check(ResourceType resType, int resCount)
    {
        // Gains after the limit are dropped; for example, with time 60, an amount added at 59.5
        // counts but one added at 61 does not.
        if (GameTime.Time <= time && resType == resource)
        {
            count += resCount;
            if (count >= requiredCount)
            {
                Report(1);
            }
        }
    }
}
