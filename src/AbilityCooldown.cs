/*
 * Tracks one ability's cooldown against GameTime.Time. For example, a cooldown of 5 created at
 * time 10 ends at 15, so at time 12 RemainingTime is 3 and IsReady is false.
 */
using UnityEngine;

public struct AbilityCooldown
{
    /// <summary>
    /// A default-constructed value has endTime 0, so it reads as ready.
    /// </summary>
    private float endTime;

    public AbilityCooldown(AbilityData abilityData)
    {
        AbilityType = abilityData.type;
        Duration = abilityData.coolDown;
        endTime = GameTime.Time + abilityData.coolDown;
    }

    public float Duration { get; private set; }

    public float RemainingTime => Mathf.Clamp(endTime - GameTime.Time, 0f, endTime);

    public bool IsReady => RemainingTime <= 0f;

    public AbilityType AbilityType { get; private set; }
}
