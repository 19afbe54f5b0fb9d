using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places abilities through their phantoms and runs their cooldowns, reporting each cooldown on
/// every frame until it is ready.
/// </summary>
public class AbilitiesManager : MonoBehaviour
{
    public event Action<AbilityCooldown> onCooldownChanged;

    public List<AbilityData> abilities;

    private readonly List<AbilityCooldown> cooldowns = new List<AbilityCooldown>();

    public void CreatePhantom(AbilityType type, Vector2 touchOffset)
    {
        var data = abilities.Find(a => a.type == type);
        if (data == null)
            return;

        var phantom = PoolManager.GetFromPool(data.phantom, MonoSingletone<Game>.Instance.map);
        phantom.Init(() => StartCooldown(data), touchOffset);
    }

    private void StartCooldown(AbilityData data)
    {
        cooldowns.RemoveAll(c => c.AbilityType == data.type);
        cooldowns.Add(new AbilityCooldown(data));
    }

    /// <summary>
    /// Cooldowns run on mission time, which starts from zero with each mission.
    /// </summary>
    private void Start()
    {
        MonoSingletone<Game>.Instance.missions.onCurrentMissionBegin += mission => cooldowns.Clear();
    }

    private void Update()
    {
        for (int i = cooldowns.Count - 1; i >= 0; i--)
        {
            var cooldown = cooldowns[i];
            if (cooldown.IsReady)
                cooldowns.RemoveAt(i);

            onCooldownChanged?.Invoke(cooldown);
        }
    }
}
