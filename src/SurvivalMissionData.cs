/*
 * Survival mission data that is marked completed by default and grants a daily reward bonus.
 * Defaults are applied in OnEnable. Load then restores the saved values and, when the stored bonus
 * day is before DateTime.Date, adds the bonus once and stamps the current day.
 */
using UnityEngine;
using Newtonsoft.Json;

public class SurvivalMissionData : MissionData
{
    [SerializeField]
    int dialyBonus;

    int lastBonusDay;

    void OnEnable()
    {
        LoadDefault();
    }

    public override void Load(string serializedData)
    {
        SurvivalMissionSaveData data = JsonConvert.DeserializeObject<SurvivalMissionSaveData>(serializedData);

        bestScore = data.bestScore;
        receivedReward = data.receivedReward;
        lastBonusDay = data.lastBonusDay;

        if (lastBonusDay < DateTime.Date)
        {
            // Capped at maxReward: received 90, bonus 20 and max 100 give 100.
            receivedReward = Mathf.Clamp(receivedReward + dialyBonus, 0, maxReward);
            lastBonusDay = DateTime.Date;
        }
    }

    public override void LoadDefault()
    {
        isCompleted = true;
        receivedReward = dialyBonus;
        lastBonusDay = DateTime.Date;
        bestScore = 0;
    }

    public override string Save()
    {
        return JsonConvert.SerializeObject(new SurvivalMissionSaveData { bestScore = bestScore, receivedReward = receivedReward, lastBonusDay = lastBonusDay });
    }
}
