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
                PlayerPrefs.SetString("DIFFICULTY", "{\"difficultyValue\":0}");
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                Assert.Equal(GameMode.CAMPAIGN, GameModeInitializer.Mode);
                Assert.Equal(DifficultyValue.EASY, Difficulty.DifficultyValue);

                host.Run("click UI/MainMenu/Map/Back", "click UI/MainMenu/Difficulty", "click UI/MainMenu/Difficulty/Dropdown List/Item 2: HARD");
                Assert.Equal(DifficultyValue.HARD, Difficulty.DifficultyValue);
                Assert.Equal(3, (int)new DifficultyInt(1, 2, 3));
                Assert.Contains("UI/MainMenu/Difficulty/Caption: HARD", host.Run("screen"));
            }
        }

        [Fact]
        public void SurvivalAndTutorialStartTheirMissions()
        {
            using (var host = new TestHost())
            {
                var missions = TestHost.Find<Game>().missions;
                host.Run("wait 4", "click UI/MainMenu/Survival", "wait 2");
                Assert.Equal(GameMode.SURVIVAL, GameModeInitializer.Mode);
                Assert.Equal(DifficultyValue.SURVIVAL, Difficulty.DifficultyValue);
                Assert.IsType<SurvivalMission>(missions.CurrentMission);

                host.Run("click UI/HUD/Pause", "click UI/HUD/PausePanel/ExitToMap", "click UI/Confirmation/Confirm", "click UI/MainMenu/Map/Back",
                    "click UI/MainMenu/Tutorial", "wait 2");
                Assert.Equal(GameMode.TUTORIAL, GameModeInitializer.Mode);
                Assert.IsType<Mission_1>(missions.CurrentMission);
                Assert.Empty(host.Errors);
            }
        }
    }
}
