/*
 * Achievement for gathering one resource fast enough. Amounts of that resource are summed over
 * windows of at least one game second. When a window closes, its average per second is compared
 * with requiredCountPerSecond. The window start and the sum reset when a mission finishes loading.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/ResourceGatheringSpeed")]
public class ResourceGatheringSpeedAchievement : AchievementBase
{
    [SerializeField]
    private ResourceType resource;

    [SerializeField]
    private int requiredCountPerSecond;

    [System.NonSerialized]
    private float timer;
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
        timer = 0.0f;
        count = 0;
    }

    private void Check(ResourceType resType, int resCount)
    {
        if (resType == resource)
        {
            // A window closes on the first matching event at least one second after timer, and
            // that event's own amount goes into the next window.
            var currTime = GameTime.Time - timer;
            if (currTime >= 1)
            {
                // The average is floored; for example, 25 gathered over 1.25 seconds gives 20 per
                // second.
                var currCount = Mathf.FloorToInt(count / currTime);
                if (currCount >= requiredCountPerSecond)
                {
                    Report(1);
                }

                timer = GameTime.Time;
                count = 0;
            }

            count += resCount;
        }
    }
}
