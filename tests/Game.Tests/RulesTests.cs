/*
 * Checks rules that need little or no play: how times are formatted, the day codes that daily
 * scores are built on, how a language file is read, and how additive loads merge saved progress.
 * The localization and load tests each start a fresh TestHost, which deletes its own data folder
 * when disposed.
 */
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        [Fact]
        public void TimeShowsHoursOnlyFromOneHour()
        {
            // 125 seconds is 2 minutes 5 seconds and shows no hours field; 3725 is 1 hour 2
            // minutes 5 seconds, so the hours field appears.
            Assert.Equal("02:05", GameTime.FormatTime(125));
            Assert.Equal("01:02:05", GameTime.FormatTime(3725));
        }

        [Fact]
        public void DayCodesAreTodayAndLeaveRoomForTheSeconds()
        {
            var now = System.DateTime.UtcNow;
            // Date packs today's UTC year, month and day into decimal digits, four, two and two.
            Assert.Equal(now.Year * 10000 + now.Month * 100 + now.Day, DateTime.Date);
            // The upper bound keeps DayCode times SCORE_OFFSET_MULT at least 99999 below
            // int.MaxValue, so adding the survived seconds to it, as the survival score does,
            // cannot overflow.
            Assert.InRange(DateTime.DayCode, 3000, (int.MaxValue - 99999) / MissionStats.SCORE_OFFSET_MULT);
            Assert.InRange(DateTime.DayTimer, 0, 86400);
        }

        [Fact]
        public void ALanguageFileSkipsCommentsAndKeepsLineBreaks()
        {
            using (var host = new TestHost())
            {
                var localization = LocalizationManager.Instance;
                // The text opens with a byte-order mark and mixes CRLF and LF endings; the value's
                // escaped "\n" must become a real line break and its outer spaces are trimmed.
                localization.languages[1].file = new TextAsset("\uFEFF// a comment = no\r\n\r\nTITLE =  Two\\nlines \r\nbroken line\nEMPTY =\n");
                localization.CurrentLanguage = LocalizationLanguageKey.RU;
                Assert.Equal("Two\nlines", localization.Get("TITLE"));
                Assert.Equal(string.Empty, localization.Get("EMPTY"));
                // A key with no entry comes back unchanged, so the comment line was not read as an
                // entry.
                Assert.Equal("// a comment", localization.Get("// a comment"));
                Assert.Equal("CAMPAIGN", localization.Get("CAMPAIGN"));
            }
        }

        [Fact]
        public void AdditiveLoadsNeverTakeProgressBack()
        {
            using (var host = new TestHost())
            {
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                var game = TestHost.Find<Game>();
                var mission = game.missions.GetDataByKey("Mission_2");
                // Load sets the state outright; the first additive load raises the reward to 3 but
                // keeps the higher score 500, and the second, not completed, changes nothing
                // despite its 900 and 9.
                mission.Load(JsonConvert.SerializeObject(new MissionSaveData { isCompleted = true, bestScore = 500, receivedReward = 2 }));
                mission.LoadAdditive(JsonConvert.SerializeObject(new MissionSaveData { isCompleted = true, bestScore = 300, receivedReward = 3 }));
                mission.LoadAdditive(JsonConvert.SerializeObject(new MissionSaveData { isCompleted = false, bestScore = 900, receivedReward = 9 }));
                Assert.Equal((true, 500, 3), (mission.isCompleted, mission.bestScore, mission.receivedReward));

                var researches = game.researches;
                // Taken before any unlock, so both researches are locked in this snapshot.
                var locked = researches.Save();
                researches.Unlock(ResearchType.LASER_TURRET);
                researches.Unlock(ResearchType.UPGRADE);
                // After this additive load LASER_TURRET stays unlocked while UPGRADE is locked
                // again.
                researches.LoadAdditive(locked);
                Assert.True(researches.IsUnlocked(ResearchType.LASER_TURRET));
                Assert.False(researches.IsUnlocked(ResearchType.UPGRADE));
                // A plain Load replaces the whole state, so LASER_TURRET is locked again.
                researches.Load(locked);
                Assert.False(researches.IsUnlocked(ResearchType.LASER_TURRET));
            }
        }
    }
}
