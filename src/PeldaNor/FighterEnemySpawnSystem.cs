/*
 * Spawns waves of enemy fighters that grow over time, sending each wave from a random spawn area
 * in an arrow formation aimed at the first player. Update starts a wave only when there is at
 * least one spawn area and one player, the configured delay has passed and frequency seconds have
 * gone by since the last wave. Within a wave every ship uses the same configuration, origin and
 * facing. The first ship gets an off-screen indicator and one random ship carries the loot drop.
 * Each fighter is also given a fixed lifespan. lastSpawnPosition is carried between waves so that
 * consecutive wave origins tend to stay apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor {
    public class FighterEnemySpawnSystemConfiguration : ISystemConfiguration {
        public float delay;
        public float frequency;
        public int amount;
        public int amountIncrease;
        public float amountIncreaseFrequency;
        public AiShipConfiguration<AttackRunAiConfiguration>
        mediumShip; // attackRunAiConfiguration should be declared and inserted before targetShip is set
        public AiShipConfiguration<AttackRunAiConfiguration>
        hardShip; // attackRunAiConfiguration should be declared and inserted before targetShip is set
        public LootDrop enemyShipLootDrop;
        public Faction enemyFaction;
    }

    public class FighterEnemySpawnSystem : System<FighterEnemySpawnSystemConfiguration> {
        /// <summary>
        /// Every fighter gets this lifespan, in the same units as LifespanComponent.lifespan.
        /// </summary>
        private static readonly float ENEMY_SHIP_LIFESPAN = 15;

        private readonly List<FighterEnemySpawnAreaComponent> spawnAreaComponents;
        private readonly List<PlayerComponent> playerComponents;

        private int enemiesSpawned;
        private float lastSpawnTime;
        /// <summary>
        /// Origin of the previous wave; it starts at the world origin, so the first wave also
        /// avoids points near zero.
        /// </summary>
        private Vector3 lastSpawnPosition; // not the best system, could be better

        public FighterEnemySpawnSystem(FighterEnemySpawnSystemConfiguration configuration) : base(configuration) {
            spawnAreaComponents = new List<FighterEnemySpawnAreaComponent>();
            playerComponents = new List<PlayerComponent>();
            enemiesSpawned = 0;
            // Starting far in the past means the frequency check cannot hold back the first wave.
            lastSpawnTime = float.MinValue;
            lastSpawnPosition = Vector3.zero;
        }

        public override void OnComponentRegistered(SystemComponent component) {
            ProcessComponents(
                () => AddComponent(component, spawnAreaComponents),
                () => AddComponent(component, playerComponents)
            );
        }

        public override void OnComponentUnregistered(SystemComponent component) {
            ProcessComponents(
                () => RemoveComponent(component, spawnAreaComponents),
                () => RemoveComponent(component, playerComponents)
            );
        }

        public override void Update() {
            if (spawnAreaComponents.Count > 0 &&
                playerComponents.Count > 0 &&
                Configuration.delay < Clock.GetNormalizedTime() &&
                lastSpawnTime + Configuration.frequency < Clock.GetNormalizedTime()) {
                SpawnFighters(GetRandomSpawnArea());
            }
        }

        private FighterEnemySpawnAreaComponent GetRandomSpawnArea() {
            return spawnAreaComponents[UnityEngine.Random.Range(0, spawnAreaComponents.Count)];
        }

        private int GetEnemiesToSpawn() {
            // The division is truncated to whole steps; at time 65 with amountIncreaseFrequency 30
            // there are 2 increases, so amount 3 and amountIncrease 2 give 3 + 2 * 2 = 7 ships.
            int amountIncreases = (int) (Clock.GetNormalizedTime() / Configuration.amountIncreaseFrequency);
            return Configuration.amount + (amountIncreases * Configuration.amountIncrease);
        }

        public AiShipConfiguration<AttackRunAiConfiguration> GetEnemyToSpawn(FighterEnemySpawnAreaComponent spawnAreaComponent) {
            AiShipConfiguration<AttackRunAiConfiguration> enemyToSpawn = null;
            // The hard ship is only possible once normalized time passes 30 and a hard
            // configuration exists, and even then it is picked about half the time; otherwise the
            // medium ship is used.
            if (Configuration.hardShip != null && Clock.GetNormalizedTime() > 30 && UnityEngine.Random.value > 0.5f) {
                enemyToSpawn = Configuration.hardShip;
            } else {
                enemyToSpawn = Configuration.mediumShip;
            }
            return enemyToSpawn;
        }

        private void SpawnFighters(FighterEnemySpawnAreaComponent spawnAreaComponent) {
            // The wave must contain at least one ship, because the indicator and loot steps below
            // index into the list.
            int enemiesToSpawn = GetEnemiesToSpawn();
            List<Ship> spawnedEnemies = new List<Ship>();
            // Origin and facing are computed once, so every ship in the wave shares the same
            // rotation and differs only by its formation index.
            Vector3 startingPosition = GetEnemyStartingPosition(spawnAreaComponent);
            Quaternion startingRotation = GetEnemyStartingRotation(spawnAreaComponent, startingPosition);
            AiShipConfiguration<AttackRunAiConfiguration> enemyToSpawn = GetEnemyToSpawn(spawnAreaComponent);
            for (int i = 0; i < enemiesToSpawn; ++i) {
                // Each ship's position is derived from the shared origin and its index i in the
                // wave.
                spawnedEnemies.Add(SpawnFighter(enemyToSpawn, SpawnLogic.ArrowFormationPosition(startingPosition, i), startingRotation));
            }

            // Notification
            spawnedEnemies[0].gameObject.AddComponent<OffScreenIndicatorComponent>();

            // Rewards Data
            spawnedEnemies[UnityEngine.Random.Range(0, spawnedEnemies.Count)].gameObject.AddComponent<LootDropComponent>().lootDrop = Configuration.enemyShipLootDrop;
            

            // enemiesSpawned counts individual ships, not waves.
            enemiesSpawned += spawnedEnemies.Count;
            lastSpawnTime = Clock.GetNormalizedTime();

            // Spawn events go out after the indicator and loot components are attached, so
            // listeners see the ships fully equipped; the archetype reported is the prefab.
            foreach (Ship ship in spawnedEnemies) {
                SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData {
                    archetype = enemyToSpawn.prefab,
                    spawnedUnit = ship.gameObject
                });
            }
        }

        private Ship SpawnFighter(AiShipConfiguration<AttackRunAiConfiguration> configuration, Vector3 position, Quaternion rotation) {
            Ship spawnedShip = UnityEngine.Object.Instantiate(configuration.prefab, position, rotation);
            spawnedShip.loadout = configuration.loadout;

            // All components are added before UnitLogic.Initialize runs on the ship.
            spawnedShip.gameObject.AddComponent<AttackRunAiComponent>().aiConfiguration = configuration.aiConfiguration;
            spawnedShip.gameObject.AddComponent<LifespanComponent>().lifespan = ENEMY_SHIP_LIFESPAN;
            spawnedShip.gameObject.AddComponent<FactionComponent>().faction = Configuration.enemyFaction;

            UnitLogic.Initialize(spawnedShip);
            return spawnedShip;
        }

        private Vector3 GetTargetPosition(FighterEnemySpawnAreaComponent spawnAreaComponent) {
            Vector3 targetPosition = Vector3.zero;
            if (playerComponents.Count > 0) {
                targetPosition = playerComponents[0].transform.position;
                targetPosition.y = spawnAreaComponent.transform.position.y;
            }
            return targetPosition;
        }

        private Vector3 GetEnemyStartingPosition(FighterEnemySpawnAreaComponent spawnAreaComponent) {
            // to be tweak
            float randomPositionMinimumDistance = 2;
            // A wave origin is picked at random from the area's extents and rejected if it lies
            // within 2 units of the previous origin.
            int maximumTries = 5;
            int triesCount = 0;

            Vector3 extents = spawnAreaComponent.extents;
            Vector3 startingPosition;
            Vector3 positionDistance;
            do {
                // The y offset is zero, so the origin stays at the area centre's height.
                startingPosition = spawnAreaComponent.center + new Vector3(
                    UnityEngine.Random.Range(-extents.x, extents.x),    // min and max extents both covered here
                    0,
                    UnityEngine.Random.Range(-extents.z, extents.z)
                );
                triesCount++;
                // The fifth candidate is accepted without checking its distance, so the loop draws
                // at most five points.
                if (triesCount >= maximumTries) { // endless loop check
                    break;
                }
                positionDistance = lastSpawnPosition - startingPosition;
            } while (Mathf.Abs(positionDistance.magnitude) < randomPositionMinimumDistance);

            // Stored so the next wave can keep its distance from this one.
            lastSpawnPosition = startingPosition;
            return startingPosition;
        }

        private Quaternion GetEnemyStartingRotation(FighterEnemySpawnAreaComponent spawnAreaComponent, Vector3 startingPosition) {
            // The yaw points from the wave origin toward the first player, with the player's
            // position lowered or raised to the spawn area's height.
            return Quaternion.Euler(0, GameUtils.YawToTarget(startingPosition, GetTargetPosition(spawnAreaComponent)), 0);
        }
    }
}
