/*
 * Tracks the clock against a target survival time and triggers the player's jump drive when that
 * time is reached. Registration sends an initial time-passed event at zero. After that, Update
 * runs only while a player component is registered and the goal is not yet met: it sends throttled
 * progress events and checks the deadline. Reaching the deadline sets goalAchieved, raises a
 * goal-achieved event and sends a jump-drive trigger for the first registered player.
 */
using System.Collections.Generic;

namespace PeldaNor
{
    public class SurviveTimeGoalSystemConfiguration : ISystemConfiguration
    {
        public float timeToSurvive;
    }

    public class SurviveTimeGoalSystem : System<SurviveTimeGoalSystemConfiguration>
    {
        /// <summary>
        /// Progress events go out at most once per 0.09 of the clock's normalized time, not on
        /// every frame.
        /// </summary>
        private static readonly float UPDATE_TIME_SURVIVED_INTERVAL = 0.09f;
        private List<PlayerComponent> playerComponents;
        private float lastEventTime;
        private bool goalAchieved;

        public SurviveTimeGoalSystem(SurviveTimeGoalSystemConfiguration configuration) : base(configuration)
        {
            playerComponents = new List<PlayerComponent>();
            lastEventTime = 0;
            goalAchieved = false;
        }

        protected override void OnSystemRegistered()
        {
            InvokeTimePassedEvent(0);
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            AddComponent<PlayerComponent>(component, playerComponents, null);
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            RemoveComponent<PlayerComponent>(component, playerComponents, null);
        }

        public override void Update()
        {
            if (playerComponents.Count > 0 && !goalAchieved)
            {
                float timePassed = Clock.GetNormalizedTime();
                if (timePassed - lastEventTime >= UPDATE_TIME_SURVIVED_INTERVAL)
                {
                    InvokeTimePassedEvent(timePassed);
                }
                // Clock time is compared directly with timeToSurvive, so the goal is measured from
                // the clock's zero, not from when players registered.
                if (timePassed >= Configuration.timeToSurvive)
                {
                    // Only the first registered player is used, and goalAchieved stops this branch
                    // from running again on later frames.
                    GoalAchieved(playerComponents[0]);
                }
            }
        }

        private void GoalAchieved(PlayerComponent playerComponent)
        {
            goalAchieved = true;
            SystemEventBus.GoalAchievedEvent.Invoke(new GoalAchievedEventData());
            // If that player has no JumpDriveComponent, the event carries a null component.
            SystemEventBus.JumpDriveTriggeredEvent.Invoke(new JumpDriveTriggeredEventData() { jumpDriveComponent = playerComponent.GetComponent<JumpDriveComponent>() });
        }

        private void InvokeTimePassedEvent(float currentTime)
        {
            lastEventTime = currentTime;
            SystemEventBus.GoalTimePassedEvent.Invoke(new GoalTimePassedEventData() { currentTime = currentTime, totalTime = Configuration.timeToSurvive });
        }
    }
}
