/*
 * Game is the singleton that holds references to the map, the managers and shared services. It
 * also builds one save string from the mission, research and tutorial states. Save writes each
 * manager's output under a fixed key in one JSON object. Load and LoadAdditive parse that object
 * and hand each entry back to its manager. The missions and researches keys are required, while
 * the tutorial key is optional, so data without it still loads.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

[System.Serializable]
public class SpaceObjectBehaviourEvent : UnityEngine.Events.UnityEvent<SpaceObjectBehaviour> { }

public class Game : MonoSingletone<Game>
{
    public GameMap map;

    public PlayerResources resources = new PlayerResources();

    public GameTime time;

    public EventsAgregator events = new EventsAgregator();

    public GlobalTutorial tutorial = new GlobalTutorial();

    public MissionsManager missions;

    public ResearchesManager researches;

    public AbilitiesManager abilities;

    public DialogManager dialogs;

    public CameraControls camControls;

    public EnergyCounter energyCounter;

    public TipsManager tips;

    public const int BUILDED_LAYER = 8;
    public const int NOT_BUILDED_LAYER = 9;
    public const int OBSTACLES_LAYER = 10;
    public const int ABILITIES_LAYER = 13;

    const string MISSIONS_SAVE_KEY = "MISSIONS";
    const string RESEARCHES_SAVE_KEY = "RESEARCHES";
    const string TUTORIAL_SAVE_KEY = "TUTORIAL";

    public void Reset()
    {
        dialogs.Reset();
        map.Clear();
    }

    public string Save()
    {
        var mainObject = new JObject();
        mainObject.Add(MISSIONS_SAVE_KEY, missions.Save());
        mainObject.Add(RESEARCHES_SAVE_KEY, researches.Save());
        mainObject.Add(TUTORIAL_SAVE_KEY, tutorial.Save());
        return mainObject.ToString();
    }

    public void Load(string serializedData)
    {
        var jsonData = JObject.Parse(serializedData);

        // A missing missions or researches key yields a null token, and calling ToString on it
        // throws, so both keys must be present.
        missions.Load(jsonData[MISSIONS_SAVE_KEY].ToString());
        researches.Load(jsonData[RESEARCHES_SAVE_KEY].ToString());

        JToken token = null;
        // TryGetValue lets data without tutorial state load and leaves the tutorial untouched.
        if (jsonData.TryGetValue(TUTORIAL_SAVE_KEY, out token))
        {
            tutorial.Load(token.ToString());
        }
    }

    /// <summary>
    /// Reads the same keys as Load but forwards each entry to the manager's LoadAdditive. Here the
    /// missions key is required, the tutorial key is optional, and the researches key is required.
    /// </summary>
    public void LoadAdditive(string serializedData)
    {
        var jsonData = JObject.Parse(serializedData);

        JToken token = null;
        missions.LoadAdditive(jsonData[MISSIONS_SAVE_KEY].ToString());
        
        if(jsonData.TryGetValue(TUTORIAL_SAVE_KEY, out token))
        {
            tutorial.LoadAdditive(token.ToString());
        }

        researches.LoadAdditive(jsonData[RESEARCHES_SAVE_KEY].ToString());
    }
}
