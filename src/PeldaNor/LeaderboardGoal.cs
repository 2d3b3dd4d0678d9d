/*
 * Keeps a running score total per player and publishes each new total. A spawn publishes zero
 * without storing anything; the first award creates the entry.
 */
using System.Collections.Generic;

namespace PeldaNor
{
    public class LeaderboardGoalConfiguration : SystemConfiguration
    {

    }

    public class LeaderboardGoal : AbstractSystem<LeaderboardGoalConfiguration>
    {
        /// <summary>
        /// Keyed by component instance, so a newly spawned player component starts a fresh total.
        /// </summary>
        private Dictionary<PlayerComponent, int> scoreByPlayer;

        protected override void Initialize() {
            scoreByPlayer = new Dictionary<PlayerComponent, int>();

            SystemEventBus.PlayerSpawnedEvent.Subscribe(OnPlayerSpawned);
            SystemEventBus.PlayerScoreAwardedEvent.Subscribe(OnPlayerScoreAwarded);
        }

        /// <summary>
        /// Unsubscribing stops the bus from calling into a destroyed system.
        /// </summary>
        private void OnDestroy() {
            SystemEventBus.PlayerSpawnedEvent.Unsubscribe(OnPlayerSpawned);
            SystemEventBus.PlayerScoreAwardedEvent.Unsubscribe(OnPlayerScoreAwarded);
        }

        /// <summary>
        /// The system has no settings; all of its work happens in the event handlers.
        /// </summary>
        protected override void OnConfigurationSet() {

        }

        private void OnPlayerSpawned(PlayerSpawnedEventData eventData) {
            SystemEventBus.GoalLeaderboardUpdatedEvent.Invoke(new GoalLeaderboardUpdatedEventData() {
                playerComponent = eventData.playerComponent,
                currentScore = 0
            });
        }

        /// <summary>
        /// Adds the award to any stored total. For example, a first award of 10 stores 10, and a
        /// later award of 5 stores and publishes 15.
        /// </summary>
        private void OnPlayerScoreAwarded(PlayerScoreAwardedEventData eventData) {
            int currentScore;
            if (!scoreByPlayer.TryGetValue(eventData.playerComponent, out currentScore)) {
                currentScore = eventData.score;
                scoreByPlayer.Add(eventData.playerComponent, currentScore);
            } else {
                currentScore = scoreByPlayer[eventData.playerComponent] + eventData.score;
                scoreByPlayer[eventData.playerComponent] = currentScore;
            }

            SystemEventBus.GoalLeaderboardUpdatedEvent.Invoke(new GoalLeaderboardUpdatedEventData() {
                playerComponent = eventData.playerComponent,
                currentScore = currentScore
            });

        }
    }
}
