/*
 * Checks how missions start, end and are scored by running TestHost command scripts from the main
 * menu and reading the screen text and the Game's mission data. It covers opening rules, victory
 * with a kept best score, defeat, loading every mission script, the dialog queue, and pause,
 * speed, restart and exit. START_MISSION_1 is the shared entry script; other test classes reuse it
 * as their starting point.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class MissionTests
    {
        /// <summary>
        /// A newline-separated command script that waits out startup, opens the campaign map,
        /// starts mission 1 and waits for it to load.
        /// </summary>
        public const string START_MISSION_1 = "wait 4\nclick UI/MainMenu/Campaign\nclick UI/MainMenu/Map/Missions/Mission_1\nwait 2";

        [Fact]
        public void OnlyAnOpenedMissionStarts()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                // Mission 2 is not opened yet, so clicking it leaves CurrentMission null.
                host.Run("wait 4", "click UI/MainMenu/Campaign", "click UI/MainMenu/Map/Missions/Mission_2", "wait 2");
                Assert.Null(game.missions.CurrentMission);

                var screen = host.Run("click UI/MainMenu/Map/Missions/Mission_1", "wait 2", "screen");
                Assert.IsType<Mission_1>(game.missions.CurrentMission);
                Assert.Contains("UI/HUD/Minerals: 500", screen);
                // The objective asks for 400 minerals, which
                // CompletingTheMainObjectivesWinsAndKeepsTheScore and ResearchTests.WinMission1
                // add in one step.
                Assert.Contains("UI/HUD/Objectives/Objective(Clone)/Progress: 0/400", screen);
                Assert.Single(game.map.NodeStructures);
                Assert.Equal(3, game.map.Resources.Count);
                // GameTime has started running once the mission has loaded.
                Assert.True(GameTime.Time > 0);
            }
        }

        [Fact]
        public void CompletingTheMainObjectivesWinsAndKeepsTheScore()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run(START_MISSION_1);
                // Adding 400 minerals meets the 0/400 objective, and one second of waiting is
                // enough for the win screen to appear.
                game.resources.Add(ResourceType.MINERAL, 400);
                var screen = host.Run("wait 1", "screen");

                Assert.Contains("UI/HUD/GameOver/Result: Mission complete", screen);
                var data = game.missions.GetDataByKey("Mission_1");
                Assert.True(data.isCompleted);
                Assert.Equal(1, data.receivedReward);
                // The score line is built with MissionStats.FormatScore, so the check follows
                // whatever format that method produces.
                Assert.Contains("UI/HUD/GameOver/Score: " + MissionStats.FormatScore(data.bestScore), screen);
                // Winning also unlocks the laser turret research as part of the reward.
                Assert.True(game.researches.IsUnlocked(ResearchType.LASER_TURRET));

                screen = host.Run("click UI/HUD/GameOver/ToMap", "screen");
                // Carriage returns are stripped and a newline is required, so the Mission 2 label
                // must end right there whatever line endings are used.
                Assert.Contains("UI/MainMenu/Map/Missions/Mission_2/Text: Mission 2\n", screen.Replace("\r", string.Empty));

                // Restart reloads the game, so a matching best score read from the new Game shows
                // that the score was persisted.
                host.Restart();
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                Assert.Equal(data.bestScore, TestHost.Find<Game>().missions.GetDataByKey("Mission_1").bestScore);
            }
        }

        [Fact]
        public void LosingEveryNodeFails()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run(START_MISSION_1);
                // Damage far above any health destroys the only node, which ends the mission as
                // failed.
                game.map.NodeStructures[0].ApplyDamage(10000);

                Assert.Contains("UI/HUD/GameOver/Result: Mission failed", host.Run("wait 0.5", "screen"));
                Assert.False(game.missions.GetDataByKey("Mission_1").isCompleted);

                // Escape on the game-over screen must not open the pause panel.
                host.Run("key Escape");
                Assert.False(host.Host.Find("UI/HUD/PausePanel").activeSelf);
                // Leaving through the pause panel and its confirmation and then starting mission 1
                // again clears the game-over screen; Time above 3 after a 5 second wait shows the
                // clock runs again.
                var screen = host.Run("click UI/HUD/Pause", "click UI/HUD/PausePanel/ExitToMap", "click UI/Confirmation/Confirm",
                    "click UI/MainMenu/Map/Missions/Mission_1", "wait 5", "screen");
                Assert.DoesNotContain("UI/HUD/GameOver", screen);
                Assert.True(GameTime.Time > 3);
            }
        }

        [Fact]
        public void EveryMissionScriptLoadsAndBegins()
        {
            using (var host = new TestHost())
            {
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                var missions = TestHost.Find<Game>().missions;
                // The keys are copied with ToArray before any mission is loaded in the loop.
                foreach (var key in missions.Missions.Select(m => m.nameKey).ToArray())
                {
                    missions.LoadMissionFromScene(key);
                    host.Run("wait 3");
                    // Each mission's script class is named after its key.
                    Assert.Equal(key, missions.CurrentMission.GetType().Name);
                    Assert.True(missions.CurrentMission.isActiveAndEnabled);
                }
                // Any error logged while the missions load fails the test.
                Assert.Empty(host.Errors);
            }
        }

        [Fact]
        public void DialogsShowLineByLineAndQueue()
        {
            using (var host = new TestHost())
            {
                var dialogs = TestHost.Find<Game>().dialogs;
                Assert.Contains("UI/Dialog/Text: Commander, the sector is ours to hold.", host.Run(START_MISSION_1, "screen"));

                // The same dialog data is queued twice while the opening dialog is still on
                // screen.
                var queued = new DialogData(new[] { "D_END_1" });
                dialogs.StartDialog(queued);
                dialogs.StartDialog(queued);
                // A click advances the opening dialog to its second line.
                Assert.Contains("UI/Dialog/Text: Build, mine and defend.", host.Run("click UI/Dialog", "screen"));
                // Space moves on to the queued dialog; its duplicate is not shown, so the next
                // click closes the panel.
                Assert.Contains("UI/Dialog/Text: Well done.", host.Run("key Space", "screen"));
                Assert.DoesNotContain("UI/Dialog/", host.Run("click UI/Dialog", "screen"));

                // Starting the same dialog again after it has been seen shows nothing.
                dialogs.StartDialog(queued);
                Assert.DoesNotContain("UI/Dialog/", host.Run("screen"));
            }
        }

        [Fact]
        public void PauseSpeedRestartAndExitToMap()
        {
            using (var host = new TestHost())
            {
                var missions = TestHost.Find<Game>().missions;
                host.Run(START_MISSION_1);
                host.Run("click UI/HUD/Pause");
                // While the game is paused, two seconds of host time leave GameTime.Time
                // unchanged.
                var paused = GameTime.Time;
                host.Run("wait 2");
                Assert.True(GameTime.IsPaused);
                Assert.Equal(paused, GameTime.Time);

                host.Run("click UI/HUD/PausePanel/Resume", "click UI/HUD/Speed", "wait 1");
                // Speed doubles the scale, so one second of waiting adds about 2 to Time, which
                // clears the 1.5 margin.
                Assert.Equal(2f, GameTime.Scale);
                Assert.True(GameTime.Time > paused + 1.5f);

                var mission = missions.CurrentMission;
                // Restart creates a new mission instance and resets both pause and speed.
                host.Run("click UI/HUD/Pause", "click UI/HUD/PausePanel/Restart", "click UI/Confirmation/Confirm", "wait 2");
                Assert.NotSame(mission, missions.CurrentMission);
                Assert.False(GameTime.IsPaused);
                Assert.Equal(1f, GameTime.Scale);

                var screen = host.Run("click UI/HUD/Pause", "click UI/HUD/PausePanel/ExitToMap", "click UI/Confirmation/Confirm", "screen");
                // Uses == rather than Assert.Null so that Unity's overloaded equality counts a
                // destroyed mission as null.
                Assert.True(missions.CurrentMission == null);
                Assert.Contains("UI/MainMenu/Map/Missions/Mission_1/Text: Mission 1", screen);
                // Back on the map, no HUD or dialog element is left on screen.
                Assert.DoesNotContain("UI/HUD/", screen);
                Assert.DoesNotContain("UI/Dialog/", screen);
            }
        }
    }
}
