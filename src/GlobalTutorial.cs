/*
 * Records whether the research tutorial dialog has been shown and saves that flag as JSON. After a
 * load, Init subscribes to the map panel's show event if the tutorial is still pending. When the
 * panel opens while at least one research is available, the dialog starts and the flag is set.
 */
using Newtonsoft.Json;

public class GlobalTutorial : ISavable
{
    /// <summary>
    /// Keeps Init from subscribing more than once when Load and LoadAdditive both run.
    /// </summary>
    bool isInitialized;
    bool isResearchTutorialFinished;

    DialogData researchTutorial = new DialogData(new string[]
    {
        "D_RESTUT_1",
        "D_RESTUT_2"
    });

    public string Save()
    {
        GlobalTutorialSaveData data = new GlobalTutorialSaveData()
        {
            isResearchTutorialFinished = this.isResearchTutorialFinished
        };

        return JsonConvert.SerializeObject(data);
    }

    public void Load(string serializedData)
    {
        GlobalTutorialSaveData loadedData = JsonConvert.DeserializeObject<GlobalTutorialSaveData>(serializedData);

        isResearchTutorialFinished = loadedData.isResearchTutorialFinished;

        Init();
    }

    public void LoadAdditive(string serializedData)
    {
        GlobalTutorialSaveData loadedData = JsonConvert.DeserializeObject<GlobalTutorialSaveData>(serializedData);

        // An additive load can only turn the flag on. A saved false leaves the current value in
        // place.
        isResearchTutorialFinished = loadedData.isResearchTutorialFinished ? loadedData.isResearchTutorialFinished : isResearchTutorialFinished;

        Init();
    }

    public void Init()
    {
        if (isInitialized) return;

        if (!isResearchTutorialFinished)
        {
            MonoSingletone<UIController>.Instance.mainMenuScreen.mapPanel.onShow += CheckResearchTutorial;
        }

        isInitialized = true;
    }

    /// <summary>
    /// isInitialized stays true, so a later Init does not subscribe again.
    /// </summary>
    public void Dispose()
    {
        MonoSingletone<UIController>.Instance.mainMenuScreen.mapPanel.onShow -= CheckResearchTutorial;
    }

    void CheckResearchTutorial()
    {
        // The handler stays subscribed after the dialog starts, but the flag turns every later
        // call into a no-op.
        if (!isResearchTutorialFinished && MonoSingletone<Game>.Instance.researches.AvailableCount > 0)
        {
            MonoSingletone<Game>.Instance.dialogs.StartDialog(researchTutorial);
            isResearchTutorialFinished = true;
        }
    }

}
