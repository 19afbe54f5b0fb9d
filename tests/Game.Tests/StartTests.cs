/*
 * Drives a fresh host through input lines, as a player would, and checks the printed screen and
 * log. The tests cover the intro video giving way to the main menu, the quit dialog that saves on
 * confirm, and the caution panel's localized texts and callback.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void MainMenuShowsAfterTheIntroVideo()
        {
            using (var host = new TestHost())
            {
                var video = host.Host.Find("UI/Video");
                // The video is already playing once the host is built, before any input line runs.
                Assert.Contains("Play video intro.mp4", host.Log);
                Assert.True(video.activeSelf);

                // The screen dump lists visible texts as path and text, the form the Contains
                // checks match.
                var screen = host.Run("wait 5", "screen");

                Assert.False(video.activeSelf);
                Assert.Contains("UI/MainMenu/Campaign/Text: Campaign", screen);
                Assert.Empty(host.Errors);
            }
        }

        [Fact]
        public void QuitAsksFirstAndSavesOnConfirm()
        {
            using (var host = new TestHost())
            {
                // Exit does not quit at once; it first opens the confirmation with this question.
                Assert.Contains("UI/Confirmation/Text: Quit the game?", host.Run("wait 4", "click UI/MainMenu/Exit", "screen"));

                // Cancel only hides the dialog; the host keeps running.
                host.Run("click UI/Confirmation/Cancel", "wait 1");
                Assert.True(host.Host.Running);
                Assert.False(host.Host.Find("UI/Confirmation").activeSelf);

                // Confirming saves and then stops the host; the save file lands in this host's own
                // data folder.
                Assert.Contains("Save game progress", host.Run("click UI/MainMenu/Exit", "click UI/Confirmation/Confirm"));
                Assert.False(host.Host.Running);
                Assert.True(File.Exists(Path.Combine(host.DataPath, "NORMAL.sav")));
            }
        }
    
        [Fact]
        public void TheCautionPanelShowsItsTextsAndAnswers()
        {
            using (var host = new TestHost())
            {
                host.Run("wait 4");
                var confirmed = false;
                // The keys are localized before display, so RESTART_CONF shows as the restart
                // question and RESUME and BACK label the two buttons.
                host.Host.Find("UI/Caution").GetComponent<CautionPanel>().Show(() => confirmed = true, null, "RESTART_CONF", "RESUME", "BACK", "x");
                var screen = host.Run("screen");
                Assert.Contains("UI/Caution/Text: Restart the mission?", screen);
                Assert.Contains("UI/Caution/Ok/Text: Resume", screen);
                Assert.Contains("UI/Caution/Cancel/Text: Back", screen);

                // Ok runs the first callback passed to Show and hides the panel.
                host.Run("click UI/Caution/Ok");
                Assert.True(confirmed);
                Assert.False(host.Host.Find("UI/Caution").activeSelf);
            }
        }
    }
}
