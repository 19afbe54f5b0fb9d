/*
 * Checks what the persistence layer keeps across host restarts: mission progress per difficulty,
 * the reset, the upgrade of old-version saves, graphics, audio and language settings, and the
 * default language taken from the system culture. Tests either restart the same host or start
 * hosts on prepared data folders with a playerprefs.json, and then compare the state read back.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PersistenceTests
    {
        /// <summary>
        /// Read fresh on every use so that it follows the Game of the current host after restarts
        /// and difficulty changes.
        /// </summary>
        private static MissionData Mission1 => TestHost.Find<Game>().missions.GetDataByKey("Mission_1");

        [Fact]
        public void ProgressSurvivesARestartMergesHarderSavesAndResets()
        {
            using (var host = new TestHost())
            {
                ResearchTests.WinMission1(host);
                host.Restart();
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                Assert.True(Mission1.isCompleted);

                // Progress won on NORMAL also counts as completed when viewing EASY, but not when
                // viewing HARD.
                host.Run("click UI/MainMenu/Map/Difficulty", "click UI/MainMenu/Map/Difficulty/Dropdown List/Item 0: EASY");
                Assert.True(Mission1.isCompleted);
                host.Run("click UI/MainMenu/Map/Difficulty", "click UI/MainMenu/Map/Difficulty/Dropdown List/Item 2: HARD");
                Assert.False(Mission1.isCompleted);

                host.Run("click UI/MainMenu/Map/Difficulty", "click UI/MainMenu/Map/Difficulty/Dropdown List/Item 1: NORMAL");
                Assert.True(Mission1.isCompleted);
                // ResetProgress clears completion at once, and the cleared state survives a
                // restart.
                PersistanceManager.Instance.ResetProgress();
                Assert.False(Mission1.isCompleted);
                host.Restart();
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                Assert.False(Mission1.isCompleted);
            }
        }

        [Fact]
        public void AnOldVersionSaveMovesUpOneDifficultyOnce()
        {
            // Each host gets its own new temp folder that holds a prepared playerprefs.json.
            var dir = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A save from version 1.04 with an EASY difficulty profile.
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"VERSION\":\"1.04\",\"DIFFICULTY\":\"{\\\"difficultyValue\\\":0}\"}");
            using (var host = new TestHost(dir))
            {
                ResearchTests.WinMission1(host);
                // The old EASY profile is moved up to NORMAL; after a restart it stays NORMAL
                // because the version is then stored as 1.20.
                Assert.Equal(DifficultyValue.NORMAL, Difficulty.DifficultyValue);
                host.Restart();
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                Assert.Equal(DifficultyValue.NORMAL, Difficulty.DifficultyValue);
                Assert.Equal("1.20", PlayerPrefs.GetString("VERSION"));
            }

            dir = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Version 1.2 is not treated as old, so its EASY profile is kept.
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"VERSION\":\"1.2\",\"DIFFICULTY\":\"{\\\"difficultyValue\\\":0}\"}");
            using (var host = new TestHost(dir))
            {
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                Assert.Equal(DifficultyValue.EASY, Difficulty.DifficultyValue);
            }
        }

        [Fact]
        public void SettingsAndLanguageAreSavedAndRestored()
        {
            using (var host = new TestHost())
            {
                host.Run("wait 4");
                var graphics = GraphicsManager.Instance;
                var audio = AudioManager.Instance;
                // Every setting is moved away from its default and then saved with an explicit
                // SaveSettings call before the restart.
                graphics.DisplacementEffect = true;
                graphics.SetFullscreen(false);
                graphics.ChangeResoulution(0);
                audio.MusicVolume = 0.3f;
                audio.SoundVolume = 0.6f;
                audio.SoundMuted = true;
                LocalizationManager.Instance.CurrentLanguage = LocalizationLanguageKey.FR;
                PersistanceManager.Instance.SaveSettings();

                host.Restart();
                var screen = host.Run("wait 4", "screen");
                Assert.True(GraphicsManager.Instance.DisplacementEffect);
                Assert.False(Screen.fullScreen);
                // Resolution index 0 gives a screen 1280 pixels wide after the restart.
                Assert.Equal(1280, Screen.width);
                Assert.Equal(0.3f, AudioManager.Instance.MusicVolume);
                Assert.Equal(0.6f, AudioManager.Instance.SoundVolume);
                Assert.True(AudioManager.Instance.SoundMuted);
                // Muting sounds leaves the music unmuted.
                Assert.False(AudioManager.Instance.MusicMuted);
                Assert.Contains("UI/MainMenu/Campaign/Text: Campagne", screen);

                host.Run("click UI/MainMenu/Campaign", "click UI/MainMenu/Map/Missions/Mission_1", "wait 2");
                // The private musicSource field is read by reflection to check which clip the
                // mission plays.
                Assert.Equal("calm", ((AudioSource)AudioManager.Instance.GetType().GetField("musicSource", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AudioManager.Instance)).clip.name);
            }
        }

        [Fact]
        public void TheSystemLanguageIsTheDefaultAndAChoiceChangesEveryText()
        {
            var system = CultureInfo.CurrentUICulture;
            // The UI culture is set to Russian before the host starts so that the default language
            // follows it; the finally block restores it for other tests.
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            try
            {
                using (var host = new TestHost())
                {
                    Assert.Contains("UI/MainMenu/Campaign/Text: Кампания", host.Run("wait 4", "screen"));
                    host.Run("click UI/MainMenu/Campaign", "click UI/MainMenu/Map/Missions/Mission_1", "wait 2");

                    // Switching to German updates texts that are already on screen, including the
                    // HUD and the next dialog line.
                    LocalizationManager.Instance.CurrentLanguage = LocalizationLanguageKey.DE;
                    var screen = host.Run("screen");
                    Assert.Contains("UI/HUD/Pause/Text: Pause", screen);
                    Assert.Contains("UI/HUD/Build/MINER/Name: Bergbau", screen);
                    Assert.Contains("UI/Dialog/Text: Baue, fördere und verteidige.", host.Run("click UI/Dialog", "screen"));
                }
            }
            finally
            {
                CultureInfo.CurrentUICulture = system;
            }
        }
    }
}
