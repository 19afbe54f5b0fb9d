/*
 * Checks building through the HUD in mission 1. A build button puts a structure at the view's
 * middle, a drag places it, and Apply pays minerals and starts its building process. Node<T> reads
 * structures in the order they joined the map, with 0 being the starting station. Further cases
 * cover refused placements, a miner's link colour, energy drawn from the nearest stocked station
 * or left waiting in the map's queue, and mining until an asteroid runs dry.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BuildTests
    {
        /// <summary>Lines that start mission 1 and close its first dialog.</summary>
        private const string START = MissionTests.START_MISSION_1 + "\nkey Space\nkey Space";

        /// <summary>Makes a structure with its build button, which puts it in the middle of the
        /// view, at (0, 0); drags it into place and buys it.</summary>
        public static string Build(string type, float x, float y) =>
            FormattableString.Invariant($"click UI/HUD/Build/{type}\ndrag 0 0 {x} {y}\nclick UI/HUD/BuyMenu/Apply");

        private static T Node<T>(Game game, int index) where T : NodeBehaviour => (T)game.map.NodeStructures[index];

        [Fact]
        public void AStructureIsBoughtAndBuiltWithEnergy()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                // Alpha1 starts the relay's drag by key, and Cancel drops it, so nothing is placed
                // before the build button is used.
                host.Run(START, "key Alpha1", "click UI/HUD/DragUI/Cancel");
                var screen = host.Run("click UI/HUD/Build/ENERGY_RELAY", "drag 0 0 3 -1", "screen");
                Assert.Contains("UI/HUD/BuyMenu/Apply/Text: Build", screen);
                Assert.NotNull(TestHost.Find<NodeLinker>());

                host.Run("click UI/HUD/BuyMenu/Apply");
                var relay = Node<EnergyRelay>(game, 1);
                // Mission 1 starts with 500 minerals, as the next test shows, so the relay cost
                // 30.
                Assert.Equal(470, game.resources.Count(ResourceType.MINERAL));
                Assert.Equal(ProcessType.BUILDING, relay.CurrentProcess.type);
                Assert.NotNull(TestHost.Find<ProcessBar>());
                Assert.True(Vector2.Distance(new Vector2(3, -1), relay.WorldPosition) < 0.01f);

                host.Run("wait 5");
                Assert.True(relay.IsBuilded());
                Assert.Contains(Node<EnergyStation>(game, 0), relay.NeighboursNodes);
            }
        }

        [Fact]
        public void ACollidingOrUnaffordableStructureIsRefused()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                // With no drag, the structure stays at (0, 0) on top of the station, so Apply
                // takes no minerals and the button still reads Build.
                var screen = host.Run(START, "click UI/HUD/Build/ENERGY_RELAY", "click UI/HUD/BuyMenu/Apply", "screen");
                Assert.Equal(500, game.resources.Count(ResourceType.MINERAL));
                Assert.Contains("UI/HUD/BuyMenu/Apply/Text: Build", screen);

                host.Run("click UI/HUD/BuyMenu/Cancel", "wait 1");
                Assert.False(host.Host.Find("UI/HUD/BuyMenu").activeSelf);
                Assert.Single(game.map.NodeStructures);

                game.resources.Set(ResourceType.MINERAL, 20);
                host.Run("click UI/HUD/Build/ENERGY_RELAY");
                // With only 20 minerals the relay cannot be paid for, so its button starts no
                // drag.
                Assert.False(WorldInputsManager.Instance.IsObjectDraggingControls);
            }
        }

        [Fact]
        public void AMinersLinkHidesWhileItCollidesAndShowsAgainAfter()
        {
            using (var host = new TestHost())
            {
                host.Run(START, "click UI/HUD/Build/MINER", "drag 0 0 3.6 1.6");
                var link = TestHost.Find<ResourceLinker>();
                // At (3.6, 1.6) the miner's link is drawn in the empty colour; moved to (3, 1), it
                // is drawn in the resources colour.
                Assert.Equal(Constants.Colors.emptyColor, link.lineRenderer.startColor);

                host.Run("drag 3.6 1.6 3 1");
                Assert.Equal(Constants.Colors.resourcesColor, link.lineRenderer.startColor);
            }
        }

        [Fact]
        public void EnergyComesFromTheNearestSourceWithEnergyAndQueuedNodesAreServedLater()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                // The starting station at (0, 0) is node 0, the relay at (3, -1) is node 1, the
                // station at (6, -2) is node 2 and the relay at (9, -3) is node 3, so node 2 is
                // the station nearer to node 3.
                host.Run(START, "wait 5", Build("ENERGY_RELAY", 3, -1), "wait 5", Build("ENERGY_STATION", 6, -2), "wait 10", Build("ENERGY_RELAY", 9, -3), "wait 5");
                var near = Node<EnergyStation>(game, 2);
                var far = Node<EnergyStation>(game, 0);
                var relay = Node<EnergyRelay>(game, 3);
                Assert.True(relay.IsBuilded());
                // The HUD shows both stations' energy summed and floored, over a capacity of 40.
                Assert.Contains("UI/HUD/Energy: " + Mathf.FloorToInt(near.Energy + far.Energy) + "/40", host.Run("screen"));

                near.Energy = 10;
                far.Energy = 10;
                relay.EnergyBalance = -4;
                // A need of 4 is taken from the nearer station alone: it goes from 10 to 6, while
                // the far station keeps 10.
                Assert.Equal(6, near.Energy);
                Assert.Equal(10, far.Energy);

                near.Energy = 0;
                relay.EnergyBalance = -4;
                Assert.Equal(6, far.Energy);
                // With the near station empty, the far one pays the 4, and the relay's balance
                // returns to 0.
                Assert.Equal(0, relay.EnergyBalance);

                far.Energy = 0;
                relay.EnergyBalance = -15;
                // A need of 15 that no station can meet leaves the relay in the queue, until
                // production covers it within 16 seconds.
                Assert.Contains(relay, game.map.EnergyQueue);
                host.Run("wait 16");
                Assert.DoesNotContain(relay, game.map.EnergyQueue);
                Assert.Equal(0, relay.EnergyBalance);

                // While paused no station produces, so one gain of energy must serve every queued node.
                host.Run("click UI/HUD/Pause");
                near.Energy = 0;
                far.Energy = 0;
                Node<EnergyRelay>(game, 1).EnergyBalance = -2;
                relay.EnergyBalance = -2;
                Assert.Equal(2, game.map.EnergyQueue.Count);
                near.Energy = 10;
                host.Run("wait 0.1");
                Assert.Empty(game.map.EnergyQueue);
            }
        }

        [Fact]
        public void AMinerGathersMineralsUntilItsAsteroidIsEmpty()
        {
            using (var host = new TestHost())
            {
                var game = TestHost.Find<Game>();
                host.Run(START, Build("MINER", 3, 1), "wait 12");
                var miner = Node<Miner>(game, 1);
                var asteroid = game.map.Resources[0];
                Assert.True(miner.IsMining);
                // After paying 50 for the miner, 450 minerals remain, so every mineral above that
                // came from the asteroid.
                Assert.True(game.resources.Count(ResourceType.MINERAL) > 450);
                Assert.Equal(asteroid.InitialResourceCount - asteroid.ResourceCount + 450, game.resources.Count(ResourceType.MINERAL));

                // Leaves 5 units, so the asteroid empties during the next wait; the mineral count
                // taken after that wait must then stay fixed.
                asteroid.TryToGetResource(asteroid.ResourceCount - 5);
                host.Run("wait 6");
                var minerals = game.resources.Count(ResourceType.MINERAL);
                host.Run("wait 6");
                Assert.True(asteroid.IsEmpty());
                Assert.False(miner.IsMining);
                Assert.Equal(minerals, game.resources.Count(ResourceType.MINERAL));
            }
        }
    }
}
