/*
 * Builds every prefab and data record of the game in code when a Prefabs is constructed, and keeps
 * them in public lists, a dictionary and fields for other code to read. The constructor runs the
 * builders in a fixed order. The explosion comes first because Space gives it to every space
 * object. Shells come before the structures and ships that arm themselves with them, and the first
 * enemy ships fill the ships dictionary that the mothership's hangars read. Body, Space, Line and
 * Weapon are the shared building blocks, and Data turns per-level costs and prefabs into an
 * ObjectData appended to objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Host.Builder;

namespace Host
{
    /// <summary>
    /// The game's prefabs and object data, built in code with plain values. Art is blank: sprites,
    /// textures and clips are empty placeholders.
    /// </summary>
    public class Prefabs
    {
        /// <summary>The layer of ships; the game names its other layers in Game.</summary>
        public const int SHIPS_LAYER = 11;

        /// <summary>
        /// One ObjectData per call to Data, in build order: structures first, then ships, convoys
        /// and the retranslator, then the asteroid. Structures relies on that order when it reads
        /// the energy station back with Last.
        /// </summary>
        public readonly List<ObjectData> objects = new List<ObjectData>();
        /// <summary>
        /// Mixed prefabs kept only through their base class: the enemy laser shell, the repair
        /// drone, four circles, the torus and the two linkers.
        /// </summary>
        public readonly List<BaseBehaviour> factory = new List<BaseBehaviour>();
        /// <summary>
        /// Filled only through Enemy in Ships and keyed by each ship's ObjectType; a repeated type
        /// would replace the earlier entry.
        /// </summary>
        public readonly Dictionary<SpaceObjectType, BaseSpaceshipBehaviour> ships = new Dictionary<SpaceObjectType, BaseSpaceshipBehaviour>();
        public readonly List<AbilityData> abilities = new List<AbilityData>();
        public readonly List<ResourceObject> asteroids = new List<ResourceObject>();

        public ExplosionEffect explosion;
        public EnergyStation station;
        public EscortedShip allyConvoy, enemyConvoy;
        public SelectableSpaceObject retranslator;
        public WarpContainer warpContainer;
        public SpawnNest nest;
        public ObjectBar healthBar;
        public ProcessBar processBar;
        public LevelIcon levelIcon;

        /// <summary>
        /// Shell prefabs set by Shells and read by the turret and ship builders; they are null
        /// until Shells has run.
        /// </summary>
        private ShellBehaviour impulseLaser, railgunShell, enemyLaser, heavyLaser, antiShipMissile, empMissile, antiNodeMissile, kamikazeBomb;

        public Prefabs()
        {
            // Built before anything else because Space hands explosion to every space object as
            // its destroyEffectPrefab.
            var boom = Engine.Prefab("Explosion");
            explosion = boom.Add<ExplosionEffect>().Set("particles", Particles(boom.transform));
            boom.Serialized();
            // Shells must run before Structures and Ships, which pass the shell fields to their
            // weapons.
            Shells();
            Structures();
            Ships();
            Others();
            Abilities();
            Bars();
        }

        private static ParticleSystem Particles(Transform parent)
        {
            return Obj("Particles", parent).Add<ParticleSystem>();
        }

        /// <summary>
        /// Shared body for visible objects: a sprite, a CircleArea2D of the given radius and,
        /// unless collider is false, a trigger CircleCollider2D of the same radius. Missiles pass
        /// false.
        /// </summary>
        private static GameObject Body(string name, float radius, int layer, bool collider = true)
        {
            var go = Engine.Prefab(name);
            go.layer = layer;
            go.Add<SpriteRenderer>();
            go.Add<CircleArea2D>().radius = radius;
            if (collider)
            {
                var circle = go.Add<CircleCollider2D>();
                circle.radius = radius;
                circle.isTrigger = true;
            }
            return go;
        }

        /// <summary>
        /// Adds the space-object component and fills the fields that all space objects share.
        /// Health becomes a DifficultyFloat of 70, 100 and 130 percent, so 60 gives 42, 60 and 78.
        /// m_area takes whatever AreaBase2D component go already carries.
        /// </summary>
        private T Space<T>(GameObject go, SpaceObjectType type, Allegiance allegiance, float health) where T : SpaceObjectBehaviour
        {
            var so = go.Add<T>();
            so.allegiance = allegiance;
            so.Set("objectType", type).Set("maxHealth", new DifficultyFloat(health * 0.7f, health, health * 1.3f))
                .Set("m_area", go.GetComponent<AreaBase2D>()).Set("destroyEffectPrefab", explosion);
            return so;
        }

        /// <summary>
        /// Adds a LineRenderer and a TiledRenderer that points at it; the linkers later fetch that
        /// TiledRenderer with GetComponent.
        /// </summary>
        private static LineRenderer Line(GameObject go)
        {
            var line = go.Add<LineRenderer>();
            go.Add<TiledRenderer>().Set("renderer", line);
            return line;
        }

        /// <summary>
        /// Turns (minerals, energy, prefab) tuples into one ObjectData whose levels keep the tuple
        /// order, so the first tuple is level 1. The name key is the enum name of the type, and the
        /// description key appends _DESC to it.
        /// </summary>
        private void Data(SpaceObjectType type, SpaceObjectCategoty category, ResearchType research, params (int minerals, int energy, SpaceObjectBehaviour prefab)[] levels)
        {
            var data = new ObjectData
            {
                nameKey = type.ToString(),
                descriptionKey = type + "_DESC",
                researchRequired = research,
                smallIcon = new Sprite(),
                bigIcon = new Sprite(),
                category = category,
                objectType = type,
                levels = new List<ObjectLevelData>()
            };
            foreach (var (minerals, energy, prefab) in levels)
            {
                // The first level's energy builds the structure, the later ones upgrade it.
                var faster = data.levels.Count == 0 ? ResearchType.FAST_BUILDING : ResearchType.FAST_UPGRADE;
                // Each cost pairs a base value with reduced values and the research tied to each.
                // For minerals 150 and energy 8 on a later level, the energy is 8, or 4 with
                // FAST_UPGRADE, and the recycle reward is 75, 112 with RECYCLE_75 or 150 with
                // RECYCLE_FULL.
                data.levels.Add(new ObjectLevelData
                {
                    mineralsRequired = minerals,
                    energyRequired = RInt(energy, (energy / 2, faster)),
                    recycleReward = RInt(minerals / 2, (minerals * 3 / 4, ResearchType.RECYCLE_75), (minerals, ResearchType.RECYCLE_FULL)),
                    objectPrefab = prefab
                });
            }
            objects.Add(data);
        }

        private void Shells()
        {
            // Laser-style shells: a line made by Line plus particles. A lifeTime of 0, as the two
            // enemy lasers pass, leaves that field unset.
            ShellBehaviour Beam<T>(string name, float damage, float lifeTime) where T : ShellBehaviour
            {
                var go = Engine.Prefab(name);
                var shell = go.Add<T>();
                shell.damagePower = damage;
                shell.Set("laserLine", Line(go));
                if (lifeTime > 0) shell.Set("lifeTime", lifeTime);
                shell.Set("ps", Particles(go.transform));
                go.Serialized();
                return shell;
            }

            impulseLaser = Beam<ShellImpulseLaser>("ImpulseLaserShell", 10, 0.1f);
            railgunShell = Beam<ShellRailgun>("RailgunShell", 25, 0.1f);
            enemyLaser = Beam<ShellEnemyLaser>("EnemyLaserShell", 4, 0);
            heavyLaser = Beam<ShellHeavyEnemyLaser>("HeavyLaserShell", 3, 0);

            // Homing missile shells share every flight setting and differ only in damage, blast
            // radius and the missile object type. Each gets a body without a collider on the ships
            // layer, and a space object with no type or side and 5 base health, which the shell
            // keeps as missleObject.
            ShellBehaviour Missile<TShell, TObject>(string name, float damage, float radius) where TShell : MissleBase where TObject : MissleSpaceObject
            {
                var go = Body(name, 0.2f, SHIPS_LAYER, false);
                var shell = go.Add<TShell>();
                shell.damagePower = damage;
                shell.startSpeed = 2;
                shell.maxSpeed = 8;
                shell.acceleration = 4;
                shell.angularSpeed = 270;
                shell.detonationTime = 5;
                shell.detonationDistance = 0.3f;
                shell.damgeRadius = radius;
                shell.retargetSqrRadius = 100;
                shell.rotateToTarget = true;
                shell.dissoveTime = 0.5f;
                var missile = Space<TObject>(go, SpaceObjectType.NONE, Allegiance.NONE, 5);
                missile.Set("missleShell", shell);
                var trail = Obj("Trail", go.transform);
                trail.Add<TrailRendererTiling>().Set("trail", trail.Add<TrailRenderer>());
                // damageFunction falls linearly from 1 at the start of the curve to 0.2 at its
                // end.
                shell.Set("damageFunction", AnimationCurve.Linear(0, 1, 1, 0.2f)).Set("missleBodyRenderer", go.GetComponent<SpriteRenderer>())
                    .Set("trail", trail.GetComponent<TrailRendererTiling>()).Set("missleObject", missile);
                go.Serialized();
                return shell;
            }

            antiShipMissile = Missile<ShellMissleAntiShip, MissleSpaceObject>("AntiShipMissile", 20, 1.5f);
            // The EMP missile is the shell that the missile launcher's swap feature switches to.
            empMissile = Missile<ShellEmpMissleAntiShip, MissleSpaceObject>("EmpMissile", 10, 2.5f).Set("effectDuration", 3f);
            antiNodeMissile = Missile<ShellMissleAntiNode, EnemyMissleSpaceObject>("AntiNodeMissile", 15, 1f);

            // The kamikaze bomb has no body and no space object. It is a bare shell with 40
            // damage, a squared damage radius of 9 and the explosion prefab.
            var bomb = Engine.Prefab("KamikazeBomb").Add<KamikazeBombShell>();
            bomb.damagePower = 40;
            bomb.damgeSqrRadius = 9;
            bomb.Set("damageFunction", AnimationCurve.Linear(0, 1, 1, 0.3f)).Set("explosionPrefab", explosion);
            kamikazeBomb = bomb;

            // Of all the shells, only the enemy laser also goes into factory.
            factory.Add(enemyLaser);
        }

        /// <summary>
        /// Adds a weapon of type T to go with a damage multiplier of 1. Turret then replaces the
        /// cooldown and the multiplier with per-level values.
        /// </summary>
        private T Weapon<T>(GameObject go, ShellBehaviour shell, float coolDown) where T : Weapon
        {
            var weapon = go.Add<T>();
            weapon.shell = shell;
            weapon.coolDownTimer = coolDown;
            weapon.damageMultiplier = 1;
            return weapon;
        }

        /// <summary>A node of one level: a body that can be dragged while unplaced, with the upgrade
        /// feature when it has more levels.</summary>
        private T Node<T>(SpaceObjectType type, int level, float health, bool upgradable, System.Action<T, int> configure) where T : NodeBehaviour
        {
            // Each prefab is named by type and level, such as ENERGY_STATION_2, and every node
            // starts on the not-built layer.
            var go = Body(type + "_" + level, 0.5f, Game.NOT_BUILDED_LAYER);
            go.Add<Rigidbody2D>().isKinematic = true;
            var anchor = go.Add<AnchorPointBehaviour>();
            anchor.LocalPosition = new Vector3(0, 0.8f, 0);
            // Health rises by half the base for each level: an energy station with 150 has 150,
            // 225 and 300 at levels 1 to 3, before Space spreads each value over the three
            // difficulty values.
            var node = Space<T>(go, type, Allegiance.ALLY, health * (1 + 0.5f * (level - 1)));
            node.uiAnchorPoint = anchor;
            if (upgradable)
            {
                var upgrade = go.Add<NodeUpgradeFeature>();
                upgrade.research = ResearchType.UPGRADE;
                upgrade.processType = ProcessType.UPGRADING;
            }
            // configure runs after the shared components exist and before Serialized, so a
            // structure's own settings are added last.
            configure?.Invoke(node, level);
            go.Serialized();
            return node;
        }

        /// <summary>A structure with one prefab a level; a level costs (minerals, energy).</summary>
        private void Structure<T>(SpaceObjectType type, SpaceObjectCategoty category, ResearchType research, float health,
            (int minerals, int energy)[] costs, System.Action<T, int> configure = null) where T : NodeBehaviour
        {
            // Every level's prefab is built here, numbered from 1, and ToArray makes the nodes
            // before Data reads them. A structure with a single cost gets no upgrade feature.
            Data(type, category, research, costs.Select((cost, i) =>
                (cost.minerals, cost.energy, (SpaceObjectBehaviour)Node(type, i + 1, health, costs.Length > 1, configure))).ToArray());
        }

        /// <summary>A turret whose weapon fires faster, harder and further with each level.</summary>
        private void Turret<T, TWeapon>(SpaceObjectType type, ResearchType research, ShellBehaviour shell, float coolDown, float min, float max,
            (int minerals, int energy)[] costs, System.Action<T, int> configure = null) where T : WeaponStructure where TWeapon : Weapon
        {
            // Every turret has 60 base health and spends one energy per shot. The cooldown is
            // divided by 1 plus 0.25 per extra level, the damage multiplier gains 0.5 per extra
            // level, and the maximum range is max plus the level. A laser at level 3 fires every
            // 0.67 seconds at double damage, out to 9.
            Structure<T>(type, SpaceObjectCategoty.STRUCTURE_WEAPON, research, 60, costs, (turret, level) =>
            {
                turret.weapon = Weapon<TWeapon>(turret.gameObject, shell, coolDown / (1 + 0.25f * (level - 1)));
                turret.weapon.damageMultiplier = 1 + 0.5f * (level - 1);
                turret.energyPerShot = 1;
                turret.Set("minShotDistance", min).Set("maxShotDistance", max + level);
                configure?.Invoke(turret, level);
            });
        }

        private void Structures()
        {
            const SpaceObjectCategoty ENERGY = SpaceObjectCategoty.STRUCTURE_ENERGY;
            // A station's capacity is 20 per level, and it makes energy equal to its level once
            // per second. Every level also carries the repair drone feature, which needs the drone
            // research.
            Structure<EnergyStation>(SpaceObjectType.ENERGY_STATION, ENERGY, ResearchType.NONE, 150, new[] { (100, 5), (150, 8), (200, 10) }, (s, level) =>
            {
                var drone = s.gameObject.Add<RepairDroneFeature>();
                drone.research = ResearchType.REPAIR_DRONE;
                drone.processType = ProcessType.REPAIR_DRONE_BUILDING;
                drone.energyCost = 3;
                drone.mineralsCost = 40;
                s.Set("m_capacity", 20f * level);
                s.energyProducingCooldown = 1;
                s.energyPerProductionCycle = level;
            });
            // Structure has just appended the station's ObjectData, so Last returns it, and
            // levels[0] is its level-1 prefab.
            station = (EnergyStation)objects.Last().levels[0].objectPrefab;
            Structure<EnergyRelay>(SpaceObjectType.ENERGY_RELAY, ENERGY, ResearchType.NONE, 50, new[] { (30, 2), (50, 3) });
            Structure<EnergyStore>(SpaceObjectType.ENERGY_STORE, ENERGY, ResearchType.ENERGY_STORE, 80, new[] { (80, 4), (120, 6) }, (s, level) =>
            {
                s.Set("m_capacity", 50f * level);
                s.accumulatePerCycle = level;
                s.cooldown = 1;
            });
            Structure<Miner>(SpaceObjectType.MINER, ENERGY, ResearchType.NONE, 60, new[] { (50, 3), (80, 5), (120, 7) }, (m, level) =>
            {
                m.energyPerCycle = 1;
                m.mineralsProductionCooldown = 2;
                m.mineralsPerCycle = 10 * level;
            });
            // Repair stations and shields make no links, so they take no energy to build.
            Structure<RepairStation>(SpaceObjectType.REPAIR_STATION, ENERGY, ResearchType.NONE, 80, new[] { (70, 0), (100, 0) });
            Structure<Shield>(SpaceObjectType.SHIELD, ENERGY, ResearchType.NONE, 300, new[] { (60, 0), (90, 0) });

            Turret<Laser, Weapon>(SpaceObjectType.LASER, ResearchType.LASER_TURRET, impulseLaser, 1, 0, 6, new[] { (60, 3), (90, 5), (130, 7) });
            Turret<Railgun, Weapon>(SpaceObjectType.IMPULSE_GUN, ResearchType.RAILGUN_TURRET, railgunShell, 3, 2, 10, new[] { (90, 5), (130, 7) });
            // The launcher's missiles detonate after 4 plus the level, and its swap feature
            // switches the shell to the EMP missile for 3 energy and 50 minerals.
            Turret<MissleLouncher, MissileWeapon>(SpaceObjectType.MISSLE_LOUNCHER, ResearchType.MISSILE_TURRET, antiShipMissile, 4, 2, 12, new[] { (100, 5), (150, 8) }, (t, level) =>
            {
                ((MissileWeapon)t.weapon).detonationTimer = 4 + level;
                var swap = t.gameObject.Add<SwapWeaponShellFeature>().Set("weapon", t.weapon).Set("shell", empMissile);
                swap.research = ResearchType.EMP_MISSILE;
                swap.processType = ProcessType.MISSILE_SWAPPING;
                swap.energyCost = 3;
                swap.mineralsCost = 50;
            });
        }

        /// <summary>
        /// Every ship shares a body of radius 0.4 on the ships layer and turns at 180.
        /// </summary>
        private T Ship<T>(SpaceObjectType type, Allegiance allegiance, float health, float speed) where T : BaseSpaceshipBehaviour
        {
            var ship = Space<T>(Body(type.ToString(), 0.4f, SHIPS_LAYER), type, allegiance, health);
            ship.speed = speed;
            ship.angularSpeed = 180;
            return ship;
        }

        /// <summary>
        /// The attack range is stored squared, and ships converge at 80 percent of it: a range of 4
        /// gives 16 and 3.2.
        /// </summary>
        private T Attacker<T, TWeapon>(SpaceObjectType type, Allegiance allegiance, float health, float speed, ShellBehaviour shell, float coolDown, float range)
            where T : AttackSpaceshipBehaviour where TWeapon : Weapon
        {
            var ship = Ship<T>(type, allegiance, health, speed);
            ship.weapon = Weapon<TWeapon>(ship.gameObject, shell, coolDown);
            ship.attackSqrDistance = range * range;
            ship.moveErrorDistance = 0.3f;
            ship.convergenceDistance = range * 0.8f;
            ship.targerRandomSqrDistance = 1;
            return ship;
        }

        private void Ships()
        {
            // Serializes the ship, registers it by type in ships and adds its ObjectData. The
            // reward goes in as the single level's minerals, so Data also derives a recycle reward
            // from it.
            void Enemy(BaseSpaceshipBehaviour ship, int reward)
            {
                ship.gameObject.Serialized();
                ships[ship.ObjectType] = ship;
                Data(ship.ObjectType, SpaceObjectCategoty.SPACESHIP, ResearchType.NONE, (reward, 0, ship));
            }

            Enemy(Attacker<EnemyAttackSpaceshipBehaviour, SpaceShipLaser>(SpaceObjectType.LASER_SHIP, Allegiance.ENEMY, 30, 3, enemyLaser, 1.5f, 4), 10);
            Enemy(Attacker<EnemyAttackSpaceshipBehaviour, SpaceShipLaser>(SpaceObjectType.SMALL_LASER_SHIP, Allegiance.ENEMY, 15, 4, enemyLaser, 1, 3), 5);
            // The kamikaze ship's weapon has no cooldown and a range of 1, so its attack distance
            // squared is 1.
            Enemy(Attacker<KamikazeSpaceship, KamikazeBombWeapon>(SpaceObjectType.KAMIKAZE_SHIP, Allegiance.ENEMY, 15, 4, kamikazeBomb, 0, 1), 5);
            Enemy(Attacker<EnemyAttackSpaceshipBehaviour, MissileWeapon>(SpaceObjectType.MISSILE_SHIP, Allegiance.ENEMY, 40, 2, antiNodeMissile, 5, 8), 15);

            // Heavy ships use Attacker with the enemy side and a fixed speed of 1.5, then set
            // acceleration 1 and a squared acceleration threshold of 1.
            HeavySpaceshipBehaviour Heavy<T, TWeapon>(SpaceObjectType type, float health, ShellBehaviour shell, float coolDown, float range)
                where T : HeavySpaceshipBehaviour where TWeapon : Weapon
            {
                var ship = Attacker<T, TWeapon>(type, Allegiance.ENEMY, health, 1.5f, shell, coolDown, range);
                ship.acceleration = 1;
                ship.accelerationSqrDistanceThreshold = 1;
                return ship;
            }

            var heavyLaserShip = Heavy<HeavySpaceshipBehaviour, HeavyLaserWeapon>(SpaceObjectType.HEAVY_LASER_SHIP, 150, heavyLaser, 0.1f, 5);
            heavyLaserShip.weapon.Set("attackSectorWidthSqr", 4f);
            Enemy(heavyLaserShip, 30);

            var heavyMissileShip = Heavy<HeavySpaceshipBehaviour, MLRSWeapon>(SpaceObjectType.HEAVY_MISSILE_SHIP, 120, antiNodeMissile, 8, 10);
            heavyMissileShip.weapon.Set("missilesPerLaunch", 4u).Set("singleLaunchCooldown", 0.3f);
            Enemy(heavyMissileShip, 30);

            // The mothership's hangars read SMALL_LASER_SHIP from ships, so the mothership has to
            // be built after that entry exists.
            var mother = Heavy<EnemyMothership, SpaceShipLaser>(SpaceObjectType.MOTHER_SHIP, 400, enemyLaser, 1, 6);
            var spawns = new SpawnPoint[2];
            for (int i = 0; i < spawns.Length; i++)
            {
                // Two hangars sit one unit to the left and right of the mothership's centre, and
                // each spawns the small laser ship.
                spawns[i] = Obj("Hangar" + i, mother.transform, new Vector2(i == 0 ? -1 : 1, 0)).Add<SpawnPoint>();
                spawns[i].ship = ships[SpaceObjectType.SMALL_LASER_SHIP];
                spawns[i].radius = 1;
            }
            mother.Set("spawnPoints", spawns).Set("spawnSqrDistance", 225f).Set("spawnCount", 3).Set("spawnPerCycle", 2).Set("spawnCycleDelta", 5f);
            Enemy(mother, 60);

            var allyLaser = Attacker<AllyAttackSpaceshipBehaviour, Weapon>(SpaceObjectType.ALLY_LASER_SHIP, Allegiance.ALLY, 40, 3, impulseLaser, 1, 4);
            // The ally laser ship also goes through Enemy, so it is stored in ships and objects
            // with a reward of 0.
            Enemy(allyLaser, 0);

            // Both convoys share 200 base health, speed 1.5 and acceleration 1, and get an
            // ObjectData with zero costs. They differ only in type and side.
            EscortedShip Convoy(SpaceObjectType type, Allegiance allegiance)
            {
                var ship = Ship<EscortedShip>(type, allegiance, 200, 1.5f);
                ship.acceleration = 1;
                ship.gameObject.Serialized();
                Data(type, SpaceObjectCategoty.SPACESHIP, ResearchType.NONE, (0, 0, ship));
                return ship;
            }
            allyConvoy = Convoy(SpaceObjectType.ALLY_TRANSPORT_SHIP, Allegiance.ALLY);
            enemyConvoy = Convoy(SpaceObjectType.CARGO_SHIP, Allegiance.ENEMY);

            // The retranslator is a plain selectable object with radius 0.6 on the built layer and
            // 200 base health. Its ObjectData has no category.
            retranslator = Space<SelectableSpaceObject>(Body("Retranslator", 0.6f, Game.BUILDED_LAYER), SpaceObjectType.RETRANSLATOR, Allegiance.ALLY, 200);
            retranslator.gameObject.Serialized();
            Data(SpaceObjectType.RETRANSLATOR, SpaceObjectCategoty.NONE, ResearchType.NONE, (0, 0, retranslator));

            // The repair drone has no type, no side and no ObjectData; other code can reach it
            // only through factory.
            var drone = Ship<RepairDrone>(SpaceObjectType.NONE, Allegiance.NONE, 20, 3);
            drone.acceleration = 2;
            drone.repairPerSecond = 5;
            drone.gameObject.Serialized();
            factory.Add(drone);
        }

        private void Others()
        {
            // The two asteroid prefabs differ in resource count, 300 or 600, and in prefab ID, 1
            // or 2. Each has four child parts for its visibility animator and two resource points
            // one unit to either side.
            for (int i = 0; i < 2; i++)
            {
                var go = Body("Asteroid" + i, 0.8f, Game.BUILDED_LAYER);
                var asteroid = Space<ResourceObject>(go, SpaceObjectType.RESOURCE_ASTEROID, Allegiance.NONE, 1000);
                asteroid.resourceType = ResourceType.MINERAL;
                var parts = new GameObject[4];
                for (int p = 0; p < parts.Length; p++) parts[p] = Obj("Part" + p, go.transform);
                var animator = go.Add<ObjectsVisibilityProgressAnimator>();
                animator.objects = parts;
                asteroid.ResourcePoints = new[]
                {
                    new ResourcePoint { LocalPosition = new Vector3(-1, 0, 0), resourceObject = asteroid },
                    new ResourcePoint { LocalPosition = new Vector3(1, 0, 0), resourceObject = asteroid }
                };
                asteroid.Set("progressAnimator", animator).Set("m_initialResourceCount", 300 * (i + 1))
                    .Set("m_resourceCount", 300 * (i + 1)).Set("m_prefabID", i + 1);
                go.Serialized();
                asteroids.Add(asteroid);
            }
            // Only the first asteroid backs the ObjectData; the second one can be reached only
            // through asteroids.
            Data(SpaceObjectType.RESOURCE_ASTEROID, SpaceObjectCategoty.RESOURCE, ResearchType.NONE, (0, 0, asteroids[0]));

            // Every circle draws through a LineRenderer wrapped in a TiledRenderer, with a tile of
            // 1.
            Circle CircleOf<T>(string name) where T : Circle
            {
                var go = Engine.Prefab(name);
                var circle = go.Add<T>();
                circle.lineRenderer = go.Add<LineRenderer>();
                circle.Set("tileRenderer", go.Add<TiledRenderer>().Set("renderer", circle.lineRenderer)).Set("tile", 1f);
                return circle;
            }
            factory.Add(CircleOf<Circle>("Circle"));
            factory.Add(CircleOf<LinkCircle>("LinkCircle"));
            factory.Add(CircleOf<ResourceCircle>("ResourceCircle"));
            factory.Add(CircleOf<AttackCircle>("AttackCircle"));

            var torus = Engine.Prefab("Torus");
            // The torus prefab is a Torus2D with 32 sides, drawn in white through its own
            // MeshFilter.
            factory.Add(torus.Add<Torus2D>().Set("meshFilter", torus.Add<MeshFilter>()).Set("sides", 32).Set("color", Color.white));

            var nodeLink = Engine.Prefab("NodeLinker");
            var linker = nodeLink.Add<NodeLinker>();
            linker.lineRenderer = Line(nodeLink);
            linker.boxCollider = nodeLink.Add<BoxCollider2D>();
            linker.boxCollider.isTrigger = true;
            linker.rigidbody = nodeLink.Add<Rigidbody2D>();
            // The TiledRenderer comes from Line. The node linker uses white by default, a light
            // blue when highlighted and red on collision.
            linker.Set("tiledRenderer", nodeLink.GetComponent<TiledRenderer>()).Set("tile", 1f)
                .Set("dottedTexture", new Texture2D()).Set("defaultTexture", new Texture2D())
                .Set("defaultColor", Color.white).Set("highlightedColor", new Color(0.5f, 0.8f, 1f)).Set("collisionColor", Color.red);
            factory.Add(linker);

            var resourceLink = Engine.Prefab("ResourceLinker");
            var resourceLinker = resourceLink.Add<ResourceLinker>();
            resourceLinker.lineRenderer = Line(resourceLink);
            resourceLinker.Set("tiledRenderer", resourceLink.GetComponent<TiledRenderer>()).Set("tile", 1f)
                .Set("dottedTexture", new Texture2D()).Set("defaultTexture", new Texture2D())
                .Set("mineralObject", Obj("Mineral", resourceLink.transform, false));
            factory.Add(resourceLinker);

            warpContainer = Engine.Prefab("WarpContainer").Add<WarpContainer>();

            // The enemy spawn nest is a body of radius 1 on the ships layer. It spawns 2, 3 or 4
            // by difficulty, starting as soon as it exists.
            nest = Space<SpawnNest>(Body("SpawnNest", 1, SHIPS_LAYER), SpaceObjectType.NONE, Allegiance.ENEMY, 300);
            nest.Set("count", new DifficultyInt(2, 3, 4)).Set("spawnAtStart", true);
        }

        private void Abilities()
        {
            // Each ability makes a trigger area prefab of radius 3 that updates every 0.5, and a
            // phantom prefab on the abilities layer that creates that area. The cooldown is stored
            // only in the AbilityData.
            void Ability<T>(AbilityType type, ResearchType research, float coolDown, System.Action<T> configure) where T : AreaOfEffect
            {
                var area = Engine.Prefab(type + "Area").Add<T>();
                area.radius = 3;
                area.Set("m_isTrigger", true).Set("updateDelta", 0.5f);
                // Only durable areas get a lifetime of 10; configure runs afterwards, so it can
                // still change it.
                if (area is DurableAreaOfEffect) area.Set("lifeTime", 10f);
                configure(area);
                area.gameObject.Serialized();

                var phantomObject = Engine.Prefab(type + "Phantom");
                phantomObject.layer = Game.ABILITIES_LAYER;
                phantomObject.Add<CircleCollider2D>().radius = 1;
                var phantom = phantomObject.Add<Phantom>();
                phantom.creatingArea = area;
                abilities.Add(new AbilityData { type = type, researchRequired = research, icon = new Sprite(), coolDown = coolDown, phantom = phantom });
            }

            Ability<RepairEffect>(AbilityType.REPAIR, ResearchType.REPAIR_AREA_ABILITY, 30, a => a.repairPercent = 0.3f);
            Ability<EnergizeEffect>(AbilityType.ENERGIZE, ResearchType.ENERGY_AREA_ABILITY, 30, a => a.energyPerPeriod = 1);
            // Both time abilities share LocalTimeScaleEffect and differ only in the multiplier, 2
            // to speed up and 0.5 to slow down.
            Ability<LocalTimeScaleEffect>(AbilityType.SPEED_UP_TIME, ResearchType.TIME_BOOST_ABILITY, 40, a => a.multiplier = 2);
            Ability<LocalTimeScaleEffect>(AbilityType.SLOW_DOWN_TIME, ResearchType.TIME_SLOW_ABILITY, 40, a => a.multiplier = 0.5f);
            Ability<DamageOverTimeEffect>(AbilityType.DAMAGE, ResearchType.DAMAGE_AREA_ABILITY, 45, a => a.damagePerPeriod = 5);
        }

        private void Bars()
        {
            // Each bar is a root object with its bar component and a child Fill sprite, which the
            // bar holds as fill.
            var health = Engine.Prefab("HealthBar");
            healthBar = health.Add<ObjectBar>().Set("fill", Obj("Fill", health.transform).Add<SpriteRenderer>());

            var process = Engine.Prefab("ProcessBar");
            processBar = process.Add<ProcessBar>();
            processBar.Set("fill", Obj("Fill", process.transform).Add<SpriteRenderer>());

            var icon = Engine.Prefab("LevelIcon");
            levelIcon = icon.Add<LevelIcon>();
            levelIcon.uiAnchorPoint = icon.Add<AnchorPointBehaviour>();
            // Three level sprites, one for each level count used by the three-level structures
            // above.
            levelIcon.levelSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
            levelIcon.Set("image", Obj("Image", icon.transform).Add<UnityEngine.UI.Image>());
        }
    }
}
