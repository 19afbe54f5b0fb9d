using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission HUD: minerals, energy, pause, speed, and the build and ability buttons. It opens the
/// info panel and the object menu on selection, the buy menu when a dragged node is dropped, the
/// drag panel while dragging, the wave timer on the wave countdown and the game-over panel at the
/// mission's end.
/// </summary>
public class GameUIScreen : CanvasUIPanel
{
    public BuyMenu buyMenu;
    public ObjectDragUI objectDragUI;
    public ObjectInfoPanel objectInfoPanel;
    public ObjectMenu objectMenu;
    public PausePanel pausePanel;
    public GameOverPanel gameOverPanel;
    public MiniMap miniMap;
    public WaveTimer waveTimer;

    [SerializeField]
    private CreateSpaceObjectButton buildButtonPrefab;
    [SerializeField]
    private Transform buildButtonsRoot;
    [SerializeField]
    private AbilityButton abilityButtonPrefab;
    [SerializeField]
    private Transform abilityButtonsRoot;
    [SerializeField]
    private Text mineralsText;
    [SerializeField]
    private Text energyText;
    [SerializeField]
    private ButtonToggle speedToggle;

    private const string ENERGY_FORMAT = "{0}/{1}";
    private const float FAST_SPEED = 2.0f;

    private readonly List<CreateSpaceObjectButton> buildButtons = new List<CreateSpaceObjectButton>();
    private readonly List<AbilityButton> abilityButtons = new List<AbilityButton>();

    protected override void OnEnable()
    {
        base.OnEnable();

        var game = MonoSingletone<Game>.Instance;
        game.events.objectSelected.Subscribe(OnObjectSelected);
        game.events.objectDeselected.Subscribe(OnObjectDeselected);
        game.events.dragBegin.Subscribe(OnDragBegin);
        game.events.dragFinish.Subscribe(buyMenu.Show);
        game.events.onWaveTimer.Subscribe(OnWaveTimer);
        game.missions.onCurrentMissionSuccess += OnMissionSuccess;
        game.missions.onCurrentMissionFail += OnMissionFail;
        game.energyCounter.onCounterUpdated += UpdateEnergy;
        game.resources.onChange += UpdateResources;

        var inputs = MonoSingletone<WorldInputsManager>.Instance;
        inputs.onWorldClick += objectMenu.OnWorldClick;
        inputs.onDraggingControlsEnabled += OnDraggingControlsEnabled;

        speedToggle.onValueChanged = OnSpeedChanged;
        GameTime.onScaleChanged += OnScaleChanged;
        UpdateEnergy(game.energyCounter.Capacity, game.energyCounter.Energy);
        UpdateResources(ResourceType.MINERAL, game.resources.Count(ResourceType.MINERAL));
        CreateButtons();
    }

    protected void OnDisable()
    {
        var game = MonoSingletone<Game>.Instance;
        if (game != null)
        {
            game.events.objectSelected.Unsubscribe(OnObjectSelected);
            game.events.objectDeselected.Unsubscribe(OnObjectDeselected);
            game.events.dragBegin.Unsubscribe(OnDragBegin);
            game.events.dragFinish.Unsubscribe(buyMenu.Show);
            game.events.onWaveTimer.Unsubscribe(OnWaveTimer);
            game.missions.onCurrentMissionSuccess -= OnMissionSuccess;
            game.missions.onCurrentMissionFail -= OnMissionFail;
            game.energyCounter.onCounterUpdated -= UpdateEnergy;
            game.resources.onChange -= UpdateResources;
        }

        var inputs = MonoSingletone<WorldInputsManager>.Instance;
        if (inputs != null)
        {
            inputs.onWorldClick -= objectMenu.OnWorldClick;
            inputs.onDraggingControlsEnabled -= OnDraggingControlsEnabled;
        }

        GameTime.onScaleChanged -= OnScaleChanged;
        DisposeButtons();
        gameOverPanel.Hide();
    }

    /// <summary>
    /// One build button for every structure whose research is unlocked, on number keys from 1; one
    /// button for every ability whose research is unlocked.
    /// </summary>
    private void CreateButtons()
    {
        var game = MonoSingletone<Game>.Instance;
        foreach (var data in MonoSingletone<ObjectsData>.Instance.objectsList)
        {
            if (data.category != SpaceObjectCategoty.STRUCTURE_ENERGY && data.category != SpaceObjectCategoty.STRUCTURE_WEAPON)
                continue;
            if (!game.researches.IsUnlocked(data.researchRequired))
                continue;

            var button = PoolManager.GetFromPool(buildButtonPrefab, buildButtonsRoot);
            button.transform.SetSiblingIndex(buildButtons.Count);
            button.gameObject.name = data.objectType.ToString();
            button.Init(data);
            button.onUsedWithHotKey = OnBuildButtonUsed;
            button.hotkey.SetKey(NumericHotKey.NumToCode(buildButtons.Count + 1));
            button.hotkey.onKeyDown.AddListener(button.OnHotKeyUsed);
            buildButtons.Add(button);
        }

        foreach (var ability in game.abilities.abilities)
        {
            if (!game.researches.IsUnlocked(ability.researchRequired))
                continue;

            var button = PoolManager.GetFromPool(abilityButtonPrefab, abilityButtonsRoot);
            button.transform.SetSiblingIndex(abilityButtons.Count);
            button.gameObject.name = ability.type.ToString();
            button.Init(ability);
            // A pooled button keeps the disabled look that Dispose gave it.
            button.SetInteractable(true);
            abilityButtons.Add(button);
        }
    }

    private void DisposeButtons()
    {
        foreach (var button in buildButtons)
        {
            button.Dispose();
            button.hotkey.onKeyDown.RemoveAllListeners();
            PoolManager.PushToPool(button);
        }
        buildButtons.Clear();

        foreach (var button in abilityButtons)
        {
            button.Dispose();
            PoolManager.PushToPool(button);
        }
        abilityButtons.Clear();
    }

    /// <summary>
    /// A new structure to place closes the info panel of the selected one.
    /// </summary>
    private void OnBuildButtonUsed(bool withHotKey)
    {
        if (objectInfoPanel.gameObject.activeSelf)
            objectInfoPanel.Hide();
    }

    private void OnObjectSelected(SpaceObjectBehaviour spaceObject)
    {
        objectInfoPanel.Show(spaceObject);
        objectMenu.Show(spaceObject);
    }

    private void OnObjectDeselected(SpaceObjectBehaviour spaceObject)
    {
        if (objectInfoPanel.gameObject.activeSelf)
            objectInfoPanel.Hide();
    }

    private void OnDragBegin(NodeBehaviour node)
    {
        if (buyMenu.gameObject.activeSelf)
            buyMenu.Hide();
    }

    private void OnDraggingControlsEnabled(bool enabled)
    {
        if (enabled)
            objectDragUI.Show();
        else
        {
            // The buy menu belongs to the dragged node, which is built or dropped by now.
            objectDragUI.Hide();
            buyMenu.Hide();
        }
    }

    private void OnWaveTimer(float time)
    {
        if (time >= 0)
            waveTimer.Show();
        waveTimer.UpdateTimer(time);
    }

    private void OnMissionSuccess(MissionBase mission)
    {
        gameOverPanel.Show(true);
    }

    private void OnMissionFail(MissionBase mission)
    {
        gameOverPanel.Show(false);
    }

    private void UpdateEnergy(float capacity, float energy)
    {
        energyText.text = string.Format(ENERGY_FORMAT, Mathf.FloorToInt(energy), Mathf.FloorToInt(capacity));
    }

    private void UpdateResources(ResourceType type, int count)
    {
        if (type == ResourceType.MINERAL)
            mineralsText.text = count.ToString();
    }

    public void Pause()
    {
        pausePanel.Show();
        GameTime.Pause(pausePanel);
    }

    public void Resume()
    {
        pausePanel.Hide();
        GameTime.UnPause(pausePanel);
    }

    /// <summary>
    /// The speed toggle is on at normal speed and off at double speed.
    /// </summary>
    private void OnSpeedChanged(bool normalSpeed)
    {
        GameTime.Scale = normalSpeed ? 1.0f : FAST_SPEED;
    }

    /// <summary>
    /// Keeps the toggle on the speed that a restart or another caller set; a pause leaves it.
    /// </summary>
    private void OnScaleChanged(float scale)
    {
        if (scale > 0)
            speedToggle.Value = scale < FAST_SPEED;
    }
}
