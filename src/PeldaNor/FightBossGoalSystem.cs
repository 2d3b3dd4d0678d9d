/*
 * Spawns copies of a configured boss ship on a timer, reports the health of the latest copy for
 * the goal display, and declares the goal achieved once enough marked ships have died, which also
 * triggers the first player's jump drive. On registration it creates a throwaway copy far from
 * play, initializes it, publishes its starting health and destroys it, so the display has a value
 * before any real spawn. Update gates spawning on at least one spawn area, the configured delay
 * and the time since the last spawn, all measured on Clock's normalized time. Spawning has no cap
 * and repeats every frequency seconds until the goal is achieved. Each spawn overwrites
 * spawnedShipHealthComponent, which the damage and death handlers read, and the death handler's
 * count is what Update compares with targetsToDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor {
    public class FightBossGoalSystemConfiguration : ISystemConfiguration {
        public float delay;
        public float frequency;
        public AiShipConfiguration<SideAttackSwitchAiConfiguration>
            targetShip; // attackRunAiConfiguration should be declared and inserted before targetShip is set
        public Faction enemyFaction;
        public int targetsToDestroy;
    }

    public class FightBossGoalSystem : System<FightBossGoalSystemConfiguration> {
        private readonly List<CapitalEnemySpawnAreaComponent> spawnAreaComponents;
        private readonly List<PlayerComponent> playerComponents;

        private int targetsSpawned;
        private int targetsDestroyed;
        private bool goalAchieved;
        private float lastSpawnTime;

        private HealthComponent spawnedShipHealthComponent;

        public FightBossGoalSystem(FightBossGoalSystemConfiguration configuration) : base(configuration) {
            spawnAreaComponents = new List<CapitalEnemySpawnAreaComponent>();
            playerComponents = new List<PlayerComponent>();
            targetsSpawned = 0;
            targetsDestroyed = 0;
            goalAchieved = false;
            // float.MinValue plus any frequency stays far below any clock time, so the frequency
            // check never blocks the first spawn.
            lastSpawnTime = float.MinValue;
        }

        protected override void OnSystemRegistered() {
            SystemEventBus.HealthDamagedEvent.Subscribe(OnHealthDamaged);
            SystemEventBus.HealthDeadEvent.Subscribe(OnHealthDead);

            // The copy is initialized before its health is read, so the published values are the
            // ones initialization leaves behind.
            var spawnedUnit = UnityEngine.Object.Instantiate(Configuration.targetShip.prefab, new Vector3(1000, 1000, 1000), Quaternion.identity);
            spawnedUnit.loadout = Configuration.targetShip.loadout;
            UnitLogic.Initialize(spawnedUnit);
            var healthComponent = spawnedUnit.GetComponent<HealthComponent>();
            
            SystemEventBus.GoalTargetHealthUpdatedEvent.Invoke(new GoalTargetHealthUpdatedEventData {
                currentHealth = healthComponent.currentHealth,
                maxHealth = healthComponent.maxHealth
            });

            UnityEngine.Object.Destroy(spawnedUnit.gameObject);
        }

        public override void OnSystemUnRegistered() {
            SystemEventBus.HealthDamagedEvent.Unsubscribe(OnHealthDamaged);
            SystemEventBus.HealthDeadEvent.Unsubscribe(OnHealthDead);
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
            // Example: with delay 5 and frequency 20, the first spawn happens on the first Update
            // after time 5, and if that spawn lands at 5.1 the next one waits until time passes
            // 25.1.
            if (spawnAreaComponents.Count > 0 &&
                !goalAchieved &&
                Configuration.delay < Clock.GetNormalizedTime() &&
                lastSpawnTime + Configuration.frequency < Clock.GetNormalizedTime()) {
                    int enemiesToSpawn = GetEnemiesToSpawn();
                    for (int i = 0; i < enemiesToSpawn; ++i) {
                        SpawnEnemy(GetRandomSpawnArea());
                    }
            }

            // A player is required because its jump drive is triggered on success; with
            // targetsToDestroy at 0 the goal completes on the first Update that has a player.
            if (playerComponents.Count > 0 &&
                !goalAchieved &&
                targetsDestroyed >= Configuration.targetsToDestroy) {
                    GoalAchieved(playerComponents[0]);
            }
        }

        private CapitalEnemySpawnAreaComponent GetRandomSpawnArea() {
            // The int overload of Random.Range excludes its upper bound, so the index falls in 0
            // to Count - 1; Update only calls this when Count is above zero.
            return spawnAreaComponents[UnityEngine.Random.Range(0, spawnAreaComponents.Count)];
        }

        private int GetEnemiesToSpawn() {
            // Each spawn tick creates exactly one ship.
            return 1;
        }

        private void SpawnEnemy(CapitalEnemySpawnAreaComponent spawnAreaComponent) {
            Ship enemyToSpawn = Configuration.targetShip.prefab;
            Vector3 startingPosition = GetEnemyStartingPosition(enemyToSpawn, spawnAreaComponent);
            // Loadout and the added components are set before UnitLogic.Initialize runs on the
            // ship.
            Ship spawnedShip = UnityEngine.Object.Instantiate(enemyToSpawn, startingPosition, GetEnemyStartingRotation(spawnAreaComponent, startingPosition));
            spawnedShip.loadout = Configuration.targetShip.loadout;
            
            spawnedShip.gameObject.AddComponent<SideAttackSwitchAiComponent>().aiConfiguration = Configuration.targetShip.aiConfiguration;
            spawnedShip.gameObject.AddComponent<FactionComponent>().faction = Configuration.enemyFaction;
            spawnedShip.gameObject.AddComponent<OffScreenIndicatorComponent>();

            // goal components
            spawnedShip.gameObject.AddComponent<DestroyTargetGoalComponent>();

            UnitLogic.Initialize(spawnedShip);

            targetsSpawned++;
            lastSpawnTime = Clock.GetNormalizedTime();
            // Only the most recent ship's health is tracked, so damage to earlier copies is not
            // reported by OnHealthDamaged.
            spawnedShipHealthComponent = spawnedShip.GetComponent<HealthComponent>();

            SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData {
                archetype = enemyToSpawn,
                spawnedUnit = spawnedShip.gameObject
            });
        }

        private Vector3 GetTargetPosition(CapitalEnemySpawnAreaComponent spawnAreaComponent) {
            // The target is the first player's position lowered or raised to the spawn area's
            // height, or the world origin when no player is registered.
            Vector3 targetPosition = Vector3.zero;
            if (playerComponents.Count > 0) {
                targetPosition = playerComponents[0].transform.position;
                targetPosition.y = spawnAreaComponent.transform.position.y;
            }
            return targetPosition;
        }

        private Vector3 GetEnemyStartingPosition(Ship enemyToSpawn, CapitalEnemySpawnAreaComponent spawnAreaComponent) {
            // One specific prefab gets a positive offset of 0.125, and every other ship gets
            // -0.35.
            float offsetFromSideBoundary = (enemyToSpawn == Context.EntityPrefabRepository.ship.pirate.cruiser.willianKid) ? 0.125f : -0.35f; // hardcoded for now, centre selected ships
            // The ship is placed on the same side of the area's centre as the area itself lies
            // from the world origin; with extents.x 4 and offset -0.35, an area at positive x
            // gives +3.65 and one at zero or negative x gives -3.65.
            float startingPositionX = (spawnAreaComponent.transform.position.x > 0) ? spawnAreaComponent.extents.x + offsetFromSideBoundary : -(spawnAreaComponent.extents.x + offsetFromSideBoundary);
            // Z is pushed 2.5 units toward the side of the world origin on which the area sits,
            // using the same sign test as X.
            float startingPositionZ = (spawnAreaComponent.transform.position.z > 0) ? 2.5f : -2.5f;
            return spawnAreaComponent.center + new Vector3(startingPositionX, 0, startingPositionZ);
        }

        private Quaternion GetEnemyStartingRotation(CapitalEnemySpawnAreaComponent spawnAreaComponent, Vector3 startingPosition) {
            // The target is expressed in the area's local space; a positive local z means it lies
            // ahead along the area's forward axis.
            float inverseUpValue = spawnAreaComponent.transform.InverseTransformPoint(GetTargetPosition(spawnAreaComponent)).z;
            // The result is a world yaw of either 0 or 180 degrees; the area's own rotation only
            // affects which of the two is chosen.
            float rotationDegrees = (inverseUpValue > 0) ? 0f : 180f;
            return Quaternion.Euler(0, rotationDegrees, 0);
        }

        private void GoalAchieved(PlayerComponent playerComponent) {
            // The flag is set before any event is raised, so later Updates cannot report the goal
            // a second time.
            goalAchieved = true;
            SystemEventBus.GoalAchievedEvent.Invoke(new GoalAchievedEventData { }); // show results

            // JumpDriveSystem ignores this event when the player has no JumpDriveComponent.
            SystemEventBus.JumpDriveTriggeredEvent.Invoke(new JumpDriveTriggeredEventData {
                jumpDriveComponent = playerComponent.GetComponent<JumpDriveComponent>()
            });
        }

        private void OnHealthDamaged(HealthDamagedEventData eventData) {
            // Damage to any other unit, including older boss copies, is ignored here.
            if (eventData.healthComponent == spawnedShipHealthComponent) {
                SystemEventBus.GoalTargetHealthUpdatedEvent.Invoke(new GoalTargetHealthUpdatedEventData {
                    currentHealth = spawnedShipHealthComponent.currentHealth,
                    maxHealth = spawnedShipHealthComponent.maxHealth
                });
            }
        }

        private void OnHealthDead(HealthDeadEventData eventData) {
            // Any dying unit that carries the goal marker counts, not just the latest spawn.
            if (eventData.healthComponent.GetComponent<DestroyTargetGoalComponent>() != null) {
                targetsDestroyed++;
                SystemEventBus.GoalTargetHealthUpdatedEvent.Invoke(new GoalTargetHealthUpdatedEventData { 
                    currentHealth = 0,
                    maxHealth = spawnedShipHealthComponent.maxHealth // NOTE: maxHealth can no longer be accessible after death
                });
            }
        }
    }
}
