/// <summary>
/// Exit and restart first ask for confirmation with their own text keys. A confirmed exit aborts,
/// then unloads the mission before switching to the main menu. A confirmed restart hides the game
/// screen and reloads the mission.
/// </summary>
public class PausePanel : UIPanel
{
	private const string EXIT_KEY = "EXIT_MENU_CONF";
	private const string RESTART_KEY = "RESTART_CONF";

	public void ExitToMap()
	{
		MonoSingletone<UIController>.Instance.confirmationPanel.Show(OnExitToMap, null, EXIT_KEY);
	}

	public void Restart()
	{
		MonoSingletone<UIController>.Instance.confirmationPanel.Show(OnRestart, null, RESTART_KEY);
	}

	public void OnRestart()
	{
		Hide();
		MonoSingletone<UIController>.Instance.gameUIScreen.Hide();
		MonoSingletone<Game>.Instance.missions.Reload();
	}

	private void OnExitToMap()
	{
		Hide();
		MonoSingletone<Game>.Instance.missions.AbortCurrentMission();
		MonoSingletone<Game>.Instance.missions.UnloadCurrentMission();
		MonoSingletone<UIController>.Instance.SwapToMainMenuFromMission();
	}
}
