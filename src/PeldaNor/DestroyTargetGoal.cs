/*
 * Runs a timed spawn loop for a destroy-N-targets goal. After the configured delay, it spawns a
 * target ship into a capital spawn area every frequency seconds. Each ship is fitted with AI,
 * lifespan, faction, indicator and goal-marker components, and its Health OnDead is routed to
 * OnHealthDead. That handler counts marked deaths and publishes progress on SystemEventBus. When
 * the count reaches targetsToDestroy, it sets goalAchieved and triggers the first player's jump
 * drive.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace PeldaNor
{
    public class DestroyTargetGoalConfiguration : SystemConfiguration
    {
        public float delay;
        public float frequency;
        public AiShipConfiguration<PassByRunAiConfiguration> targetShip;
        public Faction enemyFaction;
        public int targetsToDestroy;
        public LootDrop reward;
        public int rewardChance;
    }

    /// <summary>
    /// Spawns one target ship per wave in the capital spawn areas. Once targetsToDestroy of them
    /// are killed, it reports the goal and fires the player's jump drive.
    /// </summary>
    public class DestroyTargetGoal : AbstractSystem<DestroyTargetGoalConfiguration>
    {
        /// <summary>
        /// This value goes to every target ship's Lifespan component, so all targets get the same
        /// value whatever the configuration says.
        /// </summary>
        private static readonly float TARGET_SHIP_LIFESPAN = 20f;

        private int targetsSpawned;
        private int targetsDestroyed;
        private bool goalAchieved;
        /// <summary>
        /// Keeps a handle to the running spawn loop so OnConfigurationSet can stop it before
        /// starting another. Without the stop, each reconfiguration would add one more loop running
        /// at the same time.
        /// </summary>
        private Coroutine spawnCoroutine;

        private void Start()
        {
            // Announces 0 of targetsToDestroy so the UI shows the goal before any target dies.
            // Configuration must already be assigned.
            SystemEventBus.GoalTargetDestroyedEvent.Invoke(new GoalTargetDestroyedEventData
            {
                currentTargetsDestroyed = 0,
                totalTargetsToDestroy = Configuration.targetsToDestroy
            });
        }

        protected override void OnConfigurationSet()
        {
            if (spawnCoroutine != null)
            {
                StopCoroutine(spawnCoroutine);
            }

            spawnCoroutine = StartCoroutine(StartSpawn());
        }

        #region Spawn Logic

        private IEnumerator StartSpawn()
        {
            // Delay and frequency are read from Configuration at each wait, so changing the
            // configuration object's fields affects the loop that is already running.
            yield return new WaitForSeconds(Configuration.delay);

            while (true)
            {
                // GetEnemiesToSpawn returns a constant 1, so each wave is one ship. Each
                // SpawnEnemy call draws its own random area rather than sharing one per wave.
                int spawnAmount = GetEnemiesToSpawn();

                for (int i = 0; i < spawnAmount; i++)
                {
                    SpawnEnemy(GetRandomSpawnArea());
                }

                yield return new WaitForSeconds(Configuration.frequency);
            }
        }

        private List<SpawnArea> CapitalSpawnAreas()
        {
            return Context.GameHelper.CapitalSpawnAreas;
        }

        private SpawnArea GetRandomSpawnArea()
        {
            // Relies on CapitalEnemySpawn having shared non-empty areas; an empty list throws.
            return CapitalSpawnAreas()[UnityEngine.Random.Range(0, CapitalSpawnAreas().Count)];
        }

        private int GetEnemiesToSpawn()
        {
            return 1;
        }

        private void SpawnEnemy(SpawnArea spawnArea)
        {
            Vector3 shipStartingPosition = GetEnemyStartingPosition(spawnArea);
            Ship targetShipPrefab = Configuration.targetShip.prefab;
            Ship targetShip = Instantiate(targetShipPrefab,
                shipStartingPosition,
                GetEnemyStartingRotation(spawnArea, shipStartingPosition));

            // The ship body comes from targetShip.prefab and the AI settings from
            // targetShip.aiConfiguration, so both must be set in the configuration.
            targetShip.gameObject.AddComponent<PassByRunAiComponent>().configuration =
                Configuration.targetShip.aiConfiguration;
            targetShip.gameObject.AddComponent<Lifespan>().lifespan = TARGET_SHIP_LIFESPAN;
            targetShip.gameObject.AddComponent<FactionComponent>().faction = Configuration.enemyFaction;
            targetShip.gameObject.AddComponent<OffScreenIndicatorComponent>();
            targetShip.gameObject.AddComponent<DestroyTargetGoalComponent>();
            // Counted through the ship's own Health event; no unsubscribe is done here.
            targetShip.gameObject.GetComponent<Health>().OnDead += OnHealthDead;
            UnitLogic.Initialize(targetShip);

            SetReward(targetShip);
            targetsSpawned++;
            SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData
            {
                archetype = targetShipPrefab,
                spawnedUnit = targetShip.gameObject
            });
        }

        private Vector3 GetTargetPosition(SpawnArea spawnArea)
        {
            var targetPosition = Vector3.zero;

            if (GameHelper.PlayerComponents.Count > 0)
            {
                targetPosition = Context.GameHelper.PlayerComponents[0].transform.position;
                // Keep spawn plane not to follow player
                targetPosition.y = spawnArea.Center.y;
            }

            return targetPosition;
        }

        private Vector3 GetEnemyStartingPosition(SpawnArea spawnArea)
        {
            var extents = spawnArea.Extents;
            // Picks a uniform point in the area's x-z rectangle at the centre's height. There is
            // no spacing check, so consecutive targets can start close together.
            return spawnArea.Center + new Vector3(
                       UnityEngine.Random.Range(-extents.x, extents.x), 0.0f,
                       UnityEngine.Random.Range(-extents.z, extents.z));
        }

        private Quaternion GetEnemyStartingRotation(SpawnArea spawnArea, Vector3 startingPosition)
        {
            // InverseTransformPoint puts the target into the spawn collider's local space. A
            // positive local z gives yaw 0 and anything else gives 180. For example, a player at
            // local z = 12 gives 0, and at z = -3 gives 180.
            var newAngle = spawnArea.Collider.gameObject.transform.InverseTransformPoint(GetTargetPosition(spawnArea)).z > 0 ? 0 : 180;
            return Quaternion.Euler(0, newAngle, 0);
        }

        private void SetReward(Ship ship)
        {
            // Range(1, 101) rolls 1 to 100, so rewardChance works as a percentage: 25 means rolls
            // 1–25 drop, a 25% chance. 100 or more always drops. A chance of 0 or a null reward
            // skips the roll.
            if (Configuration.reward != null && Configuration.rewardChance > 0 &&
                UnityEngine.Random.Range(1, 101) <= Configuration.rewardChance)
            {
                ship.gameObject.AddComponent<OnDeadDropLootComponent>().lootDrop = Configuration.reward;
            }
        }

        #endregion

        #region State logic

        private void GoalAchieved(PlayerComponent playerComponent)
        {
            // The flag is set before the event and the jump, so a death handled during those calls
            // cannot meet the goal a second time.
            goalAchieved = true;
            SystemEventBus.GoalAchievedEvent.Invoke(new GoalAchievedEventData());
            // The player must have a JumpDrive component.
            playerComponent.GetComponent<JumpDrive>().Trigger();
        }

        #endregion

        #region Event Subscription

        private void OnHealthDead(HealthDeadEvent eventData)
        {
            // Only ships marked with DestroyTargetGoalComponent count toward the goal.
            if (eventData.Source.GetComponent<DestroyTargetGoalComponent>() != null)
            {
                // With targetsToDestroy 3, the third marked death reports 3 of 3 and, if a player
                // exists, meets the goal. A fourth still reports 4 of 3 but triggers nothing.
                targetsDestroyed++;
                SystemEventBus.GoalTargetDestroyedEvent.Invoke(new GoalTargetDestroyedEventData
                {
                    target = eventData.Source.GetComponent<Ship>(),
                    currentTargetsDestroyed = targetsDestroyed,
                    totalTargetsToDestroy = Configuration.targetsToDestroy
                });

                // goalAchieved makes targets killed after the goal meet it no more; the first
                // registered player jumps.
                if (!goalAchieved && targetsDestroyed >= Configuration.targetsToDestroy && Context.GameHelper.PlayerComponents.Count > 0)
                {
                    GoalAchieved(Context.GameHelper.PlayerComponents[0]);
                }
            }
        }

        #endregion
    }
}
