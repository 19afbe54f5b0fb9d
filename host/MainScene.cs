using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host.Builder;

namespace Host
{
    /// <summary>
    /// The main scene: the camera, the game's managers and the whole UI, with the inspector's
    /// references and listeners set in code.
    /// </summary>
    public class MainScene
    {
        private readonly Prefabs prefabs;
        private readonly Missions missions;
        private readonly AchievementBase[] achievements;

        public MainScene(Prefabs prefabs, Missions missions)
        {
            this.prefabs = prefabs;
            this.missions = missions;
            achievements = Achievements();
        }

        public void Build()
        {
            var cameraObject = Obj("Main Camera");
            cameraObject.transform.position = new Vector3(0, 0, -10);
            var camera = cameraObject.Add<Camera>();
            camera.orthographicSize = 7;
            var displacement = Obj("Displacement Camera", cameraObject.transform);
            displacement.Add<DisplacementCamera>().Set("camera", displacement.Add<Camera>()).Set("parentCamera", camera);

            var map = Obj("Map").Add<GameMap>();

            var gameObject = Obj("Game");
            var game = gameObject.Add<Game>();
            game.map = map;
            game.time = gameObject.Add<GameTime>();
            game.missions = gameObject.Add<MissionsManager>().Set("missions", missions.campaign).Set("survivalMissions", missions.survival);
            game.researches = gameObject.Add<ResearchesManager>();
            game.researches.researches = Researches();
            game.abilities = gameObject.Add<AbilitiesManager>();
            game.abilities.abilities = prefabs.abilities;
            game.dialogs = gameObject.Add<DialogManager>();
            game.energyCounter = gameObject.Add<EnergyCounter>();
            game.tips = gameObject.Add<TipsManager>().Set("randomTips", new List<TipData>
            {
                new TipData("TIP_BUILD"), new TipData("TIP_ENERGY"), new TipData("TIP_RESEARCH").Set("reqMission", missions.campaign[1])
            });
            game.camControls = gameObject.Add<CameraControls>();
            game.camControls.mainCamera = camera;

            var hyperJump = Obj("Hyper Jump", cameraObject.transform);
            hyperJump.Add<HyperJumpCameraEffect>().Set("ps", Obj("Stars", hyperJump.transform).Add<ParticleSystem>()).Set("cam", game.camControls);

            var managers = Obj("Managers");
            managers.Add<ObjectsData>().objectsList = prefabs.objects;
            managers.Add<PrefabsFactory>().Set("prefabs", prefabs.factory);
            managers.Add<MissionStats>();
            managers.Add<Leaderboards>();
            var inputs = managers.Add<WorldInputsManager>();
            inputs.clickableObjects = (1 << Game.BUILDED_LAYER) | (1 << Prefabs.SHIPS_LAYER);
            inputs.draggableObjects = (1 << Game.NOT_BUILDED_LAYER) | (1 << Game.ABILITIES_LAYER);
            inputs.Set("cameraControls", game.camControls);
            managers.Add<GraphicsManager>().mainCamera = camera;
            managers.Add<AudioManager>()
                .Set("musicSource", Obj("Music", managers.transform).Add<AudioSource>())
                .Set("soundSource", Obj("Sound", managers.transform).Add<AudioSource>())
                .Set("musicTracks", new List<AudioClip> { new AudioClip { name = "calm" }, new AudioClip { name = "battle" } });
            managers.Add<LocalizationManager>().languages = Languages.Files();
            var persistance = managers.Add<PersistanceManager>();
            var savables = new List<SavableScriptableObject>(missions.campaign);
            savables.AddRange(missions.survival);
            savables.AddRange(achievements);
            persistance.Set("savableObjects", savables.ToArray());
            var rate = managers.Add<RateGameAction>().Set("requiredMission", missions.campaign[2]);
            var app = managers.Add<AppController>();
            app.testVideoUrl = "intro.mp4";

            var worldUI = Obj("World UI");
            worldUI.Add<AllyHealthBarsManger>().Set("healthBar", prefabs.healthBar);
            worldUI.Add<EnemyHealthBarsManger>().Set("healthBar", prefabs.healthBar);
            var levels = worldUI.Add<LevelsUIManger>().Set("levelIcons", new[] { new LevelIconData { iconPrefab = prefabs.levelIcon, maxLevel = 3 } });
            var processBars = worldUI.Add<ProcessBarsManger>().Set("processBar", prefabs.processBar)
                .Set("processTypes", new[] { ProcessType.BUILDING, ProcessType.UPGRADING, ProcessType.REPAIR_DRONE_BUILDING, ProcessType.MISSILE_SWAPPING });
            processBars.levelsUIManager = levels;

            var ui = Obj("UI");
            ui.Add<EventSystem>();
            var controller = ui.Add<UIController>();
            controller.mainMenuScreen = MainMenu(ui.transform, rate, app);
            controller.gameUIScreen = Hud(ui.transform);
            controller.dialogScreen = Dialog(ui.transform);
            controller.confirmationPanel = Confirmation(ui.transform);
            Caution(ui.transform);

            var video = Obj("Video", ui.transform, false).Add<UIVideo>().Set("rt", new RenderTexture());
            managers.Add<VideoPlayer>().Set("videoPanel", video).Set("videoLength", 3f);

            foreach (var root in new[] { cameraObject, map.gameObject, gameObject, managers, worldUI, ui }) root.Serialized();
        }

        private AchievementBase[] Achievements()
        {
            T Achievement<T>(string id) where T : AchievementBase
            {
                var a = ScriptableObject.CreateInstance<T>();
                a.name = typeof(T).Name;
                return a.Set("id", id);
            }

            return new AchievementBase[]
            {
                Achievement<GraphSizeAchievement>(GPGSIds.achievement_galaxy_web).Set("size", 3),
                Achievement<MissionRestartCountAchievement>(GPGSIds.achievement_groundhog_day).Set("requiredCount", 3),
                Achievement<NodeBuildedAchievement>(GPGSIds.achievement_adherent_of_lasers).Set("objectType", SpaceObjectType.LASER),
                Achievement<NodeRecycledAchievement>(GPGSIds.achievement_trader),
                Achievement<ResourceFromRecycleAchievement>(GPGSIds.achievement_corruptor).Set("requiredCount", 60),
                Achievement<ResearchesCountAchievement>(GPGSIds.achievement_scientist).Set("count", 5),
                Achievement<ResourceCountAchievement>(GPGSIds.achievement_king_of_minerals).Set("resource", ResourceType.MINERAL).Set("count", 2000),
                Achievement<ResourceGatheredFromLevelStartAchievement>(GPGSIds.achievement_gold_fever)
                    .Set("resource", ResourceType.MINERAL).Set("requiredCount", 300).Set("time", 120f),
                Achievement<ResourceGatheringSpeedAchievement>(GPGSIds.achievement_minerals_tango)
                    .Set("resource", ResourceType.MINERAL).Set("requiredCountPerSecond", 20),
                Achievement<SessionLengthAchievement>(GPGSIds.achievement_observer).Set("requiredSeconds", 120),
                Achievement<TotaGatheredResourceCountAchievement>(GPGSIds.achievement_we_need_more_minerals)
                    .Set("resource", ResourceType.MINERAL).Set("requiredCount", 10000),
                Achievement<TotalPlayTimeAchievement>(GPGSIds.achievement_overseer).Set("requiredSeconds", 36000),
                Achievement<WinsInARowAchievement>(GPGSIds.achievement_chicken_dinner).Set("requiredCount", 3),
            };
        }

        private static ResearchData[] Researches()
        {
            ResearchData Research(ResearchType type, int cost, params ResearchType[] dependencies) => new ResearchData
            {
                type = type,
                researchPointsCost = cost,
                dependencies = dependencies,
                descriptionKey = type + "_DESC",
                icon = new Sprite()
            };

            var laser = Research(ResearchType.LASER_TURRET, 0);
            laser.isHidden = true;
            return new[]
            {
                laser,
                Research(ResearchType.UPGRADE, 1),
                Research(ResearchType.FAST_UPGRADE, 2, ResearchType.UPGRADE),
                Research(ResearchType.REPAIR_DRONE, 1, ResearchType.UPGRADE),
                Research(ResearchType.RECYCLE_75, 1),
                Research(ResearchType.RECYCLE_FULL, 2, ResearchType.RECYCLE_75),
                Research(ResearchType.ENERGY_STORE, 1),
                Research(ResearchType.FAST_BUILDING, 1, ResearchType.ENERGY_STORE),
                Research(ResearchType.MISSILE_TURRET, 2),
                Research(ResearchType.EMP_MISSILE, 2, ResearchType.MISSILE_TURRET),
                Research(ResearchType.RAILGUN_TURRET, 2),
                Research(ResearchType.TIME_BOOST_ABILITY, 1),
                Research(ResearchType.TIME_SLOW_ABILITY, 1),
                Research(ResearchType.ENERGY_AREA_ABILITY, 1),
                Research(ResearchType.REPAIR_AREA_ABILITY, 1),
                Research(ResearchType.DAMAGE_AREA_ABILITY, 2, ResearchType.ENERGY_AREA_ABILITY),
            };
        }

        private MainMenuScreen MainMenu(Transform ui, RateGameAction rate, AppController app)
        {
            var menu = Obj("MainMenu", ui, false).Add<MainMenuScreen>();
            var t = menu.transform;
            Localized(t, "Title", "GAME_TITLE");
            Button(t, "Campaign", "CAMPAIGN", menu.OpenCampaign);
            Button(t, "Survival", "SURVIVAL", menu.StartSurvival);
            var dayTimer = Obj("DayTimer", t);
            dayTimer.Add<DayTimer>().Set("label", dayTimer.Add<Text>());
            Button(t, "Exit", "EXIT", app.Exit);

            var planet = Obj("Planet", t);
            planet.Add<UIMeshRenderer>();
            planet.Add<UIPlanetRotator>().speed = 0.1f;

            var glow = Obj("Glow", t);
            for (int i = 0; i < 3; i++)
            {
                var line = Obj("Line" + i, glow.transform);
                line.Add<Image>();
                line.Add<GlowLine>();
            }
            glow.Add<GlowLinesController>();

            var map = Obj("Map", t, false).Add<MapPanel>();
            var missionButton = Engine.Prefab("MissionButton").Add<Button>();
            Label(missionButton.transform, "Text", string.Empty);
            map.Set("missionButtonPrefab", missionButton).Set("missionsRoot", Obj("Missions", map.transform).transform);
            Button(map.transform, "Back", "BACK", map.Hide);

            // The campaign's difficulty: the map shows only once the campaign's profile is loaded.
            var difficulty = Obj("Difficulty", map.transform).Add<DifficultyDropdown>();
            difficulty.options = new List<Dropdown.OptionData>
            {
                new Dropdown.OptionData("EASY"), new Dropdown.OptionData("NORMAL"), new Dropdown.OptionData("HARD")
            };
            Localized(difficulty.transform, "Label", "DIFFICULTY");
            difficulty.captionText = Label(difficulty.transform, "Caption", string.Empty);
            menu.mapPanel = map;

            var rateUs = Obj("RateUs", t, false).Add<RateUsPanel>();
            Localized(rateUs.transform, "Text", "RATE_US_TEXT");
            Button(rateUs.transform, "Rate", "RATE", rateUs.RateButtonClick);
            Button(rateUs.transform, "Later", "LATER", rateUs.Hide);
            menu.rateGameAction = rate;
            menu.rateUsPanel = rateUs;
            return menu;
        }

        private GameUIScreen Hud(Transform ui)
        {
            var hudObject = Obj("HUD", ui, false);
            var hud = hudObject.Add<GameUIScreen>().Set("canvas", hudObject.Add<CanvasGroup>());
            var t = hud.transform;

            hud.Set("mineralsText", Label(t, "Minerals", "0")).Set("energyText", Label(t, "Energy", "0/0"));
            var enemies = Obj("Enemies", t);
            enemies.Add<EnemiesCounter>().Set("textRoot", Label(enemies.transform, "Count", "0"));
            var fps = Obj("FPS", t).Add<FPSCounter>();
            fps.text = Label(fps.transform, "Text", string.Empty);
            var time = Obj("Time", t).Add<UITime>();
            time.text = Label(time.transform, "Text", string.Empty);
            hud.Set("buildButtonPrefab", BuildButton()).Set("buildButtonsRoot", Obj("Build", t).transform);
            hud.Set("abilityButtonPrefab", AbilityButton()).Set("abilityButtonsRoot", Obj("Abilities", t).transform);

            var objectives = Obj("Objectives", t).Add<ObjectivesPanel>();
            objectives.Set("mainObjectivesSeparator", Obj("Main", objectives.transform).transform)
                .Set("bonusObjectivesSeparator", Obj("Bonus", objectives.transform).transform).Set("objectivePrefab", ObjectivePrefab());

            hud.waveTimer = Obj("WaveTimer", t, false).Add<WaveTimer>();
            hud.waveTimer.Set("timer", Label(hud.waveTimer.transform, "Text", string.Empty));

            var dot = Engine.Prefab("MiniMapDot");
            var dotGraphics = dot.Add<UIMultiGraphics>().Set("graphics", new Graphic[] { dot.Add<Image>() });
            dot.Add<MiniMapDot>().Set("icon", dotGraphics).Set("m_rectTransform", dot.transform);
            hud.miniMap = Obj("MiniMap", t).Add<MiniMap>().Set("dotPrefab", dot.GetComponent<MiniMapDot>()).Set("size", new Vector2(200, 200))
                .Set("allyColor", Color.white).Set("enemyColor", Color.red).Set("signalColor", new Color(1, 0.5f, 0));

            var pause = Button(t, "Pause", "PAUSE", hud.Pause);
            var pauseKey = pause.gameObject.Add<ButtonInvokeKey>().Set("button", pause).Set("key", KeyCode.Escape);
            var speed = Button(t, "Speed", "SPEED");
            var toggle = speed.gameObject.Add<ButtonToggle>().Set("targetImage", speed.gameObject.Add<Image>())
                .Set("spriteOn", new Sprite()).Set("spriteOff", new Sprite());
            speed.onClick.AddListener(toggle.Switch);
            var speedKey = speed.gameObject.Add<UnityEventKey>().Set("key", KeyCode.F);
            speed.gameObject.Serialized();
            speedKey.onKeyDown.AddListener(toggle.Switch);
            hud.Set("speedToggle", toggle);

            hud.pausePanel = Obj("PausePanel", t, false).Add<PausePanel>();
            Button(hud.pausePanel.transform, "Resume", "RESUME", hud.Resume);
            Button(hud.pausePanel.transform, "Restart", "RESTART", hud.pausePanel.Restart);
            Button(hud.pausePanel.transform, "ExitToMap", "EXIT_TO_MAP", hud.pausePanel.ExitToMap);

            hud.buyMenu = Obj("BuyMenu", t, false).Add<BuyMenu>();
            Button(hud.buyMenu.transform, "Apply", "APPLY", hud.buyMenu.Apply);
            Button(hud.buyMenu.transform, "Cancel", "CANCEL", hud.buyMenu.Cancel);

            hud.objectDragUI = Obj("DragUI", t, false).Add<ObjectDragUI>();
            Button(hud.objectDragUI.transform, "Cancel", "CANCEL", hud.objectDragUI.Cancel);

            hud.objectInfoPanel = InfoPanel(t);
            hud.objectMenu = Obj("ObjectMenu", t, false).Add<ObjectMenu>();

            hud.gameOverPanel = Obj("GameOver", t, false).Add<GameOverPanel>();
            var over = hud.gameOverPanel.transform;
            hud.gameOverPanel.Set("resultText", Label(over, "Result", string.Empty)).Set("scoreText", Label(over, "Score", string.Empty))
                .Set("bestScoreText", Label(over, "Best", string.Empty));
            Button(over, "ToMap", "TO_MAP", hud.gameOverPanel.ExitToMap);
            pauseKey.Set("blockers", new List<GameObject> { hud.pausePanel.gameObject, hud.gameOverPanel.gameObject });
            return hud;
        }

        private ObjectInfoPanel InfoPanel(Transform hud)
        {
            var panel = Obj("InfoPanel", hud, false).Add<ObjectInfoPanel>();
            var t = panel.transform;
            panel.Set("panelTransform", (RectTransform)t).Set("header", LocalizedFormat(t, "Header")).Set("infoText", LocalizedFormat(t, "Info"))
                .Set("objectIcon", Image(t, "Icon"));

            var level = Obj("Level", t).Add<LevelProgressBar>();
            level.Set("fill", Image(level.transform, "Fill")).Set("levelText", Label(level.transform, "Text", string.Empty));
            var circle = Obj("Circle", t).Add<ObjectInfoCircleProgress>();
            circle.Set("icon", Image(circle.transform, "Icon")).Set("fill", Image(circle.transform, "Fill"))
                .Set("valueText", Label(circle.transform, "Value", string.Empty));
            panel.Set("levelsBar", level).Set("circle", circle).Set("buttonsGrid", Obj("Buttons", t).Add<GridLayoutGroup>());

            var feature = Engine.Prefab("FeatureButton");
            var progress = Obj("Progress", feature.transform, false).Add<PercentProgressBar>();
            progress.Set("barImage", Image(progress.transform, "Bar")).Set("maxLength", 100f).Set("percentText", Label(progress.transform, "Percent", string.Empty));
            panel.Set("featureButtonPrefab", feature.Add<NodeFeatureButton>().Set("button", feature.Add<Button>())
                .Set("nameLabel", Label(feature.transform, "Name", string.Empty)).Set("priceLabel", Label(feature.transform, "Price", string.Empty))
                .Set("progressBar", progress));
            feature.Serialized();

            var recycle = Obj("Recycle", t).Add<PriceButton>();
            recycle.label = Localized(recycle.transform, "Label", "RECYCLE");
            recycle.price = Label(recycle.transform, "Price", string.Empty);
            panel.recycleButton = recycle;
            return panel;
        }

        private CreateSpaceObjectButton BuildButton()
        {
            var go = Engine.Prefab("BuildButton");
            var button = go.Add<CreateSpaceObjectButton>();
            var hotkey = go.Add<BuildHotKey>();
            button.hotkey = hotkey;
            var icon = Image(go.transform, "Icon");
            var name = LocalizedFormat(go.transform, "Name");
            button.Set("rootGraphics", go.Add<UIMultiGraphics>().Set("graphics", new Graphic[] { icon }))
                .Set("normalColor", Color.white).Set("hoverColor", Color.grey).Set("nameLabel", name)
                .Set("price", Label(go.transform, "Price", string.Empty)).Set("smallIcon", icon);
            go.Serialized();
            return button;
        }

        private AbilityButton AbilityButton()
        {
            var go = Engine.Prefab("AbilityButton");
            var button = go.Add<AbilityButton>();
            var counter = Label(go.transform, "Counter", string.Empty);
            counter.gameObject.SetActive(false);
            button.Set("counter", counter).Set("icon", Image(go.transform, "Icon"))
                .Set("progressImage", Image(go.transform, "Progress")).Set("normalColor", Color.white).Set("disabledColor", Color.grey);
            go.Serialized();
            return button;
        }

        private ObjectiveUI ObjectivePrefab()
        {
            var go = Engine.Prefab("Objective");
            var objective = go.Add<ObjectiveUI>();
            objective.Set("description", Label(go.transform, "Description", string.Empty)).Set("progress", Label(go.transform, "Progress", string.Empty))
                .Set("statusImage", Image(go.transform, "Status")).Set("successIco", new Sprite()).Set("failIco", new Sprite())
                .Set("normalColor", Color.white).Set("disableColor", Color.grey);
            go.Serialized();
            return objective;
        }

        private DialogScreen Dialog(Transform ui)
        {
            var dialog = Obj("Dialog", ui, false).Add<DialogScreen>();
            dialog.text = Label(dialog.transform, "Text", string.Empty);
            dialog.gameObject.Add<PointerClickKey>().Set("key", KeyCode.Space);
            return dialog;
        }

        /// <summary>A confirmation with its own button labels; nothing in the game opens it yet.</summary>
        private static void Caution(Transform ui)
        {
            var panel = Obj("Caution", ui, false).Add<CautionPanel>();
            panel.Set("text", LocalizedFormat(panel.transform, "Text"));
            var ok = Button(panel.transform, "Ok", "CONFIRM", panel.Confirm);
            var cancel = Button(panel.transform, "Cancel", "CANCEL", panel.Cancel);
            panel.Set("okButtonText", ok.transform.Find("Text").GetComponent<LocalizedText>()).Set("cancelButtonText", cancel.transform.Find("Text").GetComponent<LocalizedText>());
        }

        private ConfirmationPanel Confirmation(Transform ui)
        {
            var panel = Obj("Confirmation", ui, false).Add<ConfirmationPanel>();
            panel.Set("text", LocalizedFormat(panel.transform, "Text"));
            Button(panel.transform, "Confirm", "CONFIRM", panel.Confirm);
            Button(panel.transform, "Cancel", "CANCEL", panel.Cancel);
            panel.gameObject.Add<StaticKeyBlocker>();
            return panel;
        }
    }
}
