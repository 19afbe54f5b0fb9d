/*
 * Checks how the game mode and the difficulty profile are chosen and saved. The tests cover the
 * campaign with its dropdown and survival mode. Each test drives the menus through TestHost and
 * reads GameModeInitializer, Difficulty, the screen text, the log and the save files.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ModeTests
    {
        [Fact]
        public void CampaignLoadsTheDifficultyProfileAndTheDropdownChangesIt()
        {
            using (var host = new TestHost())
            {
                // Stores an EASY profile, difficultyValue 0, in PlayerPrefs before the campaign
                // reads it.
                PlayerPrefs.SetString("DIFFICULTY", "{\"difficultyValue\":0}");
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                Assert.Equal(GameMode.CAMPAIGN, GameModeInitializer.Mode);
                Assert.Equal(DifficultyValue.EASY, Difficulty.DifficultyValue);
                Assert.Contains("UI/MainMenu/Map/Difficulty/Caption: EASY", host.Run("screen"));

                host.Run("click UI/MainMenu/Map/Difficulty", "click UI/MainMenu/Map/Difficulty/Dropdown List/Item 2: HARD");
                // With HARD selected, DifficultyInt yields its third argument, 3.
                Assert.Equal(3, (int)new DifficultyInt(1, 2, 3));
                // The Run output carries the log, where saving progress names the active
                // difficulty.
                Assert.Contains("Save game progress HARD", host.Run("click UI/MainMenu/Map/Missions/Mission_1", "wait 2"));
                Assert.Equal(DifficultyValue.HARD, Difficulty.DifficultyValue);
            }
        }

        [Fact]
        public void SurvivalStartsItsMissionAndLeavesTheCampaignAsItWas()
        {
            using (var host = new TestHost())
            {
                var missions = TestHost.Find<Game>().missions;
                host.Run("wait 4", "click UI/MainMenu/Survival", "wait 2");
                Assert.Equal(GameMode.SURVIVAL, GameModeInitializer.Mode);
                Assert.Equal(DifficultyValue.SURVIVAL, Difficulty.DifficultyValue);
                Assert.IsType<SurvivalMission>(missions.CurrentMission);

                host.Run("wait 5", "click UI/HUD/Pause", "click UI/HUD/PausePanel/ExitToMap", "click UI/Confirmation/Confirm", "wait 1");
                var best = missions.GetDataByKey("Survival").bestScore;
                // Exiting survival leaves the SURVIVAL difficulty in place until the campaign is
                // opened again.
                Assert.Equal(DifficultyValue.SURVIVAL, Difficulty.DifficultyValue);
                // The campaign then shows NORMAL and saves under it, and no HARD.sav file is
                // written.
                Assert.Contains("UI/MainMenu/Map/Difficulty/Caption: NORMAL", host.Run("click UI/MainMenu/Campaign", "screen"));
                Assert.Contains("Save game progress NORMAL", host.Run("click UI/MainMenu/Map/Missions/Mission_1", "wait 2"));
                Assert.False(File.Exists(Path.Combine(host.DataPath, "HARD.sav")));

                // After a restart the survival best score is read back unchanged.
                host.Restart();
                host.Run("wait 4", "click UI/MainMenu/Survival", "wait 1");
                Assert.Equal(best, TestHost.Find<Game>().missions.GetDataByKey("Survival").bestScore);
                Assert.Empty(host.Errors);
            }
        }
    }
}
