/*
 * Keeps the player's resource totals in a dictionary keyed by type and reports each change through
 * onChange with the new total. Add also raises onAddNew, and TryToSpend raises onSpent, each with
 * the amount moved. Save and Load round-trip the dictionary as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class PlayerResources : ISavable
{
    public event Action<ResourceType, int> onChange; 
    public event Action<ResourceType, int> onAddNew;
    public event Action<ResourceType, int> onSpent;

    private Dictionary<ResourceType, int> resources = new Dictionary<ResourceType, int>();

    public void Add(ResourceType type, int count, bool isReturn = false)
    {
        if (resources.ContainsKey(type))
            resources[type] += count;
        else
            resources.Add(type, count);

        onChange?.Invoke(type, resources[type]);

        // Amounts flagged as returns update the total but do not count as new income.
        if (!isReturn)
            onAddNew?.Invoke(type, count);
    }

    public void Set(ResourceType type, int count)
    {
        if (resources.ContainsKey(type))
            resources[type] = count;
        else
            resources.Add(type, count);

        onChange?.Invoke(type, resources[type]);
    }

    public int Count(ResourceType type)
    {
        if (resources.ContainsKey(type))
            return resources[type];

        return 0;
    }

    /// <summary>
    /// Возвращает true при успешной трате.
    /// </summary>
    public bool TryToSpend(ResourceType type, int count)
    {
        // A type that was never added fails Have even for a count of 0. For example, 50 minerals
        // and a spend of 30 leave 20, raising onSpent(30) and then onChange(20).
        if (Have(type, count))
        {
            resources[type] -= count;
            onSpent?.Invoke(type, count);
            onChange?.Invoke(type, resources[type]);
            return true;
        }

        return false;
    }

    public bool Have(ResourceType type, int count)
    {
        int resourceCount = 0;
        if (resources.TryGetValue(type, out resourceCount) && resourceCount >= count)
            return true;

        return false;
    }


    public string Save()
    {
        return JsonConvert.SerializeObject(resources, Formatting.Indented);
    }

    public void Load(string serializedData)
    {
        // Zeroing first means a type missing from the save ends at 0 instead of keeping its old
        // total. Existing keys are kept, not removed.
        Reset();
        var loadedResources = JsonConvert.DeserializeObject<Dictionary<ResourceType, int>>(serializedData);
        foreach (var resource in loadedResources)
        {
            if (resources.ContainsKey(resource.Key))
                resources[resource.Key] = resource.Value;
            else
                resources.Add(resource.Key, resource.Value);

            onChange?.Invoke(resource.Key, resources[resource.Key]);
        }
    }

    private void Reset()
    {
        // Raises onChange with 0 for each existing key.
        for (int i = 0; i < resources.Keys.Count; i++)
        {
            resources[resources.ElementAt(i).Key] = 0;
            onChange?.Invoke(resources.ElementAt(i).Key, 0);
        }
    }
}
