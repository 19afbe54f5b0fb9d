/*
 * Holds a mission's fixed settings plus the player's progress, and saves that progress as
 * MissionSaveData JSON under nameKey. Load replaces the progress fields, LoadDefault resets them,
 * and LoadAdditive merges another save into them.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class MissionData : SavableScriptableObject
{
    public string nameKey;
    public string descriptionKey;
    public string lockedBy;
    public string music;
    public int maxReward;
    public int penaltyTimeThreshold;

    /// <summary>
    /// These progress fields stay out of Unity's asset serialization and get their values only from
    /// Load, LoadAdditive or LoadDefault.
    /// </summary>
    [NonSerialized]
    public bool isCompleted;
    [NonSerialized]
    public int receivedReward;
    [NonSerialized]
    public int bestScore;
    public string endVideo;

    public ResearchType[] recommendedResearches;

    public override string SaveKey
    {
        get { return nameKey; }
    }

    public override void Init()
    {
    }

    public override void Load(string serializedData)
    {
        MissionSaveData saveData = JsonConvert.DeserializeObject<MissionSaveData>(serializedData);

        isCompleted = saveData.isCompleted;
        bestScore = saveData.bestScore;
        receivedReward = saveData.receivedReward;
    }

    /// <summary>
    /// A save that is not completed changes nothing. Otherwise it keeps the higher value of each
    /// field; for example, a stored bestScore of 50 and an incoming 40 leave 50.
    /// </summary>
    public void LoadAdditive(string serializedData)
    {
        MissionSaveData saveData = JsonConvert.DeserializeObject<MissionSaveData>(serializedData);

        if (saveData.isCompleted)
        {
            isCompleted = saveData.isCompleted;
            bestScore = saveData.bestScore > bestScore ? saveData.bestScore : bestScore;
            receivedReward = saveData.receivedReward > receivedReward ? saveData.receivedReward : receivedReward;
        }
    }

    public override void LoadDefault()
    {
        isCompleted = false;
        bestScore = 0;
        receivedReward = 0;
    }

    public override string Save()
    {
        return JsonConvert.SerializeObject(new MissionSaveData()
        {
            isCompleted = isCompleted,
            bestScore = bestScore,
            receivedReward = receivedReward
        });
    }
}
