/*
 * Spawns asteroids at random points in a randomly chosen spawn area and aims them at the first
 * player, once at least one area and one player are registered. Each Update checks the start delay
 * and the spacing since the last spawn, then spawns a batch whose size grows with every full
 * elapsed minute. Each asteroid is drawn from the easy or hard pool and given a faction, a
 * velocity toward the player at the area's height, a random spin and possibly a loot drop. It is
 * then announced on the event bus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class AsteroidSpawnSystemConfiguration : ISystemConfiguration
    {
        /// <summary>
        /// Normalized clock time before which nothing spawns.
        /// </summary>
        public float delay;
        /// <summary>
        /// Minimum normalized time between the last spawned asteroid and the next batch.
        /// </summary>
        public float frequency;
        /// <summary>
        /// Before this normalized time only easy asteroids are picked.
        /// </summary>
        public float hardAsteroidMinTime;
        [Range(0, 1)]
        public float hardAsteroidMaxChance;
        public float minLinearSpeed;
        public float maxLinearSpeed;
        /// <summary>
        /// Asteroids per batch per full elapsed minute; see GetAsteroidsToSpawn.
        /// </summary>
        public float amountMultiplier;
        public Faction asteroidFaction;
        public Asteroid[] easyAsteroids;
        public Asteroid[] hardAsteroids;
        public LootDrop easyLootDrop;
        /// <summary>
        /// Percent thresholds against a roll of 1 to 99; see SetReward for how hard and easy
        /// interact.
        /// </summary>
        public int easyLootDropChance;
        public LootDrop hardLootDrop;
        public int hardLootDropChance;
    }
    
    public class AsteroidSpawnSystem : System<AsteroidSpawnSystemConfiguration>
    {
        private readonly List<AsteroidSpawnAreaComponent> spawnAreaComponents;
        private readonly List<PlayerComponent> playerComponents;

        private int asteroidsSpawned;
        private float lastSpawnTime;
        private Vector3 lastSpawnPosition;

        public AsteroidSpawnSystem(AsteroidSpawnSystemConfiguration configuration) : base(configuration)
        {
            spawnAreaComponents = new List<AsteroidSpawnAreaComponent>();
            playerComponents = new List<PlayerComponent>();

            asteroidsSpawned = 0;
            // float.MinValue plus any frequency stays far below the clock, so the spacing check
            // passes for the first batch.
            lastSpawnTime = float.MinValue;
            // The first spawn is spaced against the origin.
            lastSpawnPosition = Vector3.zero;
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            ProcessComponents(
                () => AddComponent(component, spawnAreaComponents),
                () => AddComponent(component, playerComponents));
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            ProcessComponents(
                () => RemoveComponent(component, spawnAreaComponents),
                () => RemoveComponent(component, playerComponents));
        }

        public override void Update()
        {
            if (spawnAreaComponents.Count > 0 && playerComponents.Count > 0)
            {
                AsteroidSpawnAreaComponent spawnAreaComponent = GetAsteroidSpawnArea();
            
                // The whole batch is spawned within this one Update, so batch members are not
                // spaced in time.
                if (Configuration.delay < Clock.GetNormalizedTime() &&
                    lastSpawnTime + Configuration.frequency < Clock.GetNormalizedTime()) // don't spawn too many at the same time
                {  
                    // The area is chosen once per Update, so a batch shares one spawn area.
                    int asteroidsToSpawn = GetAsteroidsToSpawn();
                
                    for (int i = 0; i < asteroidsToSpawn; i++)
                    {
                        SpawnAsteroid(spawnAreaComponent);
                    }
                }
            }
        }

        private AsteroidSpawnAreaComponent GetAsteroidSpawnArea()
        {
            return spawnAreaComponents[UnityEngine.Random.Range(0, spawnAreaComponents.Count)];
        }

        private int GetAsteroidsToSpawn()
        {
            // Example: at 130 s with multiplier 1.5, floor(130/60) = 2, and 2 * 1.5 = 3 asteroids.
            // Under 60 s the product is 0, so Max raises it to 1.
            return (int)Mathf.Max(Mathf.Floor(Clock.GetNormalizedTime() / 60f) * Configuration.amountMultiplier, 1);
        }

        public Asteroid GetAsteroidToSpawn(AsteroidSpawnAreaComponent spawnAreaComponent)
        {
            Asteroid asteroidToSpawn;

            // Each pool needs at least one entry; Random.Range(0, 0) returns 0 and indexing an
            // empty array throws.
            if (Clock.GetNormalizedTime() < Configuration.hardAsteroidMinTime)
            {
                asteroidToSpawn = Configuration.easyAsteroids[
                    UnityEngine.Random.Range(0, Configuration.easyAsteroids.Length)];
            }
            else if (UnityEngine.Random.Range(0f, 1f) <= Configuration.hardAsteroidMaxChance)
            {
                asteroidToSpawn = Configuration.hardAsteroids[
                    UnityEngine.Random.Range(0, Configuration.hardAsteroids.Length)];
            }
            else
            {
                asteroidToSpawn = Configuration.easyAsteroids[
                    UnityEngine.Random.Range(0, Configuration.easyAsteroids.Length)];
            }

            return asteroidToSpawn;
        }

        private void SpawnAsteroid(AsteroidSpawnAreaComponent spawnAreaComponent)
        {
            Asteroid asteroidToSpawn = GetAsteroidToSpawn(spawnAreaComponent);
            Asteroid spawnedAsteroid = UnityEngine.Object.Instantiate(asteroidToSpawn,
                GetAsteroidStartingPosition(spawnAreaComponent),
                GetAsteroidStartingRotation(spawnAreaComponent));
            // The faction is added to the spawned instance at runtime, not taken from the prefab.
            spawnedAsteroid.gameObject.AddComponent<FactionComponent>().faction = Configuration.asteroidFaction;

            SetAsteroidVelocity(spawnedAsteroid, spawnAreaComponent);
            SetReward(spawnedAsteroid);
        
            asteroidsSpawned++;
            // Updated per asteroid, so the frequency gap is measured from the last asteroid of the
            // batch.
            lastSpawnTime = Clock.GetNormalizedTime();
            
            // archetype is the prefab that was picked; spawnedUnit is the new instance.
            SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData
            {
                archetype = asteroidToSpawn,
                spawnedUnit = spawnedAsteroid.gameObject
            });
        }

        private void SetAsteroidVelocity(Asteroid asteroid, AsteroidSpawnAreaComponent spawnAreaComponent)
        {
            // Speed is uniform between min and max along the straight line from the spawn point to
            // the player, flattened to the area's height; the spin is up to ±25 on each axis.
            asteroid.GetMovementComponent().linearVelocity = GameUtils.DirectionToTarget(asteroid.transform.position,
                GetTargetPosition(spawnAreaComponent)) * UnityEngine.Random.Range(Configuration.minLinearSpeed, Configuration.maxLinearSpeed);
        
            asteroid.GetMovementComponent().angularVelocity = new Vector3(
                UnityEngine.Random.Range(-25f, 25f),
                UnityEngine.Random.Range(-25f, 25f),
                UnityEngine.Random.Range(-25f, 25f));
        }

        private void SetReward(Asteroid asteroid)
        {
            // Random.Range with ints excludes the upper bound, giving 1 to 99. Hard is tested
            // first: with hard 10 and easy 30, rolls 1–10 give hard loot, 11–30 give easy loot,
            // and the rest give none.
            int randomLootDrop = UnityEngine.Random.Range(1, 100);
            if (randomLootDrop <= Configuration.hardLootDropChance)
            {
                asteroid.gameObject.AddComponent<LootDropComponent>().lootDrop = Configuration.hardLootDrop;
            }
            else if (randomLootDrop <= Configuration.easyLootDropChance)
            {
                asteroid.gameObject.AddComponent<LootDropComponent>().lootDrop = Configuration.easyLootDrop;
            }
        }

        private Vector3 GetTargetPosition(AsteroidSpawnAreaComponent asteroidSpawnAreaComponent)
        {
            Vector3 targetPosition = Vector3.zero;

            // With no player the target is the origin; Update only spawns while a player is
            // registered.
            if (playerComponents.Count > 0)
            {
                targetPosition = playerComponents[0].transform.position;
                // Keeping the area's y makes asteroids travel in the spawn plane rather than
                // toward the player's height.
                targetPosition.y = asteroidSpawnAreaComponent.transform.position.y;
            }

            return targetPosition;
        }

        /// <summary>
        /// Draws at most three points within center ± extents on x and z. A draw closer than 0.65
        /// to the previous spawn point is redrawn, but the third draw is accepted without a check
        /// because the loop breaks before testing it.
        /// </summary>
        private Vector3 GetAsteroidStartingPosition(AsteroidSpawnAreaComponent spawnAreaComponent)
        {
            float minSpawnDistance = 0.65f;
            int tries = 3;
            int currentTries = 0;

            Vector3 extents = spawnAreaComponent.extents;
            Vector3 startingPosition;
            Vector3 newToLastVector;
            do
            {
                startingPosition = spawnAreaComponent.center + new Vector3(
                    UnityEngine.Random.Range(-extents.x, extents.x),
                    0,
                    UnityEngine.Random.Range(-extents.z, extents.z));

                currentTries++;
                if (currentTries >= tries)
                {
                    break;
                }

                newToLastVector = lastSpawnPosition - startingPosition;
            } while (Mathf.Abs(newToLastVector.magnitude) < minSpawnDistance);

            // Remembered across batches, so spacing also applies between the last asteroid of one
            // batch and the first of the next.
            lastSpawnPosition = startingPosition;
            return startingPosition;
        }

        private Quaternion GetAsteroidStartingRotation(AsteroidSpawnAreaComponent spawnAreaComponent)
        {
            // Random starting orientation on all three axes.
            return Quaternion.Euler(
                UnityEngine.Random.Range(-180f, 180f),
                UnityEngine.Random.Range(-180f, 180f),
                UnityEngine.Random.Range(-180f, 180f));
        }
    }
}
