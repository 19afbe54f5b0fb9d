/*
 * Definition and state of one research. JSON saves carry only type and isUnlocked; cost,
 * dependencies, description key, visibility and icon are left out.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class ResearchData
{
    [JsonProperty]
    public ResearchType type;

    [JsonIgnore]
    public int researchPointsCost;

    [JsonIgnore]
    public ResearchType[] dependencies;

    [JsonIgnore]
    public string descriptionKey;

    [JsonProperty]
    public bool isUnlocked;

    [JsonIgnore]
    public bool isHidden;

    [JsonIgnore]
    public Sprite icon;
}
