using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainMenuShowsAfterTheIntroVideo()
        {
            using (var host = new TestHost())
            {
                var video = host.Host.Find("UI/Video");
                Assert.Contains("Play video intro.mp4", host.Log);
                Assert.True(video.activeSelf);

                var screen = host.Run("wait 5", "screen");

                Assert.False(video.activeSelf);
                Assert.Contains("UI/MainMenu/Campaign/Text: Campaign", screen);
                Assert.Empty(host.Errors);
            }
        }
    }
}
