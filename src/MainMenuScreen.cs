/// <summary>
/// Main menu: campaign with its mission map, and the daily survival mission. It also
/// shows the rate request when the rate action asks for it.
/// </summary>
public class MainMenuScreen : UIPanel
{
    public MapPanel mapPanel;

    public RateGameAction rateGameAction;
    public RateUsPanel rateUsPanel;

    private void Awake()
    {
        rateGameAction.onRateNeeded += rateUsPanel.Show;
    }

    private void OnDestroy()
    {
        rateGameAction.onRateNeeded -= rateUsPanel.Show;
    }

    public void OpenCampaign()
    {
        GameModeInitializer.InitGameMode(GameMode.CAMPAIGN);
        mapPanel.Show();
    }

    public void StartSurvival()
    {
        GameModeInitializer.InitGameMode(GameMode.SURVIVAL);
        StartFirstMission();
    }

    private void StartFirstMission()
    {
        var missions = MonoSingletone<Game>.Instance.missions;
        missions.LoadMissionFromScene(missions.Missions[0].nameKey);
    }
}
