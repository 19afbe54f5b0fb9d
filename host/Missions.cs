/*
 * Builds the mission data assets and registers one scene factory per mission under its key. The
 * Campaign table pairs each mission script type with an action that adds its objectives. The
 * constructor creates the campaign data in table order, chaining each entry's lock to the previous
 * one, and prepares the survival data, maps and scenario once. Each registered factory creates a
 * new MissionScene, which adds the script component, a map, and field values found by reflection.
 * It then runs the objectives action and finally stores the collected objectives on the mission
 * before calling Serialized on the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static Host.Builder;

namespace Host
{
    /// <summary>
    /// The missions: their data assets, and one scene each, registered under the mission key. One
    /// shared builder makes every scene: the mission script with its map, and its fields filled by
    /// type and name (spawn points, ship prefabs, convoys, paths, triggers, dialogs); a short table
    /// adds each mission's objectives.
    /// </summary>
    public class Missions
    {
        /// <summary>
        /// Serves as the survival data's name and name key and as the key of its registered scene,
        /// so the two stay matched.
        /// </summary>
        public const string SURVIVAL_KEY = "Survival";
        /// <summary>
        /// Base radius for spawn points: field spawns and wave spawns sit 40 units out, and the
        /// eight survival spawns sit at 1.5 times that, 60 units.
        /// </summary>
        private const float SPAWN_DISTANCE = 40f;

        /// <summary>
        /// Filled by the constructor in the same order as the Campaign table.
        /// </summary>
        public readonly List<MissionData> campaign = new List<MissionData>();
        public readonly List<MissionData> survival = new List<MissionData>();
        private readonly Prefabs prefabs;
        /// <summary>
        /// Built once in the constructor and handed to every survival scene the registered factory
        /// builds.
        /// </summary>
        private readonly MapData[] survivalMaps;
        private readonly EnemyAttackScenerioWaves survivalScenario;
        /// <summary>
        /// Each name is used as a prefab name, as the suffix of its resource path, and as a
        /// generator background entry.
        /// </summary>
        private static readonly string[] Backgrounds = { "Nebula", "Stars" };

        /// <summary>The campaign in order; each mission is locked by the one before.</summary>
        private static readonly (Type script, Action<MissionScene> objectives)[] Campaign =
        {
            (typeof(Mission_1), m => m.Resource(400)),
            (typeof(Mission_2), m => { m.Resource(1000); m.Build(SpaceObjectType.LASER, 3, false); }),
            (typeof(Mission_3), m => m.SurviveFor(120)),
            (typeof(Mission_4), m => m.DestroyConvoy("enemyConvoyShip")),
            (typeof(Mission_5), m => { m.Resource(3000); m.Build(SpaceObjectType.MINER, 4, false); }),
            (typeof(Mission_5_1), m => { m.Resource(1500); m.Add<SurviveObjective>("OBJ_SURVIVE", false); }),
            (typeof(Mission_5_2), m => m.All(m.Resource(800), m.Build(SpaceObjectType.ENERGY_RELAY, 2))),
            (typeof(Mission_6), m => m.SurviveFor(600)),
            (typeof(Mission_7), m => m.Resource(5000)),
            (typeof(Mission_8), m =>
            {
                // Reads mapCenterTrigger through Field, so the trigger must already be set; Build
                // runs FillFields before the objectives action for this reason.
                m.Add<ControlPositionObjective>("OBJ_CONTROL").Set("nodeTrigger", m.Field<CircleAreaNodeTrigger2D>("mapCenterTrigger"));
                m.Add<ProtectForTimeObjectObjective>("OBJ_PROTECT").Set("m_protectedObject", m.Scene(m.prefabs.retranslator, new Vector2(0, 16))).Set("timer", 300f);
            }),
            (typeof(Mission_8_1), m => m.Resource(5000)),
            (typeof(Mission_8_2), m => { m.DestroyConvoy("enemyConvoyShip_1"); m.DestroyConvoy("enemyConvoyShip_2"); m.DestroyConvoy("enemyConvoyShip_3"); }),
            (typeof(Mission_8_3), m => m.Convoys(5)),
            (typeof(Mission_9), m => m.Build(SpaceObjectType.ENERGY_STATION, 9)),
            (typeof(Mission_10), m =>
            {
                // The nest at (0, 30) gets its own spawn point at (0, 28). The name "nestSpawn",
                // lowercased, matches no ship keyword in ShipPrefab, so that spawn gets the laser
                // ship.
                m.SurviveFor(300);
                var nest = m.Scene(m.prefabs.nest, new Vector2(0, 30));
                nest.Set("spawnPoint", m.Spawn("nestSpawn", typeof(SpawnPoint), new Vector2(0, 28)));
            }),
            (typeof(Mission_11), m => m.SurviveFor(1200)),
            (typeof(Mission_12), m => m.Convoy("targetShip")),
            (typeof(Mission_12_1), m => m.Convoys(3)),
            (typeof(Mission_12_2), m => m.Convoys(3)),
            (typeof(Mission_12_3), m => m.Resource(2000)),
            (typeof(Mission_13), m =>
            {
                // The survive objective is not main and stays in the objectives list; it is also
                // given to the protect objective as its completion objective.
                var survive = m.SurviveFor(600, false);
                m.Add<ProtectObjectsObjective>("OBJ_PROTECT").Set("completionObjective", survive)
                    .Set("protectedObjects", new[] { m.Field<SpaceObjectBehaviour>("retranslator_1"), m.Field<SpaceObjectBehaviour>("retranslator_2"), m.Field<SpaceObjectBehaviour>("retranslator_3") });
            }),
            (typeof(Mission_14), m => { m.Convoys(3); m.Add<DestroyObjectObjective>("OBJ_DESTROY", false).Set("spaceObject", m.Field<SpaceObjectBehaviour>("mother_3")); }),
            (typeof(Mission_15), m => m.Add<SurviveForWavesObjective>("OBJ_WAVES").Set("waves", new[] { m.Wave(0), m.Wave(1) })),
            (typeof(Mission_16), m => m.Convoys(5)),
            (typeof(Mission_Protect_Ally_Ship), m => m.Convoy("enemyConvoyShip")),
            (typeof(MissionTest), m => m.Resource(2000)),
            (typeof(MissionTestEnemies), m => m.Add<SurviveObjective>("OBJ_SURVIVE")),
        };

        /// <summary>
        /// The script type names, which are also the campaign scene keys and data names; the
        /// survival key is not among them.
        /// </summary>
        public static IEnumerable<string> Keys => Campaign.Select(c => c.script.Name);

        /// <summary>Missions whose convoy is the enemy's.</summary>
        private static readonly HashSet<Type> EnemyConvoys = new HashSet<Type> { typeof(Mission_4), typeof(Mission_8_2), typeof(MissionTestEnemies) };

        /// <summary>Spawn points that spread their ships along a line.</summary>
        private static readonly HashSet<(Type, string)> WaveSpawns = new HashSet<(Type, string)> { (typeof(Mission_6), "bottom"), (typeof(Mission_11), "bottom") };

        public Missions(Prefabs prefabs)
        {
            this.prefabs = prefabs;
            // Holds the previous mission's name, so the first mission has no lock and Mission_2 is
            // locked by "Mission_1".
            string previous = null;
            foreach (var (script, _) in Campaign)
            {
                var data = ScriptableObject.CreateInstance<MissionData>();
                data.name = data.nameKey = script.Name;
                data.descriptionKey = script.Name + "_DESC";
                data.lockedBy = previous;
                // Alternates by the count before this entry is added: index 0 gets "calm", index 1
                // "battle", index 2 "calm", and so on.
                data.music = campaign.Count % 2 == 0 ? "calm" : "battle";
                data.maxReward = 3;
                data.penaltyTimeThreshold = 600;
                data.recommendedResearches = new[] { ResearchType.UPGRADE };
                campaign.Add(data);
                previous = script.Name;
            }

            var daily = ScriptableObject.CreateInstance<SurvivalMissionData>();
            daily.name = daily.nameKey = SURVIVAL_KEY;
            daily.descriptionKey = SURVIVAL_KEY + "_DESC";
            daily.music = "battle";
            daily.maxReward = 10;
            // Set writes the member by its name as given, so the string must match the member
            // exactly.
            daily.Set("dialyBonus", 2);
            daily.LoadDefault();
            survival.Add(daily);

            // Two layouts for the survival generator: one starting at the origin with layout 0,
            // and one starting at (10, -5) with the asteroid ring turned by 45 degrees.
            survivalMaps = new[] { MapData(new Vector2(0, 0), 0), MapData(new Vector2(10, -5), 1) };
            survivalScenario = Scenario();
            foreach (var background in Backgrounds)
                Resources.Register("GeneratedMissions/Backgrounds/" + background, Engine.Prefab(background));
        }

        private MapData MapData(Vector2 start, int layout)
        {
            // Places four asteroids around start at angles i*90 + layout*45 and distance 5 + i.
            // For layout 1 and i = 2, that is 225 degrees at distance 7, so start + (-4.95,
            // -4.95).
            var asteroids = new List<ResourceObject>();
            for (int i = 0; i < 4; i++)
            {
                // Alternates the prefab ID between asteroids[0] and asteroids[1], so
                // prefabs.asteroids needs at least two entries.
                var asteroid = Engine.Prefab("Location").Add<ResourceObject>().Set("m_prefabID", prefabs.asteroids[i % 2].PrefabID);
                asteroid.transform.localPosition = start + MissionScene.Direction(i * 90 + layout * 45) * (5 + i);
                asteroids.Add(asteroid);
            }
            // The map's two points are start and start + (-20, 10).
            return new MapData(new[] { start, start + new Vector2(-20, 10) }, asteroids.ToArray());
        }

        private EnemyAttackScenerioWaves Scenario()
        {
            var scenario = ScriptableObject.CreateInstance<EnemyAttackScenerioWaves>();
            scenario.startDelay = 10;
            // Laser ships appear from the first wave with a base of 2 and a cap of 20; kamikaze
            // ships start at wave index 2 with a base of 3.
            scenario.Set("waveDelta", 20f).Set("complexityMultiplier", 0.5f).Set("attackData", new[]
            {
                new AttackScenerioData { ship = (EnemyAttackSpaceshipBehaviour)prefabs.ships[SpaceObjectType.LASER_SHIP], maxSpawnCount = 20, baseSpawnCount = 2 },
                new AttackScenerioData { ship = (EnemyAttackSpaceshipBehaviour)prefabs.ships[SpaceObjectType.KAMIKAZE_SHIP], startsFromWaveIndex = 2, spawnTime = 5, baseSpawnCount = 3 }
            });
            return scenario;
        }

        public void Register()
        {
            // Only factories are registered here, so each time the engine calls one it builds a
            // fresh scene. Each foreach iteration has its own script and objectives variables, so
            // every closure keeps its own mission.
            foreach (var (script, objectives) in Campaign)
                Engine.RegisterScene(script.Name, () => new MissionScene(prefabs, script, EnemyConvoys.Contains(script)).Build(objectives));
            // The survival scene uses the SurvivalMission script without enemy convoys, and every
            // built survival scene shares the same maps and scenario.
            Engine.RegisterScene(SURVIVAL_KEY, () => new MissionScene(prefabs, typeof(SurvivalMission), false).BuildSurvival(Backgrounds, survivalMaps, survivalScenario));
        }

        /// <summary>Builds one mission scene.</summary>
        public class MissionScene
        {
            public readonly Prefabs prefabs;
            private readonly Type script;
            private readonly bool enemyConvoys;
            private readonly Transform root;
            private readonly MissionBase mission;
            private readonly List<ObjectiveBase> objectives = new List<ObjectiveBase>();
            private Transform objectivesRoot;
            /// <summary>
            /// Layout counters for the life of one scene. convoyCount stacks escorted ships 5 units
            /// apart, and pathCount stacks paths. otherCount is shared by mother ships,
            /// retranslators and fallback directions, so their positions depend on the order in
            /// which fields and calls come.
            /// </summary>
            private int convoyCount, pathCount, otherCount;

            public MissionScene(Prefabs prefabs, Type script, bool enemyConvoys)
            {
                this.prefabs = prefabs;
                this.script = script;
                this.enemyConvoys = enemyConvoys;
                // The root is named after the script and carries the mission component; every
                // other object of the scene hangs below it.
                root = Obj(script.Name).transform;
                mission = (MissionBase)root.gameObject.AddComponent(script);
                mission.startResources = 500;
                var area = Obj("MapArea", root).Add<MapArea>();
                // The map area is a square 100 units wide centred on the origin, from -50 to 50 on
                // both axes.
                area.Set("m_rect", new Rect(-50, -50, 100, 100));
                objectivesRoot = Obj("Objectives", root).transform;
            }

            public void Build(Action<MissionScene> addObjectives)
            {
                // The order is map, fields, objectives, then Finish. The objective actions read
                // fields that FillFields sets, and Finish copies the list, so anything added after
                // it is not on the mission.
                mission.map = Map(true);
                FillFields();
                addObjectives(this);
                Finish();
            }

            public void BuildSurvival(string[] backgrounds, MapData[] maps, EnemyAttackScenerioBase scenario)
            {
                // Survival builds a map without fixed content and never calls FillFields; its
                // script's fields are set by name below instead.
                mission.map = Map(false);
                var generator = Obj("Generator", root).Add<MissionGenerator>();
                // A fixed seed for the generator.
                generator.randomSeed = 7;
                generator.Set("backgroundsResources", backgrounds).Set("maps", maps).Set("scenarios", new[] { scenario });
                Obj("Background", root).Add<BackgroundLoader>().Set("root", root).Set("generator", generator);

                var mapGenerator = Obj("MapGenerator", mission.map.transform).Add<MapGenerator>().Set("asteroidsPrefabs", prefabs.asteroids.ToArray());
                var station = Scene(prefabs.station, Vector2.zero);
                // The station is first parented to root by Scene and then moved under the map.
                station.transform.SetParent(mission.map.transform);
                // Eight spawns at 45-degree steps, 60 units out; spawn2 lies at 90 degrees, (0,
                // 60). The names "spawn0" to "spawn7" match no ship keyword, so each gets the
                // laser ship.
                var spawns = Enumerable.Range(0, 8).Select(i => Spawn("spawn" + i, typeof(SpawnPoint), Direction(i * 45) * SPAWN_DISTANCE * 1.5f)).ToArray();
                mission.Set("energyStation", station).Set("generator", generator).Set("mapGenerator", mapGenerator).Set("spawns", spawns);
                Add<SurviveObjective>("OBJ_SURVIVE");
                Finish();
            }

            private void Finish()
            {
                // Stores a copy of the list in call order.
                mission.Set("objectives", objectives.ToArray());
                root.gameObject.Serialized();
            }

            private MissionMap Map(bool withContent)
            {
                var map = Obj("Map", root).Add<MissionMap>();
                if (withContent)
                {
                    // Places the station at the origin and three asteroids that cycle through
                    // prefabs.asteroids by i % Count, so Count must not be zero; each is
                    // reparented from root to the map.
                    Scene(prefabs.station, Vector2.zero).transform.SetParent(map.transform);
                    var positions = new[] { new Vector2(4, 2), new Vector2(-4, 3), new Vector2(2, -5) };
                    for (int i = 0; i < positions.Length; i++)
                        Scene(prefabs.asteroids[i % prefabs.asteroids.Count], positions[i]).transform.SetParent(map.transform);
                }
                return map;
            }

            /// <summary>Gives each field of the mission script a scene object or a prefab by its
            /// type and name.</summary>
            private void FillFields()
            {
                // Takes only fields the script itself declares, and only public or
                // [SerializeField] ones, so inherited fields are left alone. The checks below are
                // tried in order and the first match wins. A field whose type matches none keeps
                // its default.
                var fields = script.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
                foreach (var f in fields)
                {
                    var name = f.Name.ToLowerInvariant();
                    object value = null;
                    // Strips "dialog" from the lowercased name and uppercases the rest. For
                    // example, "introDialog" becomes "intro", giving the keys "D_INTRO_1" and
                    // "D_INTRO_2".
                    if (f.FieldType == typeof(DialogData))
                        value = new DialogData(new[] { "D_" + name.Replace("dialog", string.Empty).ToUpperInvariant() + "_1", "D_" + name.Replace("dialog", string.Empty).ToUpperInvariant() + "_2" });
                    else if (typeof(SpawnPoint).IsAssignableFrom(f.FieldType))
                        value = Spawn(f.Name, WaveSpawns.Contains((script, f.Name)) ? typeof(WaveSpawnPoint) : name.Contains("warp") ? typeof(WarpSpawnPoint) : f.FieldType, Direction(f.Name) * SPAWN_DISTANCE);
                    else if (f.FieldType == typeof(ShipPath))
                        value = Path(f.Name);
                    else if (f.FieldType == typeof(EscortedShip))
                        value = Scene(enemyConvoys ? prefabs.enemyConvoy : prefabs.allyConvoy, new Vector2(-38, 5 * convoyCount++));
                    else if (typeof(BaseSpaceshipBehaviour).IsAssignableFrom(f.FieldType))
                        value = name.StartsWith("mother_") ? Scene(prefabs.ships[SpaceObjectType.MOTHER_SHIP], Direction(otherCount++ * 72) * 25) : ShipPrefab(name);
                    else if (f.FieldType == typeof(SpaceObjectBehaviour))
                        value = Scene(prefabs.retranslator, Direction(otherCount++ * 120) * 10);
                    else if (f.FieldType == typeof(CircleAreaNodeTrigger2D))
                        value = Trigger(f.Name);
                    // A null value means no match, so the field is left untouched.
                    if (value != null) f.SetValue(mission, value);
                }
            }

            /// <summary>
            /// A stored value of another type makes the cast throw.
            /// </summary>
            public T Field<T>(string name) => (T)mission.Get(name);

            /// <summary>An instance of a prefab that the scene holds from the start.</summary>
            public T Scene<T>(T prefab, Vector2 position) where T : Component
            {
                var instance = UnityEngine.Object.Instantiate(prefab);
                // Keeps the prefab's name, since Unity's Instantiate appends "(Clone)" to the
                // copy's name.
                instance.gameObject.name = prefab.gameObject.name;
                instance.transform.SetParent(root);
                // Sets the world position after parenting.
                instance.transform.position = position;
                return instance;
            }

            private BaseSpaceshipBehaviour ShipPrefab(string name)
            {
                // Expects a lowercase name. The order matters: "ally" wins over everything, and
                // "heavymiss" is checked before "miss". For example, "heavymissilespawn" gives
                // HEAVY_MISSILE_SHIP, while "missilespawn" gives MISSILE_SHIP.
                var type = name.Contains("ally") ? SpaceObjectType.ALLY_LASER_SHIP
                    : name.Contains("kamikaze") || name.Contains("terror") ? SpaceObjectType.KAMIKAZE_SHIP
                    : name.Contains("heavylaser") ? SpaceObjectType.HEAVY_LASER_SHIP
                    : name.Contains("heavymiss") ? SpaceObjectType.HEAVY_MISSILE_SHIP
                    : name.Contains("miss") ? SpaceObjectType.MISSILE_SHIP
                    : name.Contains("mother") ? SpaceObjectType.MOTHER_SHIP
                    : SpaceObjectType.LASER_SHIP;
                return prefabs.ships[type];
            }

            /// <summary>
            /// Zero degrees points along +x, and angles run counterclockwise.
            /// </summary>
            public static Vector2 Direction(float degrees) => new Vector2(Mathf.Cos(degrees * Mathf.Deg2Rad), Mathf.Sin(degrees * Mathf.Deg2Rad));

            /// <summary>The side of the map a field name points to: top, right, bottom, left or a
            /// corner, also as the initials of MissionTest (spawnT, spawnRT ...).</summary>
            private Vector2 Direction(string fieldName)
            {
                var name = fieldName.ToLowerInvariant();
                // The initials are the case-kept remainder after "spawn", so "spawnRT" gives "RT".
                // Words in the lowercased name decide first; initials are consulted after them.
                var initials = fieldName.StartsWith("spawn") ? fieldName.Substring(5) : string.Empty;
                float x = name.Contains("right") || initials.Contains("R") ? 1 : name.Contains("left") || initials.Contains("L") ? -1 : 0;
                // For "spawnRT": x = 1 from R, and with no top or bottom word y = 1 from T, so the
                // result normalizes to (0.707, 0.707).
                float y = name.Contains("top") ? 1 : name.Contains("bottom") || name.Contains("botton") ? -1 : initials.Contains("T") ? 1 : initials.Contains("B") ? -1 : 0;
                var direction = new Vector2(x, y);
                // With no side found, the direction falls back to 25 degrees plus 50 per earlier
                // use of otherCount, which moves that shared counter on.
                return direction == Vector2.zero ? Direction(otherCount++ * 50 + 25) : direction.normalized;
            }

            public SpawnPoint Spawn(string name, Type type, Vector2 position)
            {
                var go = Obj(name, root, position);
                // Turns the spawn so its up axis points from its position toward the origin.
                go.transform.rotation = Quaternion.LookRotation(Vector3.forward, -position);
                var spawn = (SpawnPoint)go.AddComponent(type);
                spawn.radius = 2;
                // Each spawn's ship comes from its own name through ShipPrefab.
                spawn.ship = ShipPrefab(name.ToLowerInvariant());
                if (spawn is WarpSpawnPoint warp)
                {
                    // Three warp points: the spawn's origin and 3 units to each side.
                    warp.warpPoints = new[] { Vector3.zero, new Vector3(3, 0, 0), new Vector3(-3, 0, 0) };
                    warp.Set("warpContainerPrefab", prefabs.warpContainer);
                }
                return spawn;
            }

            private ShipPath Path(string name)
            {
                var path = Obj(name, root).Add<ShipPath>();
                // The first path lies at y = -8, the second at 0 and the third at 8. Each runs
                // from x = -35 to 35, with its middle point 6 units higher.
                float y = 8 * pathCount++ - 8;
                path.wayPoints = new[] { new Vector3(-35, y, 0), new Vector3(0, y + 6, 0), new Vector3(35, y, 0) };
                path.Set("line", path.gameObject.Add<LineRenderer>());
                return path;
            }

            /// <summary>A one-off node trigger; a second trigger of the same side lies further out.</summary>
            private CircleAreaNodeTrigger2D Trigger(string name)
            {
                // For example, "mapCenterTrigger" contains "center", so it lands at (0, 12). A
                // side name without a side word goes through Direction and moves otherCount on.
                var distance = name.EndsWith("_2") ? 20 : 12;
                var direction = name.ToLowerInvariant().Contains("center") ? Vector2.up : Direction(name);
                var trigger = Obj(name, root, direction * distance).Add<CircleAreaNodeTrigger2D>();
                trigger.radius = 3;
                trigger.oneOff = true;
                trigger.Set("m_isTrigger", true).Set("updateDelta", 0.5f);
                return trigger;
            }

            public T Add<T>(string descriptionKey, bool main = true) where T : ObjectiveBase
            {
                // Each objective gets its own object under Objectives, named after its type. It is
                // appended in call order, which becomes its order on the mission.
                var objective = Obj(typeof(T).Name, objectivesRoot).Add<T>();
                objective.descriptionKey = descriptionKey;
                objective.isMain = main;
                objective.reward = 1;
                objectives.Add(objective);
                return objective;
            }

            public ResourceObjective Resource(int count) => Add<ResourceObjective>("OBJ_RESOURCE").Set("targetResourceCount", count);

            public BuildObjective Build(SpaceObjectType type, int count, bool main = true) =>
                Add<BuildObjective>("OBJ_BUILD", main).Set("targetStructureType", type).Set("targetQuantity", count);

            public SurviveForTimeObjective SurviveFor(float seconds, bool main = true) => Add<SurviveForTimeObjective>("OBJ_SURVIVE", main).Set("timer", seconds);

            /// <summary>
            /// Takes the escorted ship that FillFields placed in the named field.
            /// </summary>
            public void Convoy(string field) => Add<ConvoyTheShipObjective>("OBJ_CONVOY").Set("escortedShip", Field<EscortedShip>(field));

            public void Convoys(int count)
            {
                // Reads the fields convoyShip_1 up to convoyShip_count.
                for (int i = 1; i <= count; i++) Convoy("convoyShip_" + i);
            }

            public void DestroyConvoy(string field) => Add<DestroyConvoyObjective>("OBJ_DESTROY_CONVOY").Set("enemyConvoyShip", Field<EscortedShip>(field));

            /// <summary>One composite main objective made of the given ones, which are then no
            /// longer objectives of the mission themselves.</summary>
            public void All(params ObjectiveBase[] parts)
            {
                // The parts' objects stay under Objectives. In Mission_5_2, for instance, only the
                // composite remains in the list, holding the resource and build objectives.
                foreach (var part in parts) objectives.Remove(part);
                Add<CompositeObjective>("OBJ_ALL").Set("objectives", parts);
            }

            /// <summary>A wave of laser ships from its own spawn point, announced by a map signal.</summary>
            public EnemyWave Wave(int index)
            {
                // Index 0 lies at 45 degrees and index 1 at 135 degrees, 40 units out; the signal
                // and the spawn share that position.
                var position = Direction(index * 90 + 45) * SPAWN_DISTANCE;
                var wave = Obj("Wave" + index, root).Add<EnemyWave>();
                wave.delay = 5;
                wave.signals = new[] { Obj("Signal" + index, root, position).Add<MapSignal>() };
                wave.enemiesData = new[]
                {
                    new EnemySpawnData
                    {
                        spawnPoint = Spawn("waveSpawn" + index, typeof(SpawnPoint), position),
                        enemyShip = (EnemyAttackSpaceshipBehaviour)prefabs.ships[SpaceObjectType.LASER_SHIP],
                        count = new DifficultyInt(2, 3, 4),
                        delay = 1,
                        spawnDelta = 0.5f
                    }
                };
                return wave;
            }
        }
    }
}
