/*
 * Drives mission 1 through TestHost command scripts to check the structure info panel: its
 * readout, its upgrade, recycle, repair drone and shell swap buttons, and what each one does to
 * minerals and structures. Each test opens a fresh host and gets the Game object. It then enters
 * the mission with START, taps map coordinates and clicks UI paths. It asserts on the text that
 * the "screen" command returns and on live game state such as levels, processes and resource
 * counts.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ManageTests
    {
        /// <summary>
        /// The mission 1 start script, followed by two Space presses that step through the two-line
        /// opening dialog so that later taps reach the map.
        /// </summary>
        private const string START = MissionTests.START_MISSION_1 + "\nkey Space\nkey Space";

        [Fact]
        public void TheInfoPanelShowsTheStructureAndItsUpgradeRaisesTheLevel()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                // Tapping 0 0 selects the starting structure, which is NodeStructures[0]; without
                // the UPGRADE research its panel shows no buttons at all.
                var screen = host.Run(START, "tap 0 0", "screen");
                var station = game.map.NodeStructures[0];
                Assert.Contains("UI/HUD/InfoPanel/Header: Energy station", screen);
                Assert.Contains("UI/HUD/InfoPanel/Circle/Value: 150/150", screen);
                Assert.Contains("UI/HUD/InfoPanel/Level/Text: 1/3", screen);
                Assert.DoesNotContain("UI/HUD/InfoPanel/Buttons/", screen);

                // Tapping an empty spot closes the whole panel, so no InfoPanel path remains in
                // the screen text.
                Assert.DoesNotContain("UI/HUD/InfoPanel/", host.Run("tap 5 -3", "screen"));

                // The panel was closed by the previous tap, so the station is tapped again to show
                // the button that the unlock adds.
                game.researches.Unlock(ResearchType.UPGRADE);
                Assert.Contains("UI/HUD/InfoPanel/Buttons/UPGRADING/Price: 150", host.Run("tap 0 0", "screen"));
                host.Run("click UI/HUD/InfoPanel/Buttons/UPGRADING");
                // The mission starts with 500 minerals, as MissionTests checks, so paying the 150
                // upgrade price leaves 500 − 150 = 350.
                Assert.Equal(350, game.resources.Count(ResourceType.MINERAL));
                Assert.Equal(ProcessType.UPGRADING, station.CurrentProcess.type);

                // After 10 seconds the upgrade process has finished and the station has gone from
                // level 1 to 2 of 3.
                host.Run("wait 10");
                Assert.Equal(2, station.Level);
                Assert.Contains("UI/HUD/InfoPanel/Level/Text: 2/3", host.Run("tap 0 0", "screen"));
            }
        }

        [Fact]
        public void RecycleReturnsMineralsAndRemovesTheStructure()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                // The final wait gives the relay time to be built before its panel is opened for
                // recycling.
                host.Run(START, "wait 3", BuildTests.Build("ENERGY_RELAY", 3, -1), "wait 5");
                Assert.Contains("UI/HUD/InfoPanel/Recycle/Price: 15", host.Run("tap 3 -1", "screen"));

                // The expected 485 combines the relay's cost and the 15 refund; Single shows that
                // only the starting station is left.
                host.Run("click UI/HUD/InfoPanel/Recycle", "wait 1");
                Assert.Equal(485, game.resources.Count(ResourceType.MINERAL));
                Assert.Single(game.map.NodeStructures);
            }
        }

        [Fact]
        public void TheRepairDroneAndShellSwapFeaturesDoTheirWork()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                // The researches are unlocked after entering the campaign but before the mission
                // loads, so the build and panel buttons exist once it starts.
                game.researches.Unlock(ResearchType.REPAIR_DRONE);
                game.researches.Unlock(ResearchType.MISSILE_TURRET);
                game.researches.Unlock(ResearchType.EMP_MISSILE);
                host.Run("click UI/MainMenu/Map/Missions/Mission_1", "wait 2", "key Space", "key Space", "wait 3",
                    BuildTests.Build("REPAIR_STATION", 3, -1), "wait 6", BuildTests.Build("MISSLE_LOUNCHER", -2, -2), "wait 8");
                var station = game.map.NodeStructures[0];
                // NodeStructures follows build order here: 0 is the starting station, 1 the repair
                // station and 2 the launcher.
                var launcher = (WeaponStructure)game.map.NodeStructures[2];
                Assert.True(launcher.IsBuilded());

                host.Run("tap 0 0", "click UI/HUD/InfoPanel/Buttons/REPAIR_DRONE_BUILDING", "wait 6");
                var drone = TestHost.Find<RepairDrone>();
                Assert.NotNull(drone);
                // The damage comes after the drone exists, so the 8 second wait shows the drone
                // bringing health back to its maximum.
                station.ApplyDamage(30);
                host.Run("wait 8");
                Assert.Equal(station.MaxHealth, station.Health);

                // The old shell is kept so that NotSame proves the swap replaced the instance, and
                // IsType checks its new kind.
                var shell = launcher.weapon.shell;
                host.Run("tap -2 -2", "click UI/HUD/InfoPanel/Buttons/MISSILE_SWAPPING", "wait 6");
                Assert.NotSame(shell, launcher.weapon.shell);
                Assert.IsType<ShellEmpMissleAntiShip>(launcher.weapon.shell);
            }
        }
    }
}
