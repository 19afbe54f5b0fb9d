/*
 * Fights enemy ships in missions loaded by name through the test host. StartTestMission opens the
 * campaign, unlocks each turret's research, loads the enemy test mission and builds the turrets at
 * height 1.5, giving each 12 seconds of game time. Structure 0 is therefore the station, and the
 * turrets follow in the order given. The tests spawn ships with number keys, by reflection on a
 * mission's spawn fields or in waves, then wait game time and check positions, damage, counts and
 * an empty error list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CombatTests
    {
        /// <summary>Starts the enemy test mission, whose number keys spawn enemies, with turrets
        /// beside the station: a laser one unless others are named.</summary>
        private static Game StartTestMission(TestHost host, params (ResearchType research, string type, float x)[] turrets)
        {
            var game = TestHost.Find<Game>();
            host.Run("wait 4", "click UI/MainMenu/Campaign");
            if (turrets.Length == 0) turrets = new[] { (ResearchType.LASER_TURRET, "LASER", 1.5f) };
            foreach (var turret in turrets) game.researches.Unlock(turret.research);
            host.Load("MissionTestEnemies");
            // Each build gets 12 seconds, so it is finished before any fight; the railgun test
            // checks this with IsBuilded.
            foreach (var turret in turrets) host.Run(BuildTests.Build(turret.type, turret.x, 1.5f), "wait 12");
            return game;
        }

        [Fact]
        public void AShipAttacksAStructureAndTheTurretDestroysIt()
        {
            using (var host = new TestHost())
            {
                var game = StartTestMission(host);
                var turret = game.map.NodeStructures[1];
                host.Run("key Alpha1", "wait 12");
                var ship = game.map.EnemiesObjects.Single();
                Assert.IsType<EnemyAttackSpaceshipBehaviour>(ship);
                // Within 12 seconds the ship has come within 35 units of the station at the
                // origin.
                Assert.True(Vector2.Distance(ship.WorldPosition, Vector2.zero) < 35);

                host.Run("wait 15");
                Assert.True(ship.IsDestroyed);
                Assert.Empty(game.map.EnemiesObjects);
                Assert.True(turret.Health < turret.MaxHealth);
                // One kill is counted, and the host's error list stays empty.
                Assert.Equal(1, MissionStats.Instance.EnemiesDestoyed);
                Assert.Empty(host.Errors);
            }
        }

        [Fact]
        public void KamikazeMothershipAndMissileShipsFightTheirWay()
        {
            using (var host = new TestHost())
            {
                var game = StartTestMission(host);
                var station = game.map.NodeStructures[0];
                host.Run("key Alpha4", "wait 20");
                // The ship from Alpha4 must have hit the station and be gone after 20 seconds.
                Assert.True(station.Health < station.MaxHealth);
                Assert.Empty(game.map.EnemiesObjects);

                host.Run("key Alpha5", "wait 30");
                // Alpha5 brings a mothership, and small laser ships are present with it after 30
                // seconds.
                Assert.Contains(game.map.EnemiesObjects, e => e.ObjectType == SpaceObjectType.SMALL_LASER_SHIP);
                Assert.Contains(game.map.EnemiesObjects, e => e.ObjectType == SpaceObjectType.MOTHER_SHIP);

                // Enemies are cleared first, so only the Alpha8 ship's missiles can match below.
                game.map.EnemiesObjects.ToList().ForEach(e => e.DestroyImmediate());
                host.Run("key Alpha8", "wait 25");
                Assert.Contains(game.map.EnemiesObjects, e => e is EnemyMissleSpaceObject);
                Assert.Empty(host.Errors);
            }
        }

        [Fact]
        public void RailgunAndMissileTurretsDestroyAHeavyLaserShip()
        {
            using (var host = new TestHost())
            {
                var game = StartTestMission(host, (ResearchType.RAILGUN_TURRET, "IMPULSE_GUN", 1.5f), (ResearchType.MISSILE_TURRET, "MISSLE_LOUNCHER", -1.5f));
                Assert.All(game.map.NodeStructures, n => Assert.True(n.IsBuilded()));

                // GetField with no binding flags finds only public fields, so laserShipsSpawn must
                // be a public field of the mission's own type.
                var spawn = (SpawnPoint)game.missions.CurrentMission.GetType().GetField("laserShipsSpawn").GetValue(game.missions.CurrentMission);
                // Spawns the heavy laser ship from the prefab of its first level.
                var ship = spawn.Spawn(TestHost.Find<ObjectsData>().GetObjectDataByType(SpaceObjectType.HEAVY_LASER_SHIP).levels[0].objectPrefab as BaseSpaceshipBehaviour);
                host.Run("wait 60");
                Assert.True(ship.IsDestroyed);
                Assert.Contains(game.map.NodeStructures, n => n.Health < n.MaxHealth);
                Assert.Empty(host.Errors);
            }
        }

        [Fact]
        public void WavesComeAfterTheirCountdownOneAfterAnother()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                host.Load("Mission_15");
                // "00:0" matches any countdown under ten seconds, one second after the mission
                // loads.
                Assert.Contains("UI/HUD/WaveTimer/Text: 00:0", host.Run("wait 1", "screen"));
                Assert.Empty(game.map.EnemiesObjects);

                var objective = game.missions.CurrentMission.GetObjective<SurviveForWavesObjective>();
                host.Run("wait 5.2");
                // Ships alive plus ships destroyed counts every ship that came, so 3 have arrived
                // by 5.2 seconds, all of them in wave 0.
                Assert.Equal(3, game.map.EnemiesObjects.Count + MissionStats.Instance.EnemiesDestoyed);
                Assert.Equal(0, objective.CurrentWaveIndex);
                // The wave's last ship has just come; a second, late hit pools no ship twice.
                game.map.EnemiesObjects.ToList().ForEach(e => { e.ApplyDamage(1000); e.ApplyDamage(1000); });
                host.Run("wait 2");
                // With the wave cleared, the next wave starts within 2 seconds.
                Assert.Equal(1, objective.CurrentWaveIndex);
                host.Run("wait 10");
                Assert.Equal(6, game.map.EnemiesObjects.Count + MissionStats.Instance.EnemiesDestoyed);
                // Distinct must still give 3, so no ship appears twice in the enemies list.
                Assert.Equal(3, game.map.EnemiesObjects.Distinct().Count());
            }
        }

        [Fact]
        public void NestWaveAndWarpSpawnPointsPlaceTheirShips()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run("wait 4", "click UI/MainMenu/Campaign");
                host.Load("Mission_10");
                var nest = TestHost.Find<SpawnNest>();
                // Mission_10 starts with three ships whose defense target is the nest.
                Assert.Equal(3, game.map.EnemiesObjects.Count(e => ((AttackSpaceshipBehaviour)e).defenseTarget == nest));

                host.Load("Mission_6");
                // The first death circle's last slot, near the minute, is the top left point.
                var topLeft = (SpawnPoint)game.missions.CurrentMission.GetType().GetField("topLeft").GetValue(game.missions.CurrentMission);
                var spawned = new System.Collections.Generic.List<Vector2>();
                // Subscribed after the load, so only ships from this run of Mission_6 are
                // recorded.
                game.map.onEnemyAdded += e => spawned.Add(e.WorldPosition);
                host.Run("wait 58");
                Assert.Contains(spawned, p => Vector2.Distance(p, topLeft.transform.position) < 3);

                host.Load("Mission_6");
                var wave = (WaveSpawnPoint)game.missions.CurrentMission.GetType().GetField("bottom").GetValue(game.missions.CurrentMission);
                // The wave's 4 ships must share the spawn point's y, within 0.01.
                wave.Spawn(4);
                Assert.All(game.map.EnemiesObjects, e => Assert.True(Mathf.Abs(e.transform.position.y - wave.transform.position.y) < 0.01f));

                host.Load("MissionTestEnemies");
                host.Run("key Alpha7");
                // Alpha7 shows a warp container at once, and its ship is already in the enemy
                // list.
                Assert.NotNull(TestHost.Find<WarpContainer>());
                var warped = game.map.EnemiesObjects.Single();
                host.Run("wait 0.3");
                Assert.Null(TestHost.Find<WarpContainer>());
                var warp = (SpawnPoint)game.missions.CurrentMission.GetType().GetField("warpShipsSpawn").GetValue(game.missions.CurrentMission);
                // Within 0.3 seconds the container is gone, and the ship stands about 3 units to
                // the right of the warp spawn point.
                Assert.True(Vector2.Distance(warped.WorldPosition, warp.transform.position + new Vector3(3, 0, 0)) < 1.5f);
            }
        }
    }
}
