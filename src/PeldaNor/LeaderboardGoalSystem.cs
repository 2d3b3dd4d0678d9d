/*
 * Keeps a running score for each player and publishes it as leaderboard updates. A player enters
 * the table at zero when its component registers, and that zero score is announced. Each
 * score-awarded event adds to the stored total and announces the new total. Unregistering drops
 * the player. The event subscription lasts from system registration to unregistration.
 */
using System.Collections.Generic;

namespace PeldaNor
{
    public class LeaderboardGoalSystem : System<LeaderboardGoalSystemConfiguration>
    {
        private Dictionary<PlayerComponent, int> scoreByPlayer;

        public LeaderboardGoalSystem(LeaderboardGoalSystemConfiguration configuration)
                : base(configuration)
        {
            scoreByPlayer = new Dictionary<PlayerComponent, int>();
        }

        protected override void OnSystemRegistered()
        {
            SystemEventBus.PlayerScoreAwardedEvent.Subscribe(OnPlayerScoreAwarded);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.PlayerScoreAwardedEvent.Unsubscribe(OnPlayerScoreAwarded);
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            if (typeof(PlayerComponent).IsInstanceOfType(component))
            {
                var playerComponent = (PlayerComponent) component;

                // Dictionary.Add throws if the same player component registers twice.
                scoreByPlayer.Add(playerComponent, 0);

                InvokeGoalLeaderboardUpdatedEvent(playerComponent, 0);
            }
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            if (typeof(PlayerComponent).IsInstanceOfType(component))
            {
                // Removing a player that is not in the table does nothing.
                scoreByPlayer.Remove((PlayerComponent) component);
            }
        }

        private void InvokeGoalLeaderboardUpdatedEvent(PlayerComponent playerComponent, int currentScore)
        {
            var goalLeaderboardUpdatedEventData = new GoalLeaderboardUpdatedEventData
            {
                    playerComponent = playerComponent,
                    currentScore = currentScore
            };

            SystemEventBus.GoalLeaderboardUpdatedEvent.Invoke(goalLeaderboardUpdatedEventData);
        }

        private void OnPlayerScoreAwarded(PlayerScoreAwardedEventData eventData)
        {
            // The player must already be registered, or the indexer throws KeyNotFoundException.
            // For example, a stored 10 plus an award of 5 stores and announces 15.
            int score = scoreByPlayer[eventData.playerComponent] + eventData.score;
            scoreByPlayer[eventData.playerComponent] = score;

            InvokeGoalLeaderboardUpdatedEvent(eventData.playerComponent, score);
        }
    }
}
