/*
 * Checks HUD pieces against game state in missions reached through the test host. It covers the
 * level icon and health bar that follow their objects, the minimap's dots and wave signal, the
 * text of counters and timers, and the camera with its hyper jump, menu and survival effects.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HudTests
    {
        [Fact]
        public void BarsAndLevelIconsFollowTheirObjects()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run(MissionTests.START_MISSION_1);
                var station = game.map.NodeStructures[0];
                var icon = TestHost.Find<LevelIcon>();
                Assert.True(Vector2.Distance(icon.transform.position, station.transform.position) < 0.01f);

                station.UpgradeImmediate();
                // After the upgrade, the icon's image shows the sprite at index 1 of its level
                // sprites.
                Assert.Same(icon.levelSprites[1], icon.Get("image").Get("sprite"));

                var ship = ObjectsData.Instance.CreateObjectByType(SpaceObjectType.LASER_SHIP);
                ship.transform.position = new Vector3(8, 8, 0);
                game.map.AddSpaceObject(ship);
                ship.ApplyDamage(10);
                host.Run("wait 1");
                var bar = TestHost.Find<ObjectBar>();
                Assert.True(Vector2.Distance(bar.transform.position, ship.transform.position) < 0.01f);
                // A hit of 10 must leave the bar's fill with an x scale of 2/3, and y and z at 1.
                Assert.Equal(new Vector3(2f / 3, 1, 1), ((SpriteRenderer)bar.Get("fill")).transform.localScale);
            }
        }

        [Fact]
        public void TheMiniMapShowsObjectsAndTheWaveSignalsUntilTheWaveEnds()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                host.Load("Mission_15");
                var miniMap = TestHost.Find<MiniMap>();
                var dots = (System.Collections.IDictionary)miniMap.Get("dots");
                var signal = TestHost.Find<MapSignal>();
                // The minimap keys its dots by object, so Contains checks whether the signal and
                // each ally have a dot.
                Assert.True(dots.Contains(signal));
                Assert.All(game.map.AlliesObjects, a => Assert.True(dots.Contains(a)));

                var shown = new System.Collections.Generic.List<BaseBehaviour>();
                miniMap.onMovingObjectShown += shown.Add;
                host.Run("wait 9");
                // Within 9 seconds, three enemies have been shown on the minimap.
                Assert.Equal(3, shown.Count(s => ((SpaceObjectBehaviour)s).allegiance == Allegiance.ENEMY));

                game.map.EnemiesObjects.ToList().ForEach(e => e.ApplyDamage(1000));
                host.Run("wait 1");
                // Once the wave's ships are dead, the signal's dot is removed within a second.
                Assert.False(dots.Contains(signal));
            }
        }

        [Fact]
        public void CountersAndTimersShowTheirValues()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                // On the main menu the day timer shows two-digit hours, minutes and seconds.
                Assert.Matches(new Regex(@"UI/MainMenu/DayTimer: \d\d:\d\d:\d\d"), host.Run("wait 4", "screen"));
                host.Run("click UI/MainMenu/Campaign", "click UI/MainMenu/Map/Missions/Mission_1", "wait 2");
                var ship = ObjectsData.Instance.CreateObjectByType(SpaceObjectType.LASER_SHIP);
                ship.transform.position = new Vector3(30, 30, 0);
                game.map.AddSpaceObject(ship);

                var screen = host.Run("wait 1", "screen");
                Assert.Contains("UI/HUD/Enemies/Count: 1", screen);
                Assert.Contains("UI/HUD/FPS/Text: 30", screen);
                // The enemy far out at (30, 30) is still counted, and the mission clock reads
                // 00:02 after the waits of 2 and 1 seconds.
                Assert.Contains("UI/HUD/Time/Text: 00:02", screen);
            }
        }

        [Fact]
        public void TheCameraPansAndTheEffectsRun()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run(MissionTests.START_MISSION_1, "key Space", "key Space");
                var camera = game.camControls.mainCamera;
                host.Run("drag 10 10 5 5");
                // Dragging from (10, 10) to (5, 5) leaves the camera at (5, 5).
                Assert.True(Vector2.Distance(camera.transform.position, new Vector2(5, 5)) < 0.01f);

                var jump = TestHost.Find<HyperJumpCameraEffect>();
                jump.StartEffect();
                host.Run("wait 1");
                Assert.False(game.camControls.enabled);
                Assert.Equal(500, camera.orthographicSize);
                // During the jump the camera has size 500, controls are disabled, the zoom is 500
                // / 7 to three decimals, and the displacement camera has the same size.
                Assert.Equal(500 / 7f, game.camControls.Zoom, 3);
                Assert.Equal(500, TestHost.Find<DisplacementCamera>().GetComponent<Camera>().orthographicSize);
                jump.FinishEffect();
                host.Run("wait 2");
                Assert.True(game.camControls.enabled);
                // Two seconds after the finish, the controls are back and the camera size is under
                // 10.
                Assert.True(camera.orthographicSize < 10);

                host.Run("click UI/HUD/Pause", "click UI/HUD/PausePanel/ExitToMap", "click UI/Confirmation/Confirm", "click UI/MainMenu/Map/Back", "wait 1");
                Assert.Contains(TestHost.Find<GlowLinesController>().GetComponentsInChildren<UnityEngine.UI.Image>(), i => i.enabled);
                // Back on the main menu, some glow line image is enabled, and the planet shader's
                // _Phase has moved above 0.
                Assert.True(TestHost.Find<UIPlanetRotator>().GetComponent<UIMeshRenderer>().materialForRendering.GetFloat(Shader.PropertyToID("_Phase")) > 0);

                host.Run("click UI/MainMenu/Survival", "wait 2");
                var background = TestHost.Find<MissionGenerator>().MissionData.backgroundName;
                // Unity names an instantiated copy after its prefab with "(Clone)" appended, so
                // this finds the generated background under the survival mission.
                Assert.NotNull(game.missions.CurrentMission.transform.Find(background + "(Clone)"));
            }
        }
    }
}
