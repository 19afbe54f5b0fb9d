/*
 * Checks research points, buying, persistence and discarding through the Game's research store,
 * starting from the point earned by winning mission 1. WinMission1 is shared with PersistenceTests
 * and PlatformTests.
 */
using Xunit;

namespace Tests
{
    public class ResearchTests
    {
        /// <summary>Wins mission 1, which gives one research point, and goes back to the map.</summary>
        public static void WinMission1(TestHost host)
        {
            host.Run(MissionTests.START_MISSION_1);
            // 400 minerals meet the mission 1 objective; the wait lets the win screen appear
            // before returning to the map.
            TestHost.Find<Game>().resources.Add(ResourceType.MINERAL, 400);
            host.Run("wait 1", "click UI/HUD/GameOver/ToMap");
        }

        [Fact]
        public void PointsFromRewardsBuyResearchesThatOpenTheirStructures()
        {
            using (var host = new TestHost())
            {
                var researches = TestHost.Find<Game>().researches;
                WinMission1(host);
                Assert.Equal(1, researches.ResearchPoints);
                var store = researches.GetResearch(ResearchType.ENERGY_STORE);
                // With one point, ENERGY_STORE can be bought while FAST_BUILDING and
                // MISSILE_TURRET cannot.
                Assert.True(researches.CanUnlock(store));
                Assert.False(researches.CanUnlock(researches.GetResearch(ResearchType.FAST_BUILDING)));
                Assert.False(researches.CanUnlock(researches.GetResearch(ResearchType.MISSILE_TURRET)));

                researches.Buy(store);
                Assert.Equal(0, researches.ResearchPoints);
                Assert.Contains("Analytics event RESEARCH RESEARCH_NAME=ENERGY_STORE", host.Log);
                var screen = host.Run("click UI/MainMenu/Map/Missions/Mission_2", "wait 2", "screen");
                Assert.Contains("UI/HUD/Build/ENERGY_STORE/Name: Energy store", screen);
                // No ability research is owned yet, so the HUD has no ability button.
                Assert.Null(TestHost.Find<AbilityButton>());

                host.Restart();
                researches = TestHost.Find<Game>().researches;
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                Assert.True(researches.IsUnlocked(ResearchType.ENERGY_STORE));

                // Discard undoes the bought research and refunds its point, but keeps LASER_TURRET
                // from the mission reward.
                researches.Discard();
                Assert.False(researches.IsUnlocked(ResearchType.ENERGY_STORE));
                Assert.True(researches.IsUnlocked(ResearchType.LASER_TURRET));
                Assert.Equal(1, researches.ResearchPoints);

                researches.Buy(researches.GetResearch(ResearchType.REPAIR_AREA_ABILITY));
                host.Run("click UI/MainMenu/Map/Missions/Mission_1", "wait 2");
                // The one bought ability gives exactly one button, named REPAIR.
                Assert.Equal("REPAIR", TestHost.Find<AbilityButton>().gameObject.name);
                Assert.Equal(1, host.Host.Find("UI/HUD/Abilities").transform.childCount);
            }
        }
    }
}
