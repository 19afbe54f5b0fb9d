/*
 * Achievement that completes once Unity's Time.time reaches requiredSeconds; the check runs on
 * every GameTime minute event.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/SessionLength")]
public class SessionLengthAchievement : AchievementBase
{
    [SerializeField]
    private int requiredSeconds;

    public override void Init()
    {
        base.Init();
        GameTime.onMinute += Check;
    }

    public override void Dispose()
    {
        base.Dispose();
        GameTime.onMinute -= Check;
    }

    private void Check()
    {
        // Reads Unity's Time.time, not GameTime.Time, and is evaluated only when a minute event
        // fires.
        if (Time.time >= requiredSeconds)
        {
            Report(1.0f);
        }
    }
}
