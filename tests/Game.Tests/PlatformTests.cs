/*
 * Checks the platform services the game reports to: leaderboards, achievements, tips, the rate
 * request, the intro video and analytics. Most tests play through TestHost and then read the
 * Social scores and achievement progress, leaderboard callbacks, opened URLs and logged analytics
 * events. One test calls the Steam and editor leaderboards directly without a host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlatformTests
    {
        [Fact]
        public void ScoresAreReportedAfterAMissionAndEntriesLoad()
        {
            using (var host = new TestHost())
            {
                ResearchTests.WinMission1(host);
                var best = TestHost.Find<Game>().missions.GetDataByKey("Mission_1").bestScore;
                // The total score leaderboard holds exactly one score, equal to the mission's best
                // score.
                Assert.Equal(best, Social.Scores("TOTAL_SCORE_LEADERBOARD_ID").Single().value);

                host.Run("click UI/MainMenu/Map/Back", "click UI/MainMenu/Survival", "wait 5");
                // Destroying the first node ends the survival run so that its score is recorded.
                TestHost.Find<Game>().map.NodeStructures[0].ApplyDamage(10000);
                host.Run("wait 1");
                var survival = TestHost.Find<Game>().missions.GetDataByKey("Survival").bestScore;

                LeaderboardEntryData[] top = null;
                var player = LeaderboardEntryData.NONE;
                var leaderboards = TestHost.Find<Leaderboards>();
                // Both loaders take callbacks, and top and player are read right after the calls,
                // so here the callbacks run before the calls return.
                leaderboards.LoadTopEntries(entries => top = entries);
                leaderboards.LoadPlayerEntry(entry => player = entry);
                Assert.Equal(survival, top.Single().score);
                // The player's own entry is rank 1, carries the survival score and is named
                // Player.
                Assert.Equal((1, survival, true, "Player"), (player.rank, player.score, player.isPlayer, player.name));
            }
        }

        [Fact]
        public void SteamAndEditorLeaderboardsAnswerThroughTheirCalls()
        {
            var steam = new SteamLeaderboard();
            // A lower second report of 80 does not replace 120, and only one entry remains.
            steam.ReportSurvivalScore(120);
            steam.ReportSurvivalScore(80);
            LeaderboardEntryData[] top = null;
            var player = LeaderboardEntryData.NONE;
            steam.LoadTopSurvivalEntries(10, entries => top = entries);
            steam.LoadPlayerSurvivalEntry(entry => player = entry);
            Assert.Equal(120, top.Single().score);
            Assert.Equal((1, 120, true), (player.rank, player.score, player.isPlayer));

            var editor = new EditorLeaderboard();
            editor.LoadTopSurvivalEntries(10, entries => top = entries);
            editor.LoadPlayerSurvivalEntry(entry => player = entry);
            // The editor leaderboard answers with 11 entries and a player score built from
            // DateTime.DayCode.
            Assert.Equal(11, top.Length);
            Assert.Equal(DateTime.DayCode * 100000 + 1, player.score);
        }

        [Fact]
        public void AchievementsFollowTheGameAndKeepTheirProgress()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                ResearchTests.WinMission1(host);
                // After one mission win the chicken dinner achievement stands at a third.
                Assert.Equal(100.0 / 3, Social.achievements[GPGSIds.achievement_chicken_dinner], 3);

                host.Load("Mission_3");
                game.resources.Add(ResourceType.MINERAL, 2000);
                Assert.Equal(100, Social.achievements[GPGSIds.achievement_king_of_minerals]);
                // The resource achievement counts minerals only: adding NONE leaves it at 24.
                Assert.Equal(24, Social.achievements[GPGSIds.achievement_we_need_more_minerals], 3);
                game.resources.Add(ResourceType.NONE, 500);
                Assert.Equal(24, Social.achievements[GPGSIds.achievement_we_need_more_minerals], 3);

                host.Run(BuildTests.Build("LASER", 1.5f, 1.5f), "wait 10");
                Assert.Equal(100, Social.achievements[GPGSIds.achievement_adherent_of_lasers]);

                // Progress is kept across a restart, so 100 more minerals move it from 24 to 25.
                host.Restart();
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                host.Load("Mission_3");
                TestHost.Find<Game>().resources.Add(ResourceType.MINERAL, 100);
                Assert.Equal(25, Social.achievements[GPGSIds.achievement_we_need_more_minerals], 3);
            }
        }

        [Fact]
        public void EveryAchievementKindReportsWhenItsGoalIsReached()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                // After 121 seconds observer is complete and overseer stands at 120 of 36000,
                // about 0.333 percent.
                host.Run("wait 121");
                Assert.Equal(100, Social.achievements[GPGSIds.achievement_observer]);
                Assert.Equal(100.0 * 120 / 36000, Social.achievements[GPGSIds.achievement_overseer], 3);

                host.Run("click UI/MainMenu/Campaign");
                // Loading mission 1 four times completes groundhog day.
                for (int i = 0; i < 4; i++) host.Load("Mission_1");
                Assert.Equal(100, Social.achievements[GPGSIds.achievement_groundhog_day]);

                // Adding 20 minerals, pausing 1.2 seconds and then adding 300 reports gold fever
                // but not minerals tango; a further pause and one more mineral then report tango.
                game.resources.Add(ResourceType.MINERAL, 20);
                host.Run("wait 1.2");
                game.resources.Add(ResourceType.MINERAL, 300);
                Assert.Equal(100, Social.achievements[GPGSIds.achievement_gold_fever]);
                Assert.False(Social.achievements.ContainsKey(GPGSIds.achievement_minerals_tango));
                host.Run("wait 1.2");
                game.resources.Add(ResourceType.MINERAL, 1);
                Assert.Equal(100, Social.achievements[GPGSIds.achievement_minerals_tango]);

                // Two relays complete galaxy web; recycling a relay and then the starting station
                // completes corruptor.
                host.Run(BuildTests.Build("ENERGY_RELAY", 3, -1), "wait 4", BuildTests.Build("ENERGY_RELAY", -3, -1), "wait 4");
                Assert.Equal(100, Social.achievements[GPGSIds.achievement_galaxy_web]);
                host.Run("tap 3 -1", "click UI/HUD/InfoPanel/Recycle", "tap 0 0", "click UI/HUD/InfoPanel/Recycle");
                Assert.Equal(100, Social.achievements[GPGSIds.achievement_corruptor]);

                // Four bought researches are not enough for scientist, and buying the fifth
                // reports it.
                foreach (var research in new[] { ResearchType.UPGRADE, ResearchType.RECYCLE_75, ResearchType.ENERGY_STORE, ResearchType.TIME_BOOST_ABILITY })
                    game.researches.Buy(game.researches.GetResearch(research));
                Assert.False(Social.achievements.ContainsKey(GPGSIds.achievement_scientist));
                game.researches.Buy(game.researches.GetResearch(ResearchType.TIME_SLOW_ABILITY));
                Assert.Equal(100, Social.achievements[GPGSIds.achievement_scientist]);
            }
        }

        [Fact]
        public void TheResearchTutorialTipsAndTheRateRequestAppearWhenDue()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                // The first four tips are drawn only from the build and energy tips.
                Assert.Equal(new[] { "TIP_BUILD", "TIP_ENERGY" }, Enumerable.Range(0, 4).Select(i => game.tips.GetNextTip().textKey).Distinct().OrderBy(k => k));

                ResearchTests.WinMission1(host);
                Assert.Contains("UI/Dialog/Text: You have research points.", host.Run("screen"));
                // Two clicks step through and close the research points dialog.
                host.Run("click UI/Dialog", "click UI/Dialog");

                // Missions 2 and 3 are won directly by calling Win, and the rate request does not
                // show on the way.
                foreach (var key in new[] { "Mission_2", "Mission_3" })
                {
                    Assert.DoesNotContain("UI/MainMenu/RateUs/", host.Run("click UI/MainMenu/Map/Missions/" + key, "wait 2", "screen"));
                    game.missions.CurrentMission.Win();
                    host.Run("wait 1", "click UI/HUD/GameOver/ToMap");
                }
                // After the third win the research tip is among the next four tips, and the rate
                // request appears on the map.
                Assert.Contains(Enumerable.Range(0, 4).Select(i => game.tips.GetNextTip().textKey), k => k == "TIP_RESEARCH");
                Assert.Contains("UI/MainMenu/RateUs/Text: Do you like the game? Rate it!", host.Run("screen"));
                host.Run("click UI/MainMenu/RateUs/Rate");
                // The Rate button opens the store page for the application identifier.
                Assert.Equal("market://details?id=" + Application.identifier, Application.lastOpenedUrl);

                host.Restart();
                // After a restart the request is not shown again.
                Assert.DoesNotContain("UI/MainMenu/RateUs/", host.Run("wait 4", "click UI/MainMenu/Campaign", "screen"));
            }
        }

        [Fact]
        public void TheVideoCanBeSkippedAndAnalyticsSendsOnlyAfterInit()
        {
            using (var host = new TestHost())
            {
                var video = host.Host.Find("UI/Video");
                host.Run("wait 1", "click UI/Video");
                Assert.False(video.activeSelf);
                Assert.Contains("UI/MainMenu/Campaign/Text: Campaign", host.Run("screen"));

                host.Run("click UI/MainMenu/Campaign", "click UI/MainMenu/Map/Missions/Mission_1", "wait 2", BuildTests.Build("ENERGY_RELAY", 3, -1));
                TestHost.Find<Game>().map.NodeStructures.ToList().ForEach(n => n.ApplyDamage(100000));
                host.Run("wait 1");
                // The events logged during the run include the build and the mission end.
                var events = UnityEngine.Analytics.Analytics.events.Select(e => e.name).ToList();
                Assert.Contains("BUILD", events);
                Assert.Contains("MISSION_END", events);

                // After Dispose, LogEvent records nothing.
                Analytics.Dispose();
                UnityEngine.Analytics.Analytics.events.Clear();
                Analytics.LogEvent("BUILD");
                Assert.Empty(UnityEngine.Analytics.Analytics.events);
            }
        }
    }
}
