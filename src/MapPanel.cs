using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Campaign map: one button a mission, named by its key, showing its name and whether it is locked
/// or its best score. Only an opened mission starts. onShow is raised each time the map shows.
/// </summary>
public class MapPanel : UIPanel
{
    public event Action onShow;

    [SerializeField]
    private Button missionButtonPrefab;
    [SerializeField]
    private Transform missionsRoot;

    private const string LOCKED_KEY = "MAP_LOCKED";

    private readonly List<Button> missionButtons = new List<Button>();

    public override void Show()
    {
        base.Show();
        Redraw();
        onShow?.Invoke();
    }

    /// <summary>
    /// A difficulty picked on the map loads that difficulty's progress, so the buttons are drawn
    /// again.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        Difficulty.onDifficultyChanged += OnDifficultyChanged;
    }

    private void OnDisable()
    {
        Difficulty.onDifficultyChanged -= OnDifficultyChanged;
    }

    private void OnDifficultyChanged(DifficultyValue difficulty)
    {
        Redraw();
    }

    private void Redraw()
    {
        for (int i = 0; i < missionButtons.Count; i++)
            Destroy(missionButtons[i].gameObject);
        missionButtons.Clear();

        var missions = MonoSingletone<Game>.Instance.missions;
        var localization = MonoSingletone<LocalizationManager>.Instance;

        foreach (var mission in missions.Missions)
        {
            string key = mission.nameKey;
            string text = localization.Get(key);

            if (!missions.IsOpened(key))
                text += " (" + localization.Get(LOCKED_KEY) + ")";
            else if (mission.isCompleted)
                text += " " + MissionStats.FormatScore(mission.bestScore);

            var button = Instantiate(missionButtonPrefab);
            button.transform.SetParent(missionsRoot, false);
            button.gameObject.name = key;
            button.GetComponentInChildren<Text>().text = text;
            button.onClick.AddListener(() => SelectMission(key));
            missionButtons.Add(button);
        }
    }

    public void SelectMission(string missionKey)
    {
        var missions = MonoSingletone<Game>.Instance.missions;
        if (!missions.IsOpened(missionKey))
            return;

        Hide();
        missions.LoadMissionFromScene(missionKey);
    }
}
