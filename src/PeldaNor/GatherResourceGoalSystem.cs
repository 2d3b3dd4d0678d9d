/*
 * Tracks a resource-gathering goal: it seeds some spawned asteroids with a configured loot drop
 * and counts pickups that carry a goal marker. On registration it subscribes to spawn and pickup
 * events and publishes a starting tally of zero out of the target. Each eligible asteroid spawn
 * may receive the loot drop, with the delay, the wait since the last seeding and a percentage
 * chance all limiting how often that happens. Each qualifying pickup raises the tally and
 * republishes it, and Update completes the goal once the tally reaches resourcesToGather,
 * triggering the first player's jump drive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor {
    public class GatherResourceGoalSystemConfiguration : ISystemConfiguration {
        public float delay;
        public float waitTime;
        public int chance;
        public int resourcesToGather;
        public LootDrop resourceLootDrop;
    }

    public class GatherResourceGoalSystem : System<GatherResourceGoalSystemConfiguration> {
        private readonly List<PlayerComponent> playerComponents;

        private int resourcesGathered;
        private bool goalAchieved;
        private float lastLootDropTime;

        public GatherResourceGoalSystem(GatherResourceGoalSystemConfiguration configuration) : base(configuration) {
            playerComponents = new List<PlayerComponent>();
            resourcesGathered = 0;
            goalAchieved = false;
            lastLootDropTime = float.MinValue;
        }

        protected override void OnSystemRegistered() {
            SystemEventBus.UnitSpawnedEvent.Subscribe(OnUnitSpawned);
            SystemEventBus.LootDropPickedUpEvent.Subscribe(OnLootDropPickedUp);

            SystemEventBus.GoalResourceGatheredEvent.Invoke(new GoalResourceGatheredEventData {
                currentResourcesGathered = 0,
                totalResourcesToGather = Configuration.resourcesToGather
            });
        }

        public override void OnSystemUnRegistered() {
            SystemEventBus.UnitSpawnedEvent.Unsubscribe(OnUnitSpawned);
            SystemEventBus.LootDropPickedUpEvent.Unsubscribe(OnLootDropPickedUp);
        }

        public override void OnComponentRegistered(SystemComponent component) {
            AddComponent(component, playerComponents);
        }

        public override void OnComponentUnregistered(SystemComponent component) {
            RemoveComponent(component, playerComponents);
        }

        public override void Update() {
            // With resourcesToGather at 0 the goal completes on the first Update that has a
            // player.
            if (playerComponents.Count > 0 && !goalAchieved && resourcesGathered >= Configuration.resourcesToGather) {
                GoalAchieved(playerComponents[0]);
            }
        }

        private void GoalAchieved(PlayerComponent playerComponent) {
            // The flag is set before the events are raised, so the goal is only reported once.
            goalAchieved = true;

            SystemEventBus.GoalAchievedEvent.Invoke(new GoalAchievedEventData { }); // show results

            SystemEventBus.JumpDriveTriggeredEvent.Invoke(new JumpDriveTriggeredEventData {
                jumpDriveComponent = playerComponent.GetComponent<JumpDriveComponent>()
            });
        }

        private void OnUnitSpawned(UnitSpawnedEventData eventData) {
            // Random.Range with int arguments returns 1 to 99, so chance 50 passes for 50 of those
            // 99 values, 100 or more always passes and 0 or less never does. The archetype must be
            // exactly an Asteroid, not a subtype.
            if (Configuration.delay < Clock.GetNormalizedTime() &&
                lastLootDropTime + Configuration.waitTime < Clock.GetNormalizedTime() &&
                eventData.archetype.GetType() == typeof(Asteroid) &&
                UnityEngine.Random.Range(1, 100) <= Configuration.chance) {
                    // A loot drop already on the asteroid is overwritten, and a component is added
                    // only if none exists.
                    LootDropComponent lootDropComponent = eventData.spawnedUnit.GetComponent<LootDropComponent>();
                    if (lootDropComponent == null) {
                        lootDropComponent = eventData.spawnedUnit.AddComponent<LootDropComponent>();
                    }
                    lootDropComponent.lootDrop = Configuration.resourceLootDrop;
                    // The timer restarts only when a drop is actually assigned, so waitTime spaces
                    // out assignments rather than spawns.
                    lastLootDropTime = Clock.GetNormalizedTime();
            }
        }

        private void OnLootDropPickedUp(LootDropPickedUpEventData eventData) {
            // Only pickups whose reward object carries the goal marker count, and each one adds
            // exactly one.
            if (eventData.rewardComponent.GetComponent<GatherResourceGoalComponent>() != null) {
                resourcesGathered += 1;
                SystemEventBus.GoalResourceGatheredEvent.Invoke(new GoalResourceGatheredEventData {
                    currentResourcesGathered = resourcesGathered,
                    totalResourcesToGather = Configuration.resourcesToGather
                });
            }
        }
    }
}
