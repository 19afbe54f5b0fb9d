using UnityEngine.EventSystems;

/// <summary>
/// Root of the UI: the main menu, the mission HUD, the dialog screen and the confirmation panel.
/// A loaded mission swaps the menu for the HUD and begins.
/// </summary>
public class UIController : MonoSingletone<UIController>
{
    public MainMenuScreen mainMenuScreen;
    public GameUIScreen gameUIScreen;
    public DialogScreen dialogScreen;
    public ConfirmationPanel confirmationPanel;

    public bool IsPointerOverUI
    {
        get { return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(); }
    }

    private void OnEnable()
    {
        MonoSingletone<Game>.Instance.missions.onLoadingFinish += OnMissionLoaded;
    }

    private void OnDisable()
    {
        if (MonoSingletone<Game>.Instance != null)
            MonoSingletone<Game>.Instance.missions.onLoadingFinish -= OnMissionLoaded;
    }

    private void OnMissionLoaded()
    {
        var missions = MonoSingletone<Game>.Instance.missions;
        if (missions.CurrentMission == null)
            return;

        mainMenuScreen.Hide();
        gameUIScreen.Show();
        missions.BeginLoadedMission();
    }

    public void SwapToMainMenuFromMission()
    {
        gameUIScreen.Hide();
        mainMenuScreen.Show();
        // Only the campaign has a map; its difficulty dropdown would take a survival run's
        // difficulty as the campaign's.
        if (GameModeInitializer.Mode == GameMode.CAMPAIGN)
            mainMenuScreen.mapPanel.Show();
    }
}
