/*
 * Asks for a game rating once. When the map panel is shown after requiredMission is completed, it
 * raises onRateNeeded and records this in PlayerPrefs, so later sessions skip the check.
 */
using System;
using UnityEngine;

public class RateGameAction : MonoBehaviour
{
    [SerializeField]
    private MissionData requiredMission;

    public event Action<RateGameAction> onRateNeeded;

    private const string SAVE_KEY = "IS_RATED";
    private bool isInvoked;

    private void OnEnable()
    {
        Load();
        if (!isInvoked)
            MonoSingletone<UIController>.Instance.mainMenuScreen.mapPanel.onShow += CheckRate;
    }

    private void OnDisable()
    {
        MonoSingletone<UIController>.Instance.mainMenuScreen.mapPanel.onShow -= CheckRate;
    }

    private void CheckRate()
    {
        if (isInvoked || requiredMission == null)
            return;

        if (requiredMission.isCompleted)
        {
            onRateNeeded?.Invoke(this);
 
            isInvoked = true;
            Save();
        }
    }

    private void Save()
    {
        PlayerPrefs.SetString(SAVE_KEY, isInvoked.ToString());
        PlayerPrefs.Save();
    }

    private void Load()
    {
        // Only the presence of the key is checked; the stored text is not read.
        if (PlayerPrefs.HasKey(SAVE_KEY))
        {
            isInvoked = true;
        }
    }

    public void Rate()
    {
        // Opens the store page built from this app's identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
