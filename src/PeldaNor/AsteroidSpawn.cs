/*
 * Spawns asteroids on a timer inside box-shaped areas and sends them toward the player. Assigning
 * a configuration starts one coroutine, replacing any earlier one. The coroutine waits the
 * configured delay and then, every frequency seconds, picks a random area and spawns a batch. The
 * batch size and the share of hard asteroids grow with the seconds since that configuration was
 * set. Each asteroid gets a start point spaced from the previous spawn, a random rotation, a
 * velocity toward the first player, a faction and an optional loot drop, and is then announced on
 * the system event bus.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using MEC;

namespace PeldaNor
{
    public class AsteroidSpawnConfiguration : SystemConfiguration
    {
        public float delay;
        public float frequency;
        public float hardAsteroidMinTime;
        /// <summary>
        /// A probability from 0 to 1, compared against Random.Range(0f, 1f), that a spawn after
        /// hardAsteroidMinTime uses a hard prefab.
        /// </summary>
        public float hardAsteroidMaxChance;
        public float minLinearSpeed;
        public float maxLinearSpeed;
        public float amountMultiplier;
        public Faction asteroidFaction;
        public Asteroid[] easyAsteroids;
        public Asteroid[] hardAsteroids;
        public LootDrop easyLootDrop;
        /// <summary>
        /// The loot chances are cumulative percent thresholds checked against a single roll; see
        /// SetReward for how hard and easy share one roll.
        /// </summary>
        public int easyLootDropChance;
        public LootDrop hardLootDrop;
        public int hardLootDropChance;
    }

    [DisallowMultipleComponent]
    public class AsteroidSpawn : AbstractSystem<AsteroidSpawnConfiguration>
    {
        public List<BoxCollider> areas;

        /// <summary>
        /// Bounds are copied once in Initialize, so moving or resizing a collider later does not
        /// change where asteroids appear.
        /// </summary>
        private readonly List<SpawnArea> spawnAreas = new List<SpawnArea>();
        /// <summary>
        /// Starts at the origin, so the first spacing check measures distance from Vector3.zero.
        /// </summary>
        private Vector3 lastSpawnPosition;
        private Coroutine spawnCoroutine;
        private int asteroidsSpawned;

        protected override void Initialize()
        {
            InitSpawnAreas();
        }

        protected override void OnConfigurationSet()
        {
            // Stopping the running loop first means that replacing the configuration leaves
            // exactly one spawn coroutine alive.
            if(spawnCoroutine != null)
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
            // The delay counts toward TimePassed, because the clock started when the configuration
            // was assigned.
            yield return new WaitForSeconds(Configuration.delay);

            while (true)
            {                
                // Every asteroid in one batch uses the same area.
                SpawnArea selectedArea = RandomSpawnArea();

                int spawnAmount = GetAsteroidsToSpawn();
                
                for (int i = 0; i < spawnAmount; i++)
                {
                    SpawnAsteroid(selectedArea);
                }

                yield return new WaitForSeconds(Configuration.frequency);
            }
        }

        private SpawnArea RandomSpawnArea()
        {
            // With no registered areas, Random.Range(0, 0) returns 0 and indexing the empty list
            // throws.
            return spawnAreas[UnityEngine.Random.Range(0, spawnAreas.Count)];
        }

        // Difficulty increases with time passed by
        private int GetAsteroidsToSpawn()
        {
            // Whole elapsed minutes times amountMultiplier, with a minimum of 1 and the fraction
            // dropped by the cast. For example, 150 s with multiplier 2 gives floor(2.5)*2 = 4,
            // and 30 s gives 0, raised to 1.
            return (int)Mathf.Max(Mathf.Floor(TimePassed() / 60f) * Configuration.amountMultiplier, 1);
        }

        private Asteroid GetAsteroidToSpawn(SpawnArea spawn)
        {
            Asteroid asteroidToInstantiate;

            // Before hardAsteroidMinTime only easy prefabs are picked; after it, each spawn
            // independently picks a hard prefab with probability hardAsteroidMaxChance.
            if (TimePassed() < Configuration.hardAsteroidMinTime)
            {
                asteroidToInstantiate = Configuration
                         .easyAsteroids[UnityEngine.Random.Range(0, Configuration.easyAsteroids.Length)];
            }
            else
            {
                if (UnityEngine.Random.Range(0f, 1f) <= Configuration.hardAsteroidMaxChance)
                {
                    asteroidToInstantiate = Configuration
                         .hardAsteroids[UnityEngine.Random.Range(0, Configuration.hardAsteroids.Length)];
                }
                else
                {
                    asteroidToInstantiate = Configuration
                         .easyAsteroids[UnityEngine.Random.Range(0, Configuration.easyAsteroids.Length)];
                }
            }

            return asteroidToInstantiate;
        }

        private void SpawnAsteroid(SpawnArea spawnArea)
        {
            Asteroid archetype = GetAsteroidToSpawn(spawnArea);
            // The position is chosen first because the velocity set below is aimed from the
            // instance's transform position.
            Asteroid asteroid = Instantiate(archetype, GetAsteroidStartingPosition(spawnArea),
                GetAsteroidStartingRotation());

            asteroid.gameObject.AddComponent<FactionComponent>().faction = Configuration.asteroidFaction;
            SetAsteroidVelocity(asteroid, spawnArea);
            SetReward(asteroid);

            asteroidsSpawned++;
            // Listeners receive both the prefab and the live instance, after the velocity and
            // reward are already set.
            Context.SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData
            {
                archetype = archetype,
                spawnedUnit = asteroid.gameObject
            });
        }

        private void SetAsteroidVelocity(Asteroid asteroid, SpawnArea spawnArea)
        {
            // Unit direction from the spawn point to the target, scaled by a uniform speed in
            // [minLinearSpeed, maxLinearSpeed].
            asteroid.GetMovementComponent().linearVelocity = GameUtils
                .DirectionToTarget(asteroid.transform.position, GetTargetPosition(spawnArea)) * UnityEngine.Random
                .Range(Configuration.minLinearSpeed, Configuration.maxLinearSpeed);

            // Each axis spins at a random rate between -25 and 25.
            asteroid.GetMovementComponent().angularVelocity = new Vector3(UnityEngine.Random.Range(-25f, 25f),
                UnityEngine.Random.Range(-25f, 25f), UnityEngine.Random.Range(-25f, 25f));
        }

        private void SetReward(Asteroid asteroid)
        {
            // The integer Range excludes its upper bound, so the roll is 1 to 99. Hard is checked
            // first. With hard 10 and easy 40, rolls 1–10 give hard loot, 11–40 give easy loot,
            // and the rest give none.
            int random = UnityEngine.Random.Range(1, 100);
            if (random <= Configuration.hardLootDropChance)
            {
                asteroid.gameObject.AddComponent<OnDeadDropLootComponent>().lootDrop = Configuration.hardLootDrop;
                return;
            }

            if (random <= Configuration.easyLootDropChance)
            {
                asteroid.gameObject.AddComponent<OnDeadDropLootComponent>().lootDrop = Configuration.easyLootDrop;
            }
        }

        private Vector3 GetTargetPosition(SpawnArea spawnArea)
        {
            var targetPosition = Vector3.zero;

            // With no players the asteroids head for the world origin.
            if (GameHelper.PlayerComponents.Count > 0)
            {
                targetPosition = GameHelper.PlayerComponents[0].transform.position;
                // Keep spawn plane not to follow player
                targetPosition.y = spawnArea.Center.y;
            }

            return targetPosition;
        }

        private Vector3 GetAsteroidStartingPosition(SpawnArea spawnArea)
        {
            // Up to three candidate points are tried so that consecutive asteroids are not closer
            // than this distance.
            float minDistanceBetweenAsteroids = 0.65f;
            var maxAttempts = 3;
            int attempts = 0;

            var extents = spawnArea.Extents;
            Vector3 startingPosition;
            float distanceToLastSpawnedAsteroid;

            do
            {
                startingPosition = spawnArea.Center + new Vector3(
                                       UnityEngine.Random.Range(-extents.x, extents.x), 0.0f,
                                       UnityEngine.Random.Range(-extents.z, extents.z));

                attempts++;

                // The final attempt is returned without a distance check, so after three tries the
                // point may still be too close.
                if (attempts >= maxAttempts)
                {
                    break;
                }

                var distanceToLastSpawnedAsteroidVector = lastSpawnPosition - startingPosition;
                distanceToLastSpawnedAsteroid = distanceToLastSpawnedAsteroidVector.magnitude;

            } while (Mathf.Abs(distanceToLastSpawnedAsteroid) < minDistanceBetweenAsteroids);

            lastSpawnPosition = startingPosition;

            return startingPosition;
        }

        private Quaternion GetAsteroidStartingRotation()
        {
            var minRotationAngle = -180.0f;
            var maxRotationAngle = 180.0f;

            // Each Euler angle is drawn uniformly from -180 to 180 degrees.
            return Quaternion.Euler(UnityEngine.Random.Range(minRotationAngle, maxRotationAngle),
                       UnityEngine.Random.Range(minRotationAngle, maxRotationAngle),
                       UnityEngine.Random.Range(minRotationAngle, maxRotationAngle));
        }

        #endregion
    }
}
