/*
 * Runs a goal of destroying a set number of target ships. After `delay`, one target spawns in a
 * random spawn area each time `frequency` passes, and it is marked with
 * DestroyTargetGoalComponent. Deaths of marked units increase the count and publish
 * GoalTargetDestroyedEvent. Once the count reaches targetsToDestroy and a player exists, it raises
 * GoalAchievedEvent and a JumpDriveTriggeredEvent for the first player's jump drive, and spawning
 * stops.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class DestroyTargetGoalSystemConfiguration : ISystemConfiguration
    {
        public float delay;
        public float frequency;
        public AiShipConfiguration<PassByRunAiConfiguration> targetShip;
        public Faction enemyFaction;
        /// <summary>
        /// Count of marked deaths that completes the goal; a value of 0 or less completes it on the
        /// first Update with a player.
        /// </summary>
        public int targetsToDestroy;
        public LootDrop reward;
        /// <summary>
        /// Percent chance that a spawned target carries the reward: 0 or less means never, 100 or
        /// more means always.
        /// </summary>
        public int rewardChance;
    }

    public class DestroyTargetGoalSystem : System<DestroyTargetGoalSystemConfiguration>
    {
        /// <summary>
        /// Lifespan given to each target's LifespanComponent.
        /// </summary>
        private static readonly float TARGET_SHIP_LIFESPAN = 20.0f;

        private readonly List<CapitalEnemySpawnAreaComponent> spawnAreaComponents;
        private readonly List<PlayerComponent> playerComponents;
        private int targetsSpawned;
        private int targetsDestroyed;
        /// <summary>
        /// Latches true once; it stops further spawning and prevents the achievement events from
        /// repeating.
        /// </summary>
        private bool goalAchieved;
        private float lastSpawnTime;

        public DestroyTargetGoalSystem(DestroyTargetGoalSystemConfiguration configuration) : base(configuration)
        {
            spawnAreaComponents = new List<CapitalEnemySpawnAreaComponent>();
            playerComponents = new List<PlayerComponent>();
            targetsSpawned = 0;
            targetsDestroyed = 0;
            goalAchieved = false;
            // float.MinValue keeps the first spawn from being held back by `frequency`, only by
            // `delay`.
            lastSpawnTime = float.MinValue;
        }

        /// <summary>
        /// The handler is subscribed before the initial 0 of N progress is published, so listeners
        /// start from a known count.
        /// </summary>
        protected override void OnSystemRegistered()
        {
            SystemEventBus.HealthDeadEvent.Subscribe(OnHealthDead);
            SystemEventBus.GoalTargetDestroyedEvent.Invoke(new GoalTargetDestroyedEventData
            {
                currentTargetsDestroyed = 0,
                totalTargetsToDestroy = Configuration.targetsToDestroy
            });
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.HealthDeadEvent.Unsubscribe(OnHealthDead);
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            ProcessComponents(
                () => AddComponent(component, spawnAreaComponents),
                () => AddComponent(component, playerComponents)
                );
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            ProcessComponents(
                () => RemoveComponent(component, spawnAreaComponents),
                () => RemoveComponent(component, playerComponents)
            );
        }

        public override void Update()
        {
            // Spawning does not require a player; without one, rotation is computed towards
            // Vector3.zero.
            if (spawnAreaComponents.Count > 0 &&
                !goalAchieved &&
                Configuration.delay < Clock.GetNormalizedTime() &&
                lastSpawnTime + Configuration.frequency < Clock.GetNormalizedTime())
            {
                int enemiesToSpawn = GetEnemiesToSpawn();
                for (int i = 0; i < enemiesToSpawn; i++)
                {
                    SpawnEnemy(GetRandomSpawnArea());
                }
            }

            // Checked every frame. Example: with targetsToDestroy 3, the Update after the third
            // marked death achieves the goal.
            if (playerComponents.Count > 0 && !goalAchieved && targetsDestroyed >= Configuration.targetsToDestroy)
            {
                GoalAchieved(playerComponents[0]);
            }
        }

        /// <summary>
        /// Unlike the capital spawner, nothing here avoids reusing the previous area.
        /// </summary>
        private CapitalEnemySpawnAreaComponent GetRandomSpawnArea()
        {
            return spawnAreaComponents[Random.Range(0, spawnAreaComponents.Count)];
        }

        /// <summary>
        /// Each wave here is always a single ship.
        /// </summary>
        private int GetEnemiesToSpawn()
        {
            return 1;
        }

        /// <summary>
        /// No loadout or fixed loot is set here; loot comes only from SetReward, which runs after
        /// UnitLogic.Initialize.
        /// </summary>
        private void SpawnEnemy(CapitalEnemySpawnAreaComponent spawnAreaComponent)
        {
            Vector3 enemyStartingPosition = GetEnemyStartingPosition(spawnAreaComponent);
            Ship targetShipPrefab = Configuration.targetShip.prefab;
            Ship enemy = Object.Instantiate(
                targetShipPrefab,
                enemyStartingPosition,
                GetEnemyStartingRotation(spawnAreaComponent, enemyStartingPosition)
                );
            PassByRunAiComponent passByAiComponent = enemy.gameObject.AddComponent<PassByRunAiComponent>();
            passByAiComponent.aiConfiguration = Configuration.targetShip.aiConfiguration;
            enemy.gameObject.AddComponent<LifespanComponent>().lifespan = TARGET_SHIP_LIFESPAN;
            enemy.gameObject.AddComponent<FactionComponent>().faction = Configuration.enemyFaction;
            enemy.gameObject.AddComponent<OffScreenIndicatorComponent>();
            enemy.gameObject.AddComponent<DestroyTargetGoalComponent>();
            UnitLogic.Initialize(enemy);

            SetReward(enemy);

            targetsSpawned++;
            lastSpawnTime = Clock.GetNormalizedTime();

            SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData()
            {
                archetype = targetShipPrefab,
                spawnedUnit = enemy.gameObject
            });
        }

        /// <summary>
        /// Returns the first player's position at the area's height, or Vector3.zero when no player
        /// is registered.
        /// </summary>
        private Vector3 GetTargetPosition(CapitalEnemySpawnAreaComponent spawnAreaComponent)
        {
            Vector3 targetPosition = Vector3.zero;
            if (playerComponents.Count > 0)
            {
                targetPosition = playerComponents[0].transform.position;
                targetPosition.y = spawnAreaComponent.transform.position.y;
            }
            return targetPosition;
        }

        /// <summary>
        /// Random point in the area's XZ rectangle, with no spacing from earlier spawns.
        /// </summary>
        private Vector3 GetEnemyStartingPosition(CapitalEnemySpawnAreaComponent spawnAreaComponent)
        {
            Vector3 extents = spawnAreaComponent.extents;
            return spawnAreaComponent.center + new Vector3(
                Random.Range(-extents.x, extents.x),
                0,
                Random.Range(-extents.z, extents.z)
                );
        }

        /// <summary>
        /// Yaw 0 if the target lies ahead in the area's local space (z &gt; 0), otherwise 180.
        /// </summary>
        private Quaternion GetEnemyStartingRotation(CapitalEnemySpawnAreaComponent spawnAreaComponent, Vector3 startingPosition)
        {
            float yRotation = spawnAreaComponent.transform.InverseTransformPoint(GetTargetPosition(spawnAreaComponent)).z > 0 ? 0 : 180;
            return Quaternion.Euler(0, yRotation, 0);
        }

        /// <summary>
        /// Adds no reward when none is configured or the chance is 0 or less.
        /// </summary>
        private void SetReward(Ship ship)
        {
            // Random.Range with int arguments excludes its upper bound, so a roll runs from 1 to 100.
            // Example: a rewardChance of 30 rewards 30 rolls out of 100.
            if (Configuration.reward != null && Configuration.rewardChance > 0 && Random.Range(1, 101) <= Configuration.rewardChance)
            {
                ship.gameObject.AddComponent<LootDropComponent>().lootDrop = Configuration.reward;
            }
        }

        /// <summary>
        /// The flag is set before any event is raised. GetComponent yields null if the player has
        /// no JumpDriveComponent, and that null is sent in the event.
        /// </summary>
        private void GoalAchieved(PlayerComponent playerComponent)
        {
            goalAchieved = true;
            SystemEventBus.GoalAchievedEvent.Invoke(new GoalAchievedEventData());
            SystemEventBus.JumpDriveTriggeredEvent.Invoke(new JumpDriveTriggeredEventData
            {
                jumpDriveComponent = playerComponent.GetComponent<JumpDriveComponent>()
            });
        }

        /// <summary>
        /// Counts only deaths of units carrying DestroyTargetGoalComponent, then reports the new
        /// total against the goal.
        /// </summary>
        private void OnHealthDead(HealthDeadEventData eventData)
        {
            if (eventData.healthComponent.GetComponent<DestroyTargetGoalComponent>() != null)
            {
                targetsDestroyed++;
                SystemEventBus.GoalTargetDestroyedEvent.Invoke(new GoalTargetDestroyedEventData
                {
                    target = eventData.healthComponent.GetComponent<Ship>(),
                    currentTargetsDestroyed = targetsDestroyed,
                    totalTargetsToDestroy = Configuration.targetsToDestroy
                });
            }
        }
    }
}
