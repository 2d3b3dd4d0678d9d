/*
 * Makes some asteroid spawns drop resource loot and counts pickups of that loot until a target is
 * reached. After the delay, UpdateTime sets canAddLoot once every waitTime. OnUnitSpawned spends
 * that flag on a random asteroid spawn. OnLootDropPickedUp counts pickups marked with
 * GatherResourceGoalComponent, publishes progress, and on reaching resourcesToGather triggers the
 * first player's jump drive. Subscriptions are made in Initialize and removed in OnDestroy.
 */
using System.Collections;
using UnityEngine;

namespace PeldaNor
{
    public class GatherResourceGoalConfiguration : SystemConfiguration
    {
        public float delay;
        /// <summary>
        /// Seconds between each re-arming of canAddLoot.
        /// </summary>
        public float waitTime;
        /// <summary>
        /// Compared against Random.Range(1, 100), which yields 1..99; chance 25 passes on 25 of 99
        /// values, 0 never passes and 99 or more always passes.
        /// </summary>
        public int chance;
        public int resourcesToGather;
        public LootDrop resourceLootDrop;
    }
    public class GatherResourceGoal : AbstractSystem<GatherResourceGoalConfiguration>
    {
        private int resourcesGathered;
        /// <summary>
        /// Shared between the timer coroutine and OnUnitSpawned; true means one loot assignment is
        /// allowed.
        /// </summary>
        private bool canAddLoot;
        private bool goalAchieved;
        private Coroutine updateTimerCoroutine;
        protected override void Initialize() {
            SystemEventBus.UnitSpawnedEvent.Subscribe(OnUnitSpawned);
            SystemEventBus.LootDropPickedUpEvent.Subscribe(OnLootDropPickedUp);
        }

        /// <summary>
        /// Publishes zero progress at start so the display shows the target before any pickup.
        /// </summary>
        private void Start() {
            SystemEventBus.GoalResourceGatheredEvent.Invoke(new GoalResourceGatheredEventData() {
                currentResourcesGathered = 0,
                totalResourcesToGather = Configuration.resourcesToGather
            });
        }

        private void OnDestroy() {
            SystemEventBus.UnitSpawnedEvent.Unsubscribe(OnUnitSpawned);
            SystemEventBus.LootDropPickedUpEvent.Unsubscribe(OnLootDropPickedUp);
        }

        /// <summary>
        /// Restarting keeps a single timer running per configuration.
        /// </summary>
        protected override void OnConfigurationSet() {
            if (updateTimerCoroutine != null) {
                StopCoroutine(updateTimerCoroutine);
            }
            updateTimerCoroutine = StartCoroutine(UpdateTime());
        }

        /// <summary>
        /// No loot is offered until the delay has passed, since canAddLoot starts false.
        /// </summary>
        private IEnumerator UpdateTime() {
            yield return new WaitForSeconds(Configuration.delay);
            while (true) {
                // The flag is set once every waitTime and cleared by the drop it allows, so drops
                // are at most one per waitTime.
                canAddLoot = true;
                yield return new WaitForSeconds(Configuration.waitTime);
            }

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

        private void OnUnitSpawned(UnitSpawnedEventData eventData) {
            // The check uses the exact runtime type, so subclasses of Asteroid do not match. The
            // flag test comes first, so no random number is drawn while loot is blocked.
            if (canAddLoot && eventData.archetype.GetType() == typeof(Asteroid) && Random.Range(1, 100) <= Configuration.chance) {
                OnDeadDropLootComponent dropLootComponent = eventData.spawnedUnit.GetComponent<OnDeadDropLootComponent>();
                // Reuses an existing drop component when present and replaces its lootDrop.
                if (dropLootComponent == null) {
                    dropLootComponent = eventData.spawnedUnit.AddComponent<OnDeadDropLootComponent>();
                }

                dropLootComponent.lootDrop = Configuration.resourceLootDrop;
                canAddLoot = false;
            }
        }

        private void OnLootDropPickedUp(LootDropPickedUpEventData eventData) {
            // Only pickups whose reward object carries GatherResourceGoalComponent count toward
            // the goal.
            if (eventData.rewardComponent.GetComponent<GatherResourceGoalComponent>()!= null) {
                resourcesGathered++;
                SystemEventBus.GoalResourceGatheredEvent.Invoke(new GoalResourceGatheredEventData() {
                    currentResourcesGathered = resourcesGathered,
                    totalResourcesToGather = Configuration.resourcesToGather
                });

                // Pickups past the target meet it no more, and without a player no one jumps.
                if (!goalAchieved && resourcesGathered >= Configuration.resourcesToGather && Context.GameHelper.PlayerComponents.Count > 0) {
                    GoalAchieved(Context.GameHelper.PlayerComponents[0]);
                }
            }
        }
    }
}
