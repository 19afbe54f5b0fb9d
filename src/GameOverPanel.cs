using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End of a mission: the result, the score and the best score, and the way back to the map.
/// </summary>
public class GameOverPanel : UIPanel
{
    [SerializeField]
    private Text resultText;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text bestScoreText;

    private const string SUCCESS_KEY = "MISSION_SUCCESS";
    private const string FAIL_KEY = "MISSION_FAIL";

    public void Show(bool success)
    {
        Show();

        var data = MonoSingletone<Game>.Instance.missions.CurrentMissionData;
        resultText.text = MonoSingletone<LocalizationManager>.Instance.Get(success ? SUCCESS_KEY : FAIL_KEY);
        scoreText.text = MissionStats.FormatScore(MissionStats.Instance.Score);
        bestScoreText.text = data == null ? string.Empty : MissionStats.FormatScore(data.bestScore);
    }

    public void ExitToMap()
    {
        Hide();
        MonoSingletone<Game>.Instance.missions.UnloadCurrentMission();
        MonoSingletone<UIController>.Instance.SwapToMainMenuFromMission();
    }
}
