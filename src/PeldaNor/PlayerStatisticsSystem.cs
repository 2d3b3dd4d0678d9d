/*
 * Keeps the player's running statistics (time played, kills by unit type and credits picked up)
 * and publishes them as a statistics-updated event. Time is refreshed every update but published
 * at most once per 0.1 of clock time, while each counted kill or credit pickup publishes at once.
 * Time and kills are counted only while a player is registered and the goal has not been reached.
 * Reaching the goal freezes them and sends one more update.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class PlayerStatisticsSystem : System<NoConfiguration>
    {
        public PlayerStatisticsSystem() : base(null)
        {
        }

        private static readonly float UPDATE_TIME_SURVIVED_INTERVAL = 0.1f;

        private readonly List<PlayerComponent> playerComponents = new List<PlayerComponent>();
        /// <summary>
        /// Clock time of the last published update, whether it came from the timer or from an
        /// event.
        /// </summary>
        private float lastTimeSurvivedEventTime = 0f;
        private bool goalAchieved = false;
        private float timePlayed = 0;
        private int asteroidsDestroyed = 0;
        private int fightersDestroyed = 0;
        private int capitalShipsDestroyed = 0;
        private int creditsPickedUp = 0;

        protected override void OnSystemRegistered()
        {
            SystemEventBus.LootDropPickedUpEvent.Subscribe(OnLootDropPickedUpEvent);
            SystemEventBus.HealthDeadEvent.Subscribe(OnHealthDead);
            SystemEventBus.GoalAchievedEvent.Subscribe(OnGoalAchieved);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.LootDropPickedUpEvent.Unsubscribe(OnLootDropPickedUpEvent);
            SystemEventBus.HealthDeadEvent.Unsubscribe(OnHealthDead);
            SystemEventBus.GoalAchievedEvent.Unsubscribe(OnGoalAchieved);
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            AddComponent<PlayerComponent>(component, playerComponents);
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            RemoveComponent<PlayerComponent>(component, playerComponents);
        }

        public override void Update()
        {
            if (CanUpdateStatistics())
            {
                SetTimeSurvived(playerComponents[0]);
            }
        }

        private void SetTimeSurvived(PlayerComponent playerComponent)
        {
            // The raw Clock reading, with no offset for when the player appeared.
            timePlayed = Clock.GetNormalizedTime();

            // Avoid spamming updates every frame if the score changes a lot.
            if (timePlayed - lastTimeSurvivedEventTime >= UPDATE_TIME_SURVIVED_INTERVAL)
            {
                // Event-driven updates also reset lastTimeSurvivedEventTime, so a kill delays the
                // next timed update; with the last update at 3.0, a reading of 3.05 sends nothing
                // and 3.12 sends one.
                InvokeUpdateEvent();
            }
        }

        private void InvokeUpdateEvent()
        {
            lastTimeSurvivedEventTime = timePlayed;
            SystemEventBus.PlayerStatisticsUpdatedEvent.Invoke(new PlayerStatisticsUpdatedEventData
            {
                timePlayed = timePlayed,
                asteroidsDestroyed = asteroidsDestroyed,
                fightersDestroyed = fightersDestroyed,
                capitalShipsDestroyed = capitalShipsDestroyed,
                creditsPickedUp = creditsPickedUp
            });
        }

        private void OnLootDropPickedUpEvent(LootDropPickedUpEventData eventData)
        {
            // Pickups with zero or fewer credits are not counted and publish nothing; this handler
            // does not check CanUpdateStatistics, so credits still count after the goal.
            if (eventData.rewardComponent.credits > 0)
            {
                creditsPickedUp += eventData.rewardComponent.credits;
                InvokeUpdateEvent();
            }
        }

        private void OnHealthDead(HealthDeadEventData eventData)
        {
            // Only kills whose cause has an owner carrying a player component count; damage
            // without an owner, or owned by a non-player, is ignored.
            if (CanUpdateStatistics() &&
                eventData.cause.owner != null &&
                eventData.cause.owner.GetComponent<PlayerComponent>() != null)
            {
                UnitComponent unitComponent = eventData.healthComponent.GetComponent<UnitComponent>();

                // Dead objects without a unit component are not counted and publish nothing.
                if (unitComponent != null)
                {
                    switch(unitComponent.unitType)
                    {
                        case UnitComponent.UnitType.Asteroid:
                            ++asteroidsDestroyed;
                            break;
                        case UnitComponent.UnitType.Fighter:
                            ++fightersDestroyed;
                            break;
                        // Any unit type other than asteroid or fighter counts as a capital ship.
                        default:
                            ++capitalShipsDestroyed;
                            break;
                    }
                    InvokeUpdateEvent();
                }
            }
        }

        private bool CanUpdateStatistics()
        {
            return playerComponents.Count > 0 && !goalAchieved;
        }

        private void OnGoalAchieved(GoalAchievedEventData eventData)
        {
            // Set once and never cleared, so kills and time stop counting for the rest of the
            // system's life.
            goalAchieved = true;
            InvokeUpdateEvent(); // So that score board panel gets updates.
        }
    }
}
