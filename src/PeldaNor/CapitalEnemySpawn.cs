/*
 * Spawns waves of AI enemy ships inside box-shaped areas. A coroutine is restarted whenever a
 * configuration is assigned; it waits the delay and then repeats every frequency seconds. Each
 * wave prefers an area different from the previous wave's, grows by one ship per 45 seconds
 * elapsed, and mixes in hard ships later on. Every ship gets its loadout, AI settings, a fixed
 * lifespan, loot, a faction and an off-screen indicator before UnitLogic initializes it and the
 * spawn is announced on the system event bus.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace PeldaNor
{
    public class CapitalEnemySpawnConfiguration : SystemConfiguration
    {
        public float delay;
        public float frequency;
        public AiShipConfiguration<PassByDefenseAiConfiguration> mediumShip;
        public AiShipConfiguration<PassByDefenseAiConfiguration> hardShip;
        public LootDrop enemyShipLootDrop;
        public Faction enemyFaction;
    }

    [DisallowMultipleComponent]
    public class CapitalEnemySpawn : AbstractSystem<CapitalEnemySpawnConfiguration>
    {
        /// <summary>
        /// Seconds each spawned enemy ship lives, applied through its Lifespan component.
        /// </summary>
        private const float ENEMY_SHIP_LIFESPAN = 20f;

        public int CapitalShipsSpawned { get; private set; }
        public List<BoxCollider> areas;

        private readonly List<SpawnArea> spawnAreas = new List<SpawnArea>();
        private Vector3 lastSpawnPosition;
        /// <summary>
        /// Remembers the previous wave's area so the next wave can avoid reusing it.
        /// </summary>
        private SpawnArea lastSpawnArea;
        private Coroutine spawnCoroutine;

        protected override void Initialize()
        {
            // The list is published before it is filled; because it is the same instance,
            // GameHelper also sees the areas added next.
            GameHelper.CapitalSpawnAreas = spawnAreas;
            InitSpawnAreas();
        }

        protected override void OnConfigurationSet()
        {
            // Stopping the previous loop keeps exactly one spawn coroutine running after a
            // reconfiguration.
            if (spawnCoroutine != null)
            {
                StopCoroutine(spawnCoroutine);
            }

            spawnCoroutine = StartCoroutine(StartSpawn());
        }

        #region Initialize

        private void InitSpawnAreas()
        {
            foreach (BoxCollider boxCollider in areas)
            {
                Bounds bounds = boxCollider.bounds;
                spawnAreas.Add(new SpawnArea
                {
                    Center = bounds.center,
                    Extents = bounds.extents,
                    Collider = boxCollider
                });
            }
        }
        #endregion

        #region Spawn Logic

        private IEnumerator StartSpawn()
        {
            yield return new WaitForSeconds(Configuration.delay);

            while (true)
            {
                SpawnArea selectedArea = RandomSpawnArea();
                int spawnAmount = GetEnemiesToSpawn();

                for (int i = 0; i < spawnAmount; i++)
                {
                    SpawnEnemy(selectedArea);
                }

                yield return new WaitForSeconds(Configuration.frequency);
            }
        }

        private SpawnArea RandomSpawnArea()
        {
            // Up to eight draws are made to avoid repeating the last area. With a single area, all
            // draws match and that area is returned anyway.
            const int maxIterations = 8;
            int iterationsCount = 0;
            SpawnArea selection;
            do
            {
                selection = spawnAreas[UnityEngine.Random.Range(0, spawnAreas.Count)];
                iterationsCount++;
            } while (iterationsCount < maxIterations && lastSpawnArea == selection);

            lastSpawnArea = selection;
            return selection;
        }

        // Difficulty increases with time passed by
        private int GetEnemiesToSpawn()
        {
            // Whole 45-second intervals elapsed, with a minimum of 1. For example, 100 s gives
            // floor(2.22) = 2 ships per wave, and 20 s gives 0, raised to 1.
            return Mathf.RoundToInt(Mathf.Max(Mathf.Floor(TimePassed() / 45f), 1));
        }

        private AiShipConfiguration<PassByDefenseAiConfiguration> GetEnemyToSpawn()
        {
            AiShipConfiguration<PassByDefenseAiConfiguration> enemyToSpawn = null;

            // A hard ship is possible only if one is configured and more than 35 s have passed;
            // then it is a coin flip. Otherwise the medium ship is used.
            if (Configuration.hardShip != null && TimePassed() > 35f && UnityEngine.Random.value > .50f)
            {
                enemyToSpawn = Configuration.hardShip;
            }
            else
            {
                enemyToSpawn = Configuration.mediumShip;
            }

            return enemyToSpawn;
        }

        private void SpawnEnemy(SpawnArea spawnArea)
        {
            Vector3 shipStartingPosition = GetEnemyStartingPosition(spawnArea);
            AiShipConfiguration<PassByDefenseAiConfiguration> enemyToSpawn = GetEnemyToSpawn();
            // The ship is instantiated from the chosen configuration's prefab, facing along world
            // Z toward the player's side of the area.
            Ship enemy = Instantiate(enemyToSpawn.prefab, shipStartingPosition,
                                     GetEnemyStartingRotation(spawnArea, shipStartingPosition));

            enemy.loadout = enemyToSpawn.loadout;
            enemy.gameObject.AddComponent<PassByDefenseAiComponent>().configuration = enemyToSpawn.aiConfiguration;
            enemy.gameObject.AddComponent<Lifespan>().lifespan = ENEMY_SHIP_LIFESPAN;
            enemy.gameObject.AddComponent<OnDeadDropLootComponent>().lootDrop = Configuration.enemyShipLootDrop;
            enemy.gameObject.AddComponent<FactionComponent>().faction = Configuration.enemyFaction;
            enemy.gameObject.AddComponent<OffScreenIndicatorComponent>();
            // All runtime components are attached above, so they already exist when
            // UnitLogic.Initialize is called.
            UnitLogic.Initialize(enemy);

            CapitalShipsSpawned++;
            SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData
            {
                archetype = enemyToSpawn.prefab,
                spawnedUnit = enemy.gameObject
            });
        }

        private Vector3 GetTargetPosition(SpawnArea spawnArea)
        {
            var targetPosition = Vector3.zero;

            if (GameHelper.PlayerComponents.Count > 0)
            {
                // The target is flattened onto the area's height. With no players the origin is
                // used.
                targetPosition = GameHelper.PlayerComponents[0].transform.position;
                // Keep spawn plane not to follow player
                targetPosition.y = spawnArea.Center.y;
            }

            return targetPosition;
        }

        private Vector3 GetEnemyStartingPosition(SpawnArea spawnArea)
        {
            // Ships need wider spacing than asteroids, and up to five candidate points are tried.
            const float minDistanceBetweenShips = 2.65f;
            const int maxAttempts = 5;
            int attempts = 0;

            var extents = spawnArea.Extents;
            Vector3 startingPosition;
            float distanceToLastSpawnedShip;

            do
            {
                startingPosition = spawnArea.Center + new Vector3(
                                       UnityEngine.Random.Range(-extents.x, extents.x), 0.0f,
                                       UnityEngine.Random.Range(-extents.z, extents.z));

                attempts++;

                // The fifth attempt is returned unchecked, so the spacing is not guaranteed.
                if (attempts >= maxAttempts)
                {
                    break;
                }

                var distanceToLastSpawnedShipVector = lastSpawnPosition - startingPosition;
                distanceToLastSpawnedShip = distanceToLastSpawnedShipVector.magnitude;

            } while (Mathf.Abs(distanceToLastSpawnedShip) < minDistanceBetweenShips);

            lastSpawnPosition = startingPosition;

            return startingPosition;
        }

        private Quaternion GetEnemyStartingRotation(SpawnArea spawnArea, Vector3 startingPosition)
        {
            // The target is converted into the area collider's local space. A positive local Z
            // gives a world yaw of 0, otherwise 180.
            var newAngle = spawnArea.Collider.gameObject.transform.InverseTransformPoint(GetTargetPosition(spawnArea)).z > 0 ? 0 : 180;
            return Quaternion.Euler(0, newAngle, 0);
        }
        #endregion
    }
}
