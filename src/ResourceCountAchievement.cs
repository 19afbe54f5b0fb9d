/*
 * Achievement that completes when the resources onChange event reports the configured resource at
 * count or more.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/ResourceCount")]
public class ResourceCountAchievement : AchievementBase
{
    [SerializeField]
    private ResourceType resource;

    [SerializeField]
    private int count;

    public override void Init()
    {
        base.Init();
        Game.Instance.resources.onChange += Check;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (Game.Instance != null)
        {
            Game.Instance.resources.onChange -= Check;
        }
    }

    private void Check(ResourceType resType, int resCount)
    {
        // Events for other resource types are ignored; resCount is compared as given, with no
        // running total kept here.
        if (resource == resType && resCount >= count)
        {
            Report(1.0f);
        }
    }
}
