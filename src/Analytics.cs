/*
 * Forwards gameplay events to Unity Analytics as custom events. Init sets the device identifier as
 * the user id and subscribes handlers to the mission-end, node-added and research-unlocked events.
 * Each handler fills a dictionary with string-keyed values and sends it through LogEvent. A static
 * flag set by Init and cleared by Dispose makes every LogEvent call a no-op outside that window,
 * so events logged before Init or after Dispose are dropped.
 */
using System.Collections.Generic;

using UnityEngine.Analytics;

public static class Analytics
{
    /// <summary>
    /// Gate for both LogEvent overloads; true only between Init and Dispose.
    /// </summary>
    private static bool isInitialized;

    private const string CUSTOM_EVENT_BUILD = "BUILD";
    private const string CUSTOM_EVENT_RESEARCH = "RESEARCH";
    private const string CUSTOM_EVENT_MISSION_END = "MISSION_END";

    private const string SUCCESS_KEY = "WIN";
    private const string RESEARCH_KEY = "RESEARCH_NAME";
    private const string MISSION_KEY = "MISSION";
    private const string STATS_KEY = "STATS";
    private const string TIME_KEY = "TIME";
    private const string NODE_KEY = "NODE";
    private const string DIFFICULTY_KEY = "DIFFICULTY";

    public static void Init()
    {
        // Uses the device identifier as the analytics user id, so events from one device are
        // grouped together.
        UnityEngine.Analytics.Analytics.SetUserId(UnityEngine.SystemInfo.deviceUniqueIdentifier);
        // Needs MissionStats.Instance and Game.Instance to exist when Init runs.
        MissionStats.Instance.onMissionEndStats += SendMissionEndData;
        Game.Instance.map.onNodeBehaviourAdded += SendNodeBuildedData;
        Game.Instance.researches.onResearchUnlocked += SendResearchData;
        isInitialized = true;
    }

    public static void Dispose()
    {
        // The null checks let Dispose run even when these singletons have already been destroyed
        // during teardown.
        if (MissionStats.Instance != null)
        {
            MissionStats.Instance.onMissionEndStats -= SendMissionEndData;
        }

        if (Game.Instance != null)
        {
            Game.Instance.map.onNodeBehaviourAdded -= SendNodeBuildedData;
            Game.Instance.researches.onResearchUnlocked -= SendResearchData;
        }

        isInitialized = false;
    }

    public static void LogEvent(string eventName)
    {
        if (isInitialized == false)
            return;

        UnityEngine.Analytics.Analytics.CustomEvent(eventName);
    }

    public static void LogEvent(string eventName, IDictionary<string, object> eventData)
    {
        if (isInitialized == false)
            return;

        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
    }

    private static void SendMissionEndData(bool success, MissionStats stats)
    {
        var eventData = new Dictionary<string, object>();

        eventData.Add(MISSION_KEY, Game.Instance.missions.CurrentMissionKey);
        // Difficulty and node type are sent as their ToString text, not as numbers.
        eventData.Add(DIFFICULTY_KEY, Difficulty.DifficultyValue.ToString());
        eventData.Add(SUCCESS_KEY, success);
        // The full mission statistics travel as one JSON string under a single key.
        eventData.Add(STATS_KEY, stats.ToJSON());

        LogEvent(CUSTOM_EVENT_MISSION_END, eventData);
    }

    private static void SendNodeBuildedData(NodeBehaviour node)
    {
        var eventData = new Dictionary<string, object>();

        eventData.Add(MISSION_KEY, Game.Instance.missions.CurrentMissionKey);
        eventData.Add(NODE_KEY, node.ObjectType.ToString());

        LogEvent(CUSTOM_EVENT_BUILD, eventData);
    }

    private static void SendResearchData(ResearchType research)
    {
        var eventData = new Dictionary<string, object>();

        // Research events carry only the research name and no mission key.
        eventData.Add(RESEARCH_KEY, research.ToString());

        LogEvent(CUSTOM_EVENT_RESEARCH, eventData);
    }
}
