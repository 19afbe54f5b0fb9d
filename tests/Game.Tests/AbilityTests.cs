/*
 * Plays mission 1 with each ability's research unlocked and clicks the HUD's ability buttons,
 * waiting game seconds through the test host before reading state. Repair heals a damaged station
 * and then cools down, with a counter that a restart clears. The speed-up, energize and damage
 * areas act on the structures and ships inside them.
 */
using Xunit;

namespace Tests
{
    public class AbilityTests
    {
        /// <summary>Opens the abilities' researches and starts mission 1.</summary>
        private static Game Start(TestHost host)
        {
            var game = TestHost.Find<Game>();
            host.Run("wait 4", "click UI/MainMenu/Campaign");
            // Researches are unlocked before the mission starts, because the checks below click
            // each ability's button in the HUD.
            foreach (var ability in game.abilities.abilities) game.researches.Unlock(ability.researchRequired);
            host.Run("click UI/MainMenu/Map/Missions/Mission_1", "wait 2");
            return game;
        }

        [Fact]
        public void AnAbilityPlacesItsAreaTakesEffectAndCoolsDown()
        {
            using (var host = new TestHost())
            {
                var game = Start(host);
                var station = game.map.NodeStructures[0];
                station.ApplyDamage(60);

                var screen = host.Run("click UI/HUD/Abilities/REPAIR", "wait 1", "screen");
                // After 60 damage, one repair gives 135; the second hit below comes during the
                // cooldown and takes 135 to 75 with no heal.
                Assert.Equal(135, station.Health);
                Assert.Contains("UI/HUD/Abilities/REPAIR/Counter: 29", screen);

                station.ApplyDamage(60);
                host.Run("click UI/HUD/Abilities/REPAIR", "wait 1");
                Assert.Equal(75, station.Health);

                // The counter reads 29 one second after the click and is gone after 30 more
                // seconds; the repair then lifts 75 to 120.
                Assert.DoesNotContain("UI/HUD/Abilities/REPAIR/Counter", host.Run("wait 30", "screen"));
                host.Run("click UI/HUD/Abilities/REPAIR", "wait 1");
                Assert.Equal(120, station.Health);

                screen = host.Run("click UI/HUD/Pause", "click UI/HUD/PausePanel/Restart", "click UI/Confirmation/Confirm", "wait 2", "screen");
                Assert.DoesNotContain("UI/HUD/Abilities/REPAIR/Counter", screen);
                // A restart makes a new station, so it is fetched again; 60 damage and a repair
                // give 135 once more, so no cooldown carried over.
                station = game.map.NodeStructures[0];
                station.ApplyDamage(60);
                host.Run("click UI/HUD/Abilities/REPAIR", "wait 1");
                Assert.Equal(135, station.Health);
            }
        }

        [Fact]
        public void AreasSpeedUpAndEnergizeStructuresAndDamageEnemyShips()
        {
            using (var host = new TestHost())
            {
                var game = Start(host);
                var station = game.map.NodeStructures[0];
                host.Run("click UI/HUD/Abilities/SPEED_UP_TIME", "wait 1");
                Assert.Equal(2f, (float)station.localTimeScale);
                host.Run("wait 11");
                // Back to 1 within 12 seconds of the click.
                Assert.Equal(1f, (float)station.localTimeScale);

                var stationEnergy = (EnergyStation)station;
                stationEnergy.Energy = 0;
                station.EnergyBalance = -5;
                // Zero energy and a negative balance put the station in the energy queue; the
                // energize area must then bring its balance to 0 or more within 3 seconds.
                Assert.Contains(station, game.map.EnergyQueue);
                host.Run("click UI/HUD/Abilities/ENERGIZE", "wait 3");
                Assert.True(station.EnergyBalance >= 0);

                var ship = ObjectsData.Instance.CreateObjectByType(SpaceObjectType.LASER_SHIP);
                ship.transform.position = new UnityEngine.Vector3(1, 0, 0);
                ((BaseSpaceshipBehaviour)ship).speed = 0;
                game.map.AddSpaceObject(ship);
                // Speed 0 keeps the ship at (1, 0), inside the area, which must take at least 15
                // health off it within 2 seconds.
                host.Run("click UI/HUD/Abilities/DAMAGE", "wait 2");
                Assert.True(ship.Health <= ship.MaxHealth - 15);
            }
        }
    }
}
