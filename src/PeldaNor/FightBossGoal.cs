/*
 * Spawns copies of one configured target ship on a timer, reports target health to the goal
 * display, and counts deaths until enough targets are destroyed. OnConfigurationSet runs first: it
 * builds a throwaway copy far off at (1000, 1000, 1000) to read its health, publishes that,
 * destroys it, and restarts the spawn loop. StartSpawn then calls SpawnEnemy once per tick, and
 * SpawnEnemy wires each ship's Health events to OnHealthDamaged and OnHealthDead. Both handlers
 * read spawnedShipHealth, which holds the most recently spawned ship. Once the death count reaches
 * targetsToDestroy, GoalAchieved raises the achieved event and fires the first player's jump
 * drive.
 */
using MEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class FightBossGoalConfiguration : SystemConfiguration
    {
        /// <summary>
        /// Seconds StartSpawn waits before the first spawn.
        /// </summary>
        public float delay;
        /// <summary>
        /// Seconds between spawn ticks.
        /// </summary>
        public float frequency;
        /// <summary>
        /// Supplies the prefab, loadout and AI settings both for the health-probe copy and for
        /// every spawned ship.
        /// </summary>
        public AiShipConfiguration<SideAttackSwitchAiConfiguration> targetShip;
        public Faction enemyFaction;
        /// <summary>
        /// OnHealthDead compares the running death count against this.
        /// </summary>
        public int targetsToDestroy;

    }

    public class FightBossGoal : AbstractSystem<FightBossGoalConfiguration>
    {
        private int targetsSpawned;
        private int targetsDestroyed;
        /// <summary>
        /// Set by GoalAchieved so that later deaths cannot trigger the achievement a second time.
        /// </summary>
        private bool goalAchieved;
        /// <summary>
        /// Kept so that a new configuration can stop the running loop before starting another one.
        /// </summary>
        private Coroutine spawnCoroutine;
        /// <summary>
        /// Overwritten by each SpawnEnemy call, so health updates describe the newest ship.
        /// </summary>
        private Health spawnedShipHealth;

        /// <summary>
        /// OnConfigurationSet does not reset these counters, so deaths keep counting across
        /// reconfigurations.
        /// </summary>
        protected override void Initialize() {
            targetsSpawned = 0;
            targetsDestroyed = 0;
            goalAchieved = false;
        }

        /// <summary>
        /// Stopping the previous loop first keeps exactly one spawn loop running per system.
        /// </summary>
        protected override void OnConfigurationSet() {
            if (spawnCoroutine != null) {
                StopCoroutine(spawnCoroutine);
            }

            // get the data for the ships necessary for the Goal display
            Ship spawnedShip = Instantiate(Configuration.targetShip.prefab, new Vector3(1000, 1000, 1000), Quaternion.identity);
            // The loadout is set before UnitLogic.Initialize, in the same order SpawnEnemy uses,
            // so the probe is set up the way a real spawn is.
            spawnedShip.loadout = Configuration.targetShip.loadout;
            UnitLogic.Initialize(spawnedShip);
            Health ownHealth = spawnedShip.GetComponent<Health>();

            // Publishing here lets the display show the target's health before the first real
            // spawn, which comes only after the delay.
            SystemEventBus.GoalTargetHealthUpdatedEvent.Invoke(new GoalTargetHealthUpdatedEventData() {
                current = ownHealth.current,
                maximum = ownHealth.maximum
            });

            // Only the health values are needed, so the probe is removed at once.
            Destroy(spawnedShip.gameObject);

            spawnCoroutine = StartCoroutine(StartSpawn());
        }

        /// <summary>
        /// The list comes from GameHelper and is filled elsewhere; it must not be empty, or the
        /// random index lookup throws.
        /// </summary>
        private List<SpawnArea> CapitalSpawnAreas() {
            return Context.GameHelper.CapitalSpawnAreas;
        }

        /// <summary>
        /// Runs until it is stopped by the next OnConfigurationSet; there is no exit condition.
        /// </summary>
        private IEnumerator StartSpawn() {
            yield return new WaitForSeconds(Configuration.delay);

            while (true) {
                var enemiesToSpawn = GetEnemiesToSpawn();
                for (var i = 0; i < enemiesToSpawn; i++) {
                    SpawnEnemy(GetRandomSpawnArea());
                }
                yield return new WaitForSeconds(Configuration.frequency);
            }
        }

        private SpawnArea GetRandomSpawnArea() {
            // The integer overload of Random.Range excludes its upper bound, so the index falls in
            // 0..Count-1.
            return CapitalSpawnAreas()[Random.Range(0, CapitalSpawnAreas().Count)];
        }

        private int GetEnemiesToSpawn() {
            // A fixed one ship per tick.
            return 1;
        }

        private void SpawnEnemy(SpawnArea spawnArea) {
            var enemyToSpawn = Configuration.targetShip.prefab;
            var startingPosition = GetEnemyStartingPosition(enemyToSpawn, spawnArea);
            var spawnedEnemy = Instantiate(enemyToSpawn, startingPosition, GetEnemyStartingRotation(spawnArea, startingPosition));
            spawnedEnemy.loadout = Configuration.targetShip.loadout;
            // Components are added before UnitLogic.Initialize so that initialization can see the
            // AI, faction, indicator and goal marker.
            spawnedEnemy.gameObject.AddComponent<SideAttackSwitchAiComponent>().configuration = Configuration.targetShip.aiConfiguration;
            spawnedEnemy.gameObject.AddComponent<FactionComponent>().faction = Configuration.enemyFaction;
            spawnedEnemy.gameObject.AddComponent<OffScreenIndicatorComponent>();
            spawnedEnemy.gameObject.AddComponent<DestroyTargetGoalComponent>();
            // Each ship's events are subscribed separately, so damage to any spawned ship triggers
            // a health update.
            spawnedEnemy.gameObject.GetComponent<Health>().OnDamaged += OnHealthDamaged;
            spawnedEnemy.gameObject.GetComponent<Health>().OnDead += OnHealthDead;
            UnitLogic.Initialize(spawnedEnemy);
            targetsSpawned++;
            spawnedShipHealth = spawnedEnemy.GetComponent<Health>();

            // The prefab is sent as the archetype; listeners such as GatherResourceGoal check its
            // type.
            SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData() {
                archetype = enemyToSpawn,
                spawnedUnit = spawnedEnemy.gameObject
            });
        }

        /// <summary>
        /// Returns the first player's position lifted or lowered to the area's height, or the
        /// origin when there is no player.
        /// </summary>
        private Vector3 GetTargetPosition(SpawnArea spawnArea) {
            Vector3 targetPosition = Vector3.zero;

            if (GameHelper.PlayerComponents.Count > 0) {
                targetPosition = Context.GameHelper.PlayerComponents[0].transform.position;
                targetPosition.y = spawnArea.Center.y; // align to the same plane as the AI
            }

            return targetPosition;
        }

        private Vector3 GetEnemyStartingPosition(Ship enemyToSpawn, SpawnArea spawnArea) {
            // Places the ship just past the area's x edge on the outer side. For example,
            // Center.x=10 and Extents.x=4 with offset -0.35 give x=3.65, so the ship sits at world
            // x 13.65. Center.z=-3 gives a z shift of -2.5. One repository prefab uses the offset
            // 0.125 instead.
            var offset = Configuration.targetShip.prefab == Context.EntityPrefabRepository.ship.pirate.cruiser.willianKid ?  0.125f : -0.35f;
            var x = spawnArea.Center.x > 0 ? spawnArea.Extents.x + offset : -(spawnArea.Extents.x + offset);
            var z = spawnArea.Center.z > 0 ? 2.5f : -2.5f;

            return spawnArea.Center + new Vector3(
                x,
                0,
                z
            );
        }

        private Quaternion GetEnemyStartingRotation(SpawnArea spawnArea, Vector3 startingPosition) {
            // The target is converted into the area collider's local space. The ship faces yaw 0
            // when the target lies ahead on local z and 180 otherwise; z of exactly 0 gives 180.
            var z = spawnArea.Collider.gameObject.transform.InverseTransformPoint(GetTargetPosition(spawnArea)).z;
            var yRotation = z > 0 ? 0 : 180;
            return Quaternion.Euler(0, yRotation, 0);
        }

        private void GoalAchieved(PlayerComponent playerComponent) {
            // The flag is set before the event is raised, so handlers that react to the event see
            // the goal already achieved.
            goalAchieved = true;
            // notify itself so it can sign up goal via Goals
            SystemEventBus.GoalAchievedEvent.Invoke(new GoalAchievedEventData());

            // success behaviour for the active goal
            playerComponent.GetComponent<JumpDrive>().Trigger();
        }

        private void OnHealthDamaged(HealthDamagedEvent eventData) {

            // The event argument is ignored; the values come from the newest ship's Health.
            SystemEventBus.GoalTargetHealthUpdatedEvent.Invoke(new GoalTargetHealthUpdatedEventData() {
                current = spawnedShipHealth.current,
                maximum = spawnedShipHealth.maximum
            });
        }

        private void OnHealthDead(HealthDeadEvent eventData) {
            targetsDestroyed++;
            // Current is reported as 0 rather than read, so the display shows an empty bar for the
            // death.
            SystemEventBus.GoalTargetHealthUpdatedEvent.Invoke(new GoalTargetHealthUpdatedEventData() {
                current = 0,
                maximum = spawnedShipHealth.maximum
            });

            // Needs a player to jump, an unachieved goal, and enough deaths. Using >= also covers
            // deaths that arrive after the target count has been passed.
            if (GameHelper.PlayerComponents.Count > 0 && !goalAchieved && targetsDestroyed >= Configuration.targetsToDestroy) {
                GoalAchieved(Context.GameHelper.PlayerComponents[0]);
            }
        }
    }
}
