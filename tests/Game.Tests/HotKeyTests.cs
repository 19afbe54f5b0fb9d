/*
 * Plays mission 1 with key presses. Number keys start a structure's drag as the build buttons do,
 * F sets the time scale to 2, and Escape opens the pause panel, while the open restart
 * confirmation leaves F without effect.
 */
using Xunit;

namespace Tests
{
    public class HotKeyTests
    {
        [Fact]
        public void KeysActLikeTheirButtonsUnlessABlockingPanelIsOpen()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                Assert.Contains("UI/Dialog/Text: Build, mine and defend.", host.Run(MissionTests.START_MISSION_1, "key Space", "screen"));
                host.Run("key Space");

                // After the Alpha2 drag, a tap and Alpha1 start the relay that Apply buys, so the
                // map holds two structures.
                host.Run("tap 3 -1", "key Alpha2");
                Assert.True(WorldInputsManager.Instance.IsObjectDraggingControls);
                host.Run("tap 3 -1", "key Alpha1", "click UI/HUD/BuyMenu/Apply", "wait 1");
                Assert.Equal(2, game.map.NodeStructures.Count);
                Assert.IsType<EnergyRelay>(game.map.NodeStructures[1]);

                host.Run("key F");
                Assert.Equal(2f, GameTime.Scale);
                host.Run("key Escape", "key Escape", "click UI/HUD/PausePanel/Resume");
                Assert.False(GameTime.IsPaused);
                host.Run("key Escape");
                Assert.True(host.Host.Find("UI/HUD/PausePanel").activeSelf);
                host.Run("click UI/HUD/PausePanel/Restart", "key F");
                Assert.True(host.Host.Find("UI/Confirmation").activeSelf);
                Assert.Equal(2f, GameTime.Scale);
            }
        }
    }
}
