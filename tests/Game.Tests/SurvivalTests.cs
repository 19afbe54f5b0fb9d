/*
 * Plays the daily survival mission: the map must match the generated data, a restart must bring
 * back the same mission, and a loss must store a score made from the day code and the seconds
 * survived. It also checks the daily bonus added when loading a save from an earlier day.
 */
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SurvivalTests
    {
        [Fact]
        public void TheDailyMissionIsTheSameAllDayAndItsEndKeepsTheBestScore()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run("wait 4", "click UI/MainMenu/Survival", "wait 2");
                var generated = TestHost.Find<MissionGenerator>().MissionData;
                Assert.Equal(generated.startResources, game.resources.Count(ResourceType.MINERAL));
                // The first node structure must stand at the generated start position, to within
                // 0.01 units.
                Assert.True(Vector2.Distance(generated.startPosition, game.map.NodeStructures[0].WorldPosition) < 0.01f);
                Assert.Equal(4, game.map.Resources.Count);

                // Thirty seconds of play are enough for enemies to appear.
                host.Run("wait 30");
                Assert.NotEmpty(game.map.EnemiesObjects);

                // Restart goes through the pause panel and a confirmation before the mission
                // starts again.
                host.Run("click UI/HUD/Pause", "click UI/HUD/PausePanel/Restart", "click UI/Confirmation/Confirm", "wait 2");
                var again = TestHost.Find<MissionGenerator>().MissionData;
                Assert.Equal((generated.startResources, generated.startPosition, generated.backgroundName), (again.startResources, again.startPosition, again.backgroundName));
                // Same object, not just equal values: the day's map data is reused rather than
                // generated again.
                Assert.Same(generated.mapData, again.mapData);

                host.Run("wait 5");
                // Damage this large ends the mission as failed.
                game.map.NodeStructures[0].ApplyDamage(10000);
                Assert.Contains("UI/HUD/GameOver/Result: Mission failed", host.Run("wait 1", "screen"));
                var data = game.missions.GetDataByKey("Survival");
                // The day code fills the high part and the rounded seconds the low part, so 61.6
                // seconds adds 62.
                Assert.Equal(DateTime.DayCode * MissionStats.SCORE_OFFSET_MULT + Mathf.RoundToInt(MissionStats.Instance.Time), data.bestScore);
                // The score is already in Survival.sav when the result shows.
                Assert.Contains(data.bestScore.ToString(), System.IO.File.ReadAllText(System.IO.Path.Combine(host.DataPath, "Survival.sav")));
            }
        }

        [Fact]
        public void TheDailyBonusIsGivenOnceADay()
        {
            using (var host = new TestHost())
            {
                host.Run("wait 4", "click UI/MainMenu/Survival", "wait 2");
                var data = (SurvivalMissionData)TestHost.Find<Game>().missions.GetDataByKey("Survival");
                var yesterday = JsonConvert.SerializeObject(new SurvivalMissionSaveData { receivedReward = 5, lastBonusDay = DateTime.Date - 1 });

                // Loading a save from yesterday adds the daily bonus, turning 5 into 7.
                data.Load(yesterday);
                Assert.Equal(7, data.receivedReward);
                // A save made after the bonus loads back without a second bonus.
                data.Load(data.Save());
                Assert.Equal(7, data.receivedReward);

                data.Load(JsonConvert.SerializeObject(new SurvivalMissionSaveData { receivedReward = 9, lastBonusDay = DateTime.Date - 1 }));
                // From 9 the reward rises only to 10, so the bonus does not always add 2.
                Assert.Equal(10, data.receivedReward);
            }
        }
    }
}
