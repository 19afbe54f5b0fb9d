/*
 * Owns the mission data for the active game mode and drives each mission's lifecycle. It loads a
 * mission scene additively, merges it into the main scene, wires the found mission's events,
 * begins the mission and tears it down again. The mission's outcome events become stats
 * finalization, reward and best-score bookkeeping, progress saves and this class's public events.
 * The expected order is LoadMissionFromScene, then wait for onCurrentMissionLoaded or
 * onLoadingFinish, then BeginLoadedMission; loading again unloads the previous mission first. Save
 * and Load persist each mission's data as nested JSON keyed by its save key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class MissionsManager : MonoBehaviour
{
    /// <summary> Fired once current missoin is success </summary>
    public event Action<MissionBase> onCurrentMissionSuccess;
    /// <summary> Fires once the current mission is failed </summary>
    public event Action<MissionBase> onCurrentMissionFail;
    /// <summary> Fires once the current mission began </summary>
    public event Action<MissionBase> onCurrentMissionBegin;
    /// <summary> Fires each time current mission progress is changed </summary>
    public event Action<MissionBase> onCurrentMissionProgress;
    /// <summary> Fires once mission objects is loaded but current mission is not started yet </summary>
    public event Action<MissionBase> onCurrentMissionLoaded;
    public event Action<MissionData> onLoadingStart;
    public event Action onSurvivalEnd;
    public event Action onLoadingFinish;

    [SerializeField]
    private List<MissionData> missions;
    [SerializeField]
    private List<MissionData> survivalMissions;

    /// <summary> Last played mission </summary>
    public MissionBase CurrentMission { get; private set; }
    /// <summary> Is last visited mission </summary>
    public string CurrentMissionKey { get; private set; }
    /// <summary> Last played mission </summary>
    public string LastMissionKey { get; private set; }    

    /// <summary>
    /// Lookups and persistence both go through this property, so the same key resolves against the
    /// survival list or the campaign list depending on the current mode.
    /// </summary>
    public List<MissionData> Missions
    {
        get
        {
            return GameModeInitializer.Mode == GameMode.SURVIVAL ? survivalMissions : missions;
        }
    }

    public MissionData CurrentMissionData { get { return GetDataByKey(CurrentMissionKey); } }

    /// <summary>
    /// A mission is open when its lockedBy key is empty, or when the mission named there exists and
    /// is completed. An unknown key or a missing locking mission gives false.
    /// </summary>
    public bool IsOpened(string missionKey)
    {
        MissionData mission = GetDataByKey(missionKey);
        if(mission != null)
        {
            if (string.IsNullOrEmpty(mission.lockedBy)) return true;
            MissionData completeMission = GetDataByKey(mission.lockedBy);
            // Tests the reference through its bool conversion.
            if (completeMission)
            {
                return completeMission.isCompleted;
            }
        }
        return false;
    }

    public MissionData GetDataByKey(string missionKey)
    {
        // Returns the first mission whose nameKey equals the key using string Equals, which is
        // case-sensitive; returns null when nothing matches.
        return Missions.FirstOrDefault(m => m.nameKey.Equals(missionKey));
    }

    public void LoadMissionFromScene(string missionKey)
    {
        LastMissionKey = CurrentMissionKey = missionKey;
        StartCoroutine(LoadMissionFromSceneRoutine(missionKey));
        // The coroutine has already run up to its first yield, so this save follows
        // onLoadingStart, the unload and the async load request, but comes before the scene
        // finishes loading.
        PersistanceManager.Instance.SaveGameProgress();
    }

    public void UnloadCurrentMission()
    {
        if (CurrentMission != null)
        {
            CurrentMission.Dispose();

            Game.Instance.Reset();

            // Removes exactly the handlers LoadMission added, so the outcome of a destroyed
            // mission never reaches this manager.
            CurrentMission.onMissionFail -= Game.Instance.time.SmoothStop;
            CurrentMission.onMissionFail -= OnCurrentMissionFail;
            CurrentMission.onMissionSuccess -= Game.Instance.time.SmoothStop;
            CurrentMission.onMissionSuccess -= OnCurrentMissionSuccess;
            CurrentMission.onMissionProgress -= OnCurrentMissionProgress;
            Destroy(CurrentMission.gameObject);
        }

        // Time and stats are reset even when no mission was loaded.
        Game.Instance.time.Reset();
        MissionStats.Instance.Reset();
    }

    public void AbortCurrentMission()
    {
        // Only survival runs are finalized here, as a loss with best-score recording; in other
        // modes this method changes nothing.
        if (GameModeInitializer.Mode == GameMode.SURVIVAL)
        {
            MissionStats.Instance.Finalize(false);
            OnSurvivalEnd();
        }
    }

    private void OnCurrentMissionFail()
    {
        MissionStats.Instance.Finalize(false);

        if(GameModeInitializer.Mode == GameMode.SURVIVAL)
        {
            OnSurvivalEnd();
        }

        onCurrentMissionFail?.Invoke(CurrentMission);
    }

    private void OnSurvivalEnd()
    {
        MissionData data = GetDataByKey(CurrentMissionKey);
        int score = MissionStats.Instance.Score;
        // The score becomes the best when it beats the stored one or when none is stored yet (zero
        // or less); for example, a stored 0 and a score of 0 still overwrite.
        if (score > data.bestScore || data.bestScore <= 0)
        {
            data.bestScore = score;
        }
        PersistanceManager.Instance.SaveGameProgress();
        onSurvivalEnd?.Invoke();
    }

    private void OnCurrentMissionSuccess()
    {
        MissionStats.Instance.Finalize(true);

        MissionData data = GetDataByKey(CurrentMissionKey);
        int score = MissionStats.Instance.Score;
        // Pays only the part of the analyzed reward not already received, clamped to 0..maxReward.
        // Example: analyzed 300, received 200, max 250 gives 100, and received becomes 300;
        // replaying for 300 then pays 0.
        int reward = CurrentMission.AnalyzeRewardCount() - data.receivedReward;
        reward = Mathf.Clamp(reward, 0, data.maxReward);
        data.isCompleted = true;
        data.receivedReward += reward;
        if (score > data.bestScore || data.bestScore <= 0)
        {            
            data.bestScore = score;
        }
        // Listeners see the updated data before it is saved.
        onCurrentMissionSuccess?.Invoke(CurrentMission);
        PersistanceManager.Instance.SaveGameProgress();
    }

    private void OnCurrentMissionProgress(MissionBase mission)
    {
        onCurrentMissionProgress?.Invoke(mission);
    }

    private IEnumerator LoadMissionFromSceneRoutine(string sceneName)
    {
        MissionData missionData = GetDataByKey(sceneName);

        onLoadingStart?.Invoke(missionData);

        UnloadCurrentMission();

        // The mission key doubles as the scene name.
        AsyncOperation ao = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

        while (!ao.isDone) yield return null;                

        Scene mainScene = SceneManager.GetActiveScene();
        // Index 1 is taken as the mission scene, which holds when the main scene is the only other
        // loaded scene.
        Scene missionScene = SceneManager.GetSceneAt(1);

        while (!missionScene.isLoaded)
        {
            yield return null;
        }

        GameObject[] sceneObjects = missionScene.GetRootGameObjects();
        MissionBase mission = null;
        // The first root object carrying a MissionBase wins. It is searched before merging, so
        // only the mission scene's roots are considered.
        for (int i = 0; i < sceneObjects.Length; i++)
        {
            mission = sceneObjects[i].GetComponent<MissionBase>();
            if (mission != null) break;
        }        

        // Moves all of the mission scene's objects into the main scene and unloads the emptied
        // mission scene.
        SceneManager.MergeScenes(missionScene, mainScene);                               

        if (mission == null)
        {
            Debug.LogError("Scene have no mission script!");
        }
        else
        {
            LoadMission(mission);
            AudioManager.Instance.SetMusic(missionData.music);
        }

        // Fires even when no mission script was found.
        onLoadingFinish?.Invoke();
    }

    private void LoadMission(MissionBase mission)
    {
        // Order matters: the map is loaded and the handlers are wired before Init, so anything
        // Init triggers is already observed. SmoothStop is added ahead of the manager's handlers,
        // so it is invoked before stats are finalized.
        CurrentMission = mission;
        mission.PreLoad();
        Game.Instance.map.Load(mission.map);
        CurrentMission.onMissionFail += Game.Instance.time.SmoothStop;
        CurrentMission.onMissionSuccess += Game.Instance.time.SmoothStop;
        CurrentMission.onMissionFail += OnCurrentMissionFail;
        CurrentMission.onMissionSuccess += OnCurrentMissionSuccess;
        CurrentMission.onMissionProgress += OnCurrentMissionProgress;
        CurrentMission.Init();

        onCurrentMissionLoaded?.Invoke(CurrentMission);
    }

    public void BeginLoadedMission()
    {        
        // Does nothing until a mission has been loaded; the game timer is started before the
        // mission's Begin runs.
        if(CurrentMission != null)
        {
            Game.Instance.time.StartTimer();
            CurrentMission.Begin();
            onCurrentMissionBegin?.Invoke(CurrentMission);
        }
    }

    public void Reload()
    {
        LoadMissionFromScene(CurrentMissionKey);
    }

	/// <summary>
	/// Each mission's JSON is stored as a string inside the outer object, so it is serialized
	/// twice. Only the missions in the current mode's list are written.
	/// </summary>
	public string Save()
    {
        MissionsSaveData saveData = new MissionsSaveData();
        saveData.lastPlayedMission = LastMissionKey;
        JObject missions = new JObject();
        for (int i = 0; i < Missions.Count; i++)
        {
            missions.Add(Missions[i].SaveKey, Missions[i].Save());
        }
        saveData.missionsData = missions.ToString();

        return JsonConvert.SerializeObject(saveData);
    }

    public void Load(string serializedData)
    {
        // A malformed outer string throws here, outside the try; errors in the nested mission data
        // are only logged.
        MissionsSaveData saveData = JsonConvert.DeserializeObject<MissionsSaveData>(serializedData);
        LastMissionKey = saveData.lastPlayedMission;
        try
        {
            JObject missions = JObject.Parse(saveData.missionsData);
            JToken data = null;
            for (int i = 0; i < Missions.Count; i++)
            {
                // Missions absent from the save keep their current state.
                if (missions.TryGetValue(Missions[i].SaveKey, out data))
                {
                    Missions[i].Load(data.ToString());
                }
            }
        }
        catch(Exception ex)
        {
            Debug.LogError(ex);
        }        
    }

    /// <summary>
    /// Works like Load but goes through each mission's LoadAdditive and leaves LastMissionKey
    /// unchanged.
    /// </summary>
    public void LoadAdditive(string serializedData)
    {
        MissionsSaveData saveData = JsonConvert.DeserializeObject<MissionsSaveData>(serializedData);
        try
        {
            JObject missions = JObject.Parse(saveData.missionsData);
            JToken data = null;
            for (int i = 0; i < Missions.Count; i++)
            {
                if (missions.TryGetValue(Missions[i].SaveKey, out data))
                {
                    Missions[i].LoadAdditive(data.ToString());
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }
}
