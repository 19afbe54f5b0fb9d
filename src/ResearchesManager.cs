/*
 * Holds all research definitions and their unlocked flags, and derives spendable research points
 * from completed missions. Points are never stored: each read of ResearchPoints recomputes them.
 * Buy, Discard and both load methods raise onResearchPointsCountChanged afterwards. Buy and
 * Discard also save game progress through the persistence manager; Unlock and the loads do not.
 * Save and Load exchange a JSON object that holds the research array.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

using Object = UnityEngine.Object;

public class ResearchesManager : MonoBehaviour
{
    public event Action<int> onResearchPointsCountChanged;
    public event Action<ResearchType> onResearchUnlocked;

    [ArrayElementTitle("type")]
    public ResearchData[] researches;

    private const string RESEARCHES_SAVE_KEY = "researches";

    public int ResearchPoints
    {
        get
        {
            // Points are mission rewards minus the costs of unlocked visible researches. For
            // example, rewards of 10 with 7 spent give 3. Hidden researches cost nothing here.
            int amountResearches = 0;
            foreach (var mission in MonoSingletone<Game>.Instance.missions.Missions)
            {
                if (mission.isCompleted)
                    amountResearches += mission.receivedReward;
            }

            foreach (var research in researches)
            {
                if (research.isUnlocked && research.isHidden == false)
                    amountResearches -= research.researchPointsCost;
            }

            // Clamping with a minimum of 0 turns a negative total into 0.
            return Mathf.Clamp(amountResearches, 0, amountResearches);
        }
    }

    private void UpdateResearchPoints()
    {
        onResearchPointsCountChanged?.Invoke(ResearchPoints);
    }

    public ResearchData GetResearch(ResearchType type)
    {
        for (int i = 0; i < researches.Length; i++)
            if (researches[i].type == type)
                return researches[i];

        return null;
    }

    public void Discard()
    {
        for (int i = 0; i < researches.Length; i++)
        {
            // Hidden researches keep their unlocked state, so only visible ones are refunded.
            if(researches[i].isHidden == false && researches[i].isUnlocked)
                researches[i].isUnlocked = false;
        }

        UpdateResearchPoints();
        MonoSingletone<PersistanceManager>.Instance.SaveGameProgress();
    }


    public bool IsAvailable(ResearchData research)
    {
        if (research == null)
            return false;

        ResearchData requiredResearch = null;
        if (research.dependencies != null)
        {
            // Dependencies missing from the researches array are ignored, so only known, locked
            // dependencies block availability.
            for (int i = 0; i < research.dependencies.Length; i++)
            {
                requiredResearch = GetResearch(research.dependencies[i]);
                if (requiredResearch != null && requiredResearch.isUnlocked == false)
                    return false;
            }
        }

        return true;
    }

    public int AvailableCount
    {
        get
        {
            int availableCount = 0;
            for (int i = 0; i < researches.Length; i++)
            {
                // Researches that cost 0 are never counted as available.
                if (researches[i].isUnlocked == false && researches[i].researchPointsCost > 0 && CanUnlock(researches[i]))
                    availableCount++;
            }

            return availableCount;
        }
    }

    public int UnlockedCount
    {
        get
        {
            int unlockedCount = 0;
            for (int i = 0; i < researches.Length; i++)
            {
                if (researches[i].isUnlocked && researches[i].isHidden == false)
                    unlockedCount++;
            }

            return unlockedCount;
        }
    }

    public bool IsUnlocked(ResearchType research)
    {
        var researchData = GetResearch(research);
        // A type with no definition counts as unlocked, so CanShow checks tied to it pass.
        return researchData != null ? researchData.isUnlocked : true;
    }

    public void Buy(ResearchData research)
    {
        // Checks neither points nor dependencies; CanUnlock is the method that does.
        research.isUnlocked = true;
        MonoSingletone<PersistanceManager>.Instance.SaveGameProgress();
        onResearchUnlocked?.Invoke(research.type);
        UpdateResearchPoints();
    }

    public void Unlock(ResearchType researchType)
    {
        // Sets the flag only, with no save and no events.
        var research = GetResearch(researchType);
        if (research != null)
            research.isUnlocked = true;
    }

    public bool CanUnlock(ResearchData research)
    {
        return IsAvailable(research) && ResearchPoints >= research.researchPointsCost;
    }

    public string Save()
    {
        // Each element carries only type and isUnlocked, because of ResearchData's JSON
        // attributes.
        JArray jArray = JArray.FromObject(researches);
        var jsonData = new JObject();
        jsonData.Add(RESEARCHES_SAVE_KEY, jArray);

        return jsonData.ToString();
    }

    public void Load(string serializedData)
    {
        JObject jsonData = JObject.Parse(serializedData);
        // TypeNameHandling.None makes the serializer ignore type names in the data when it creates
        // objects.
        var settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.None
        };

        // Saved entries are matched by type. Entries for unknown types are ignored, and researches
        // absent from the save keep their current state.
        var savedResearches = JsonConvert.DeserializeObject<ResearchData[]>(jsonData[RESEARCHES_SAVE_KEY].ToString(), settings);
        foreach (ResearchData research in savedResearches)
        {
            var currentResearch = researches.FirstOrDefault(r => r.type.Equals(research.type));
            if (currentResearch != null)
                currentResearch.isUnlocked = research.isUnlocked;
        }

        UpdateResearchPoints();
    }

    public void LoadAdditive(string serializedData)
    {
        JObject jsonData = JObject.Parse(serializedData);
        var settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.None
        };

        var savedResearches = JsonConvert.DeserializeObject<ResearchData[]>(jsonData[RESEARCHES_SAVE_KEY].ToString(), settings);
        foreach (ResearchData research in savedResearches)
        {
            var currentResearch = researches.FirstOrDefault(r => r.type.Equals(research.type));
            if (currentResearch != null)
            {
                // Unlike Load, this never relocks a hidden research that is already unlocked.
                if (currentResearch.isHidden && currentResearch.isUnlocked)
                    continue;
                currentResearch.isUnlocked = research.isUnlocked;
            }
        }

        UpdateResearchPoints();
    }
}
