/*
 * Sends groups of fighters at the player on a timer, picking a random box-collider area for each
 * group. Initialize turns the colliders into SpawnArea records once; OnConfigurationSet restarts
 * the spawn loop. Each tick, SpawnFighters chooses one start point, one facing and one ship type
 * for the whole group, then places the members in an arrow formation. Group size grows with
 * TimePassed. After 30 seconds, half the groups may use the hard ship. lastSpawnPosition carries
 * over between ticks so that successive groups start apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class FighterEnemySpawnConfiguration : SystemConfiguration
    {
        public float delay;
        public float frequency;
        /// <summary>
        /// Base group size before any time-based increase.
        /// </summary>
        public int amount;
        /// <summary>
        /// Added once for every amountIncreaseFrequency seconds elapsed; see GetEnemiesToSpawn.
        /// </summary>
        public int amountIncrease;
        public float amountIncreaseFrequency;
        public AiShipConfiguration<AttackRunAiConfiguration> mediumShip;
        /// <summary>
        /// May be null; in that case only mediumShip is used.
        /// </summary>
        public AiShipConfiguration<AttackRunAiConfiguration> hardShip;
        public LootDrop enemyShipLootDrop;
        public Faction enemyFaction;
    }

    [DisallowMultipleComponent]
    public class FighterEnemySpawn : AbstractSystem<FighterEnemySpawnConfiguration>
    {
        /// <summary>
        /// Their bounds are read once, in InitSpawnAreas, so later collider moves are not
        /// reflected.
        /// </summary>
        public List<BoxCollider> areas;
        private readonly List<SpawnArea> spawnAreas = new List<SpawnArea>();
        /// <summary>
        /// Seconds each fighter lives, given to its Lifespan component.
        /// </summary>
        private static readonly float ENEMY_SHIP_LIFESPAN = 15.0f;
        /// <summary>
        /// Starts at Vector3.zero, so the first group is kept at least 2 units from the origin when
        /// a retry allows it.
        /// </summary>
        private Vector3 lastSpawnPosition;
        private Coroutine spawnCoroutine;
        private int fightersSpawned;

        protected override void Initialize() {
            InitSpawnAreas();
        }

        protected override void OnConfigurationSet() {
            if (spawnCoroutine != null) {
                StopCoroutine(spawnCoroutine);
            }

            spawnCoroutine = StartCoroutine(StartSpawn());
        }

        /// <summary>
        /// Bounds are world-space axis-aligned boxes, so a rotated collider yields a box that
        /// encloses it.
        /// </summary>
        private void InitSpawnAreas() {
            foreach (var area in areas) {
                var bounds = area.bounds;
                spawnAreas.Add(
                    new SpawnArea() {
                        Center = bounds.center,
                        Extents = bounds.extents,
                        Collider = area
                    }
                );
            }
        }

        private IEnumerator StartSpawn() {
            yield return new WaitForSeconds(Configuration.delay);

            while (true) {
                SpawnFighters(RandomSpawnArea());
                yield return new WaitForSeconds(Configuration.frequency);
            }
        }

        private SpawnArea RandomSpawnArea() {
            // An empty areas list would make this index throw.
            return spawnAreas[Random.Range(0, spawnAreas.Count)];
        }

        private int GetEnemiesToSpawn() {
            // Whole steps elapsed. For example, TimePassed 45 with a frequency of 20 gives 2
            // steps; amount 2 plus 2 × 1 gives 4 fighters. The result must be at least 1, since
            // SpawnFighters indexes spawnedFighters[0].
            var increaseTimes = (int)(TimePassed() / Configuration.amountIncreaseFrequency);
            return Configuration.amount + (increaseTimes * Configuration.amountIncrease);
        }

        /// <summary>
        /// Random.value lies in [0, 1], so past 30 seconds the hard ship is picked about half the
        /// time.
        /// </summary>
        public AiShipConfiguration<AttackRunAiConfiguration> GetEnemyToSpawn(SpawnArea spawnArea) {
            AiShipConfiguration<AttackRunAiConfiguration> enemyToSpawn;
            // if the time passed > 0:30, approximately after the user has passed the sample
            if (Configuration.hardShip != null && TimePassed() > 30f && Random.value > 0.5) {
                enemyToSpawn = Configuration.hardShip;
            }
            else {
                enemyToSpawn = Configuration.mediumShip;
            }
            return enemyToSpawn;
        }

        /// <summary>
        /// The whole group shares one start point, rotation and ship type; member i gets its slot
        /// from SpawnLogic.ArrowFormationPosition.
        /// </summary>
        private void SpawnFighters(SpawnArea spawnArea) {
            var enemiesToSpawn = GetEnemiesToSpawn();
            var spawnedFighters = new List<Ship>();
            var startingPosition = GetEnemyStartingPosition(spawnArea);
            var spawnRotation = GetEnemyStartingRotation(spawnArea, startingPosition);
            var enemyToSpawn = GetEnemyToSpawn(spawnArea);
            for (var i = 0; i < enemiesToSpawn; i++) {
                spawnedFighters.Add(
                    SpawnFighter(
                        enemyToSpawn,
                        SpawnLogic.ArrowFormationPosition(startingPosition, i),
                        spawnRotation
                    )
                );
            }

            // get leader fighter spawned for offscreen indicator!
            spawnedFighters[0].gameObject.AddComponent<OffScreenIndicatorComponent>();

            // add enemy loot to one of the ships spawned inside the group
            spawnedFighters[Random.Range(0, spawnedFighters.Count)].gameObject.AddComponent<OnDeadDropLootComponent>().lootDrop = Configuration.enemyShipLootDrop;

            // A running total across all groups.
            fightersSpawned += spawnedFighters.Count;
            // Events are raised after the indicator and loot components are attached, so listeners
            // see the finished fighters.
            foreach (var spawnedFighter in spawnedFighters) {
                SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData() {
                    archetype = enemyToSpawn.prefab,
                    spawnedUnit = spawnedFighter.gameObject
                });
            }
        }

        /// <summary>
        /// Components are attached before UnitLogic.Initialize, matching the other spawners.
        /// </summary>
        private Ship SpawnFighter(AiShipConfiguration<AttackRunAiConfiguration> configuration, Vector3 position, Quaternion rotation) {
            var spawnedFighter = Instantiate(configuration.prefab, position, rotation);
            spawnedFighter.loadout = configuration.loadout;
            spawnedFighter.gameObject.AddComponent<AttackRunAiComponent>().configuration = configuration.aiConfiguration;
            spawnedFighter.gameObject.AddComponent<Lifespan>().lifespan = ENEMY_SHIP_LIFESPAN;
            spawnedFighter.gameObject.AddComponent<FactionComponent>().faction = Configuration.enemyFaction;
            UnitLogic.Initialize(spawnedFighter);
            return spawnedFighter;
        }

        private Vector3 GetTargetPosition(SpawnArea spawnArea) {
            Vector3 targetPosition = Vector3.zero;

            if (GameHelper.PlayerComponents.Count > 0) {
                targetPosition = GameHelper.PlayerComponents[0].transform.position;
                targetPosition.y = spawnArea.Center.y; // align to the same plane as the AI
            }

            return targetPosition;
        }

        /// <summary>
        /// Picks a random point in the area, retrying while it lies within 2 units of the previous
        /// group's start. The fifth try breaks out before the distance check, so it is accepted
        /// whatever its distance.
        /// </summary>
        private Vector3 GetEnemyStartingPosition(SpawnArea spawnArea) {
            // fighters need to be at this distance from each other when spawned/moved
            var minDist = 2;
            var recalculateLimit = 5;
            var iterations = 0;
            var extents = spawnArea.Extents;
            Vector3 calculatedPosition;
            Vector3 distance;

            // autocalculated v3 may end up being in range of the enemy ship that was just spawned,
            // We need a local variable forging the enemy minimum distance from each other to make a less-tight swarm
            do {
                calculatedPosition = spawnArea.Center + new Vector3(Random.Range(-extents.x, extents.x) ,0, Random.Range(-extents.z, extents.z));
                iterations++;
                if (iterations >= recalculateLimit) break;
                distance = lastSpawnPosition - calculatedPosition;
            }  while (Mathf.Abs(distance.magnitude) < minDist);
            // Stored so that the next call keeps its distance from this group.
            lastSpawnPosition = calculatedPosition;

            return calculatedPosition;
        }

        private Quaternion GetEnemyStartingRotation(SpawnArea spawnArea, Vector3 startingPosition) {
            // Every member gets this yaw toward the player's flattened position, so the group
            // faces the player together.
            return Quaternion.Euler(0, GameUtils.YawToTarget(startingPosition, GetTargetPosition(spawnArea)), 0);
        }
    }
}
