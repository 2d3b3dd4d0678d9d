/*
 * Runs a survival timer that starts on every player spawn and stops on player death. UpdateTime
 * publishes elapsed time right away and then every 0.09 seconds until timeToSurvive is reached. It
 * then raises the achieved event and fires the first listed player's jump drive.
 */
using System.Collections;
using UnityEngine;

namespace PeldaNor
{
    public class SurviveTimeGoalConfiguration : SystemConfiguration
    {
        public float timeToSurvive;
    }

    public class SurviveTimeGoal : AbstractSystem<SurviveTimeGoalConfiguration>
    {
        /// <summary>
        /// Seconds between elapsed-time updates.
        /// </summary>
        private static readonly float UPDATE_TIME_SURVIVED_INTERVAL = 0.09f;
        private Coroutine updateTimeCoroutine;

        protected override void Initialize() {
            SystemEventBus.PlayerSpawnedEvent.Subscribe(OnPlayerSpawned);
            SystemEventBus.PlayerDeadEvent.Subscribe(OnPlayerDead);
        }

        private void OnDestroy() {
            SystemEventBus.PlayerSpawnedEvent.Unsubscribe(OnPlayerSpawned);
            SystemEventBus.PlayerDeadEvent.Unsubscribe(OnPlayerDead);
        }

        protected override void OnConfigurationSet() {
        }

        /// <summary>
        /// The final update may exceed timeToSurvive by up to one interval: with 60 to survive,
        /// 59.95 is followed by about 60.04, and the loop exits. If TimePassed already meets the
        /// target, the goal completes after a single update. A player must still be in GameHelper's
        /// list at that point.
        /// </summary>
        private IEnumerator UpdateTime() {
            var timePassed = TimePassed();
            InvokeTimePassedEvent(timePassed);

            while (timePassed < Configuration.timeToSurvive) {
                yield return new WaitForSeconds(UPDATE_TIME_SURVIVED_INTERVAL);
                timePassed = TimePassed();
                InvokeTimePassedEvent(timePassed);
            }

            GoalAchieved(GameHelper.PlayerComponents[0]);
        }

        private void GoalAchieved(PlayerComponent playerComponent) {
            // notify itself so it can sign up goal via Goals
            SystemEventBus.GoalAchievedEvent.Invoke(new GoalAchievedEventData());

            // success behaviour for the active goal
            playerComponent.GetComponent<JumpDrive>().Trigger();
        }

        /// <summary>
        /// Each update carries the target so the display can show progress against it.
        /// </summary>
        private void InvokeTimePassedEvent(float currentTime) {
            SystemEventBus.GoalTimePassedEvent.Invoke(new GoalTimePassedEventData() {
                currentTime = currentTime,
                totalTime = Configuration.timeToSurvive
            });
        }

        private void OnPlayerSpawned(PlayerSpawnedEventData eventData) {
            // Each spawn restarts the timer, so only one runs for OnPlayerDead to stop.
            if (updateTimeCoroutine != null) {
                StopCoroutine(updateTimeCoroutine);
            }
            updateTimeCoroutine = StartCoroutine(UpdateTime());
        }

        /// <summary>
        /// The reference is kept; the next spawn stops it again and replaces it.
        /// </summary>
        private void OnPlayerDead(PlayerDeadEventData eventData) {
            if (updateTimeCoroutine != null) {
                StopCoroutine(updateTimeCoroutine);
            }
        }
    }
}
