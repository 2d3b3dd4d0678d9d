/*
 * Listens on the system event bus for five kinds of goal progress and rewrites one text label
 * whenever any of them arrives. Each handler first replaces the stored prefix with its own
 * localized, upper-cased label, then passes its numbers to UpdateValue, which appends them to that
 * prefix. The panel does not remember which goal type is active, so the label simply follows the
 * latest event. Subscriptions are made in Awake and removed in OnDestroy, and the two lists must
 * stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    /// <summary>
    /// Shows progress for whichever goal type last sent an event, as a localized prefix followed by
    /// the value.
    /// </summary>
    public class PlayerGoalPanel : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        Text goalLabel = default;

        /// <summary>
        /// Prefix from the most recent handler. It is null until the first goal event, which is why
        /// the loading text is written straight to the label instead.
        /// </summary>
        string goalText;

        /// <summary>
        /// Each key is localized again on every event rather than cached, so every refresh calls
        /// LocalizationUtils.LocalizeOrKey.
        /// </summary>
        static readonly string KEY_LOADING_LABEL = "InGame/PlayerGoalPanel/LoadingLabel";
        static readonly string KEY_TIME_SURVIVED_LABEL = "InGame/PlayerGoalPanel/TimeSurvivedLabel";
        static readonly string KEY_TARGETS_DESTROYED_LABEL = "InGame/PlayerGoalPanel/TargetsDestroyedLabel";
        static readonly string KEY_RESOURCES_GATHERED_LABEL = "InGame/PlayerGoalPanel/ResourcesGatheredLabel";
        static readonly string KEY_TARGET_HEALTH_LABEL = "InGame/PlayerGoalPanel/TargetHealthLabel";
        static readonly string KEY_CURRENT_SCORE_LABEL = "InGame/PlayerGoalPanel/CurrentScoreLabel";

        void Awake() {
            Context.SystemEventBus.GoalTimePassedEvent.Subscribe(OnGoalTimePassed);
            Context.SystemEventBus.GoalTargetDestroyedEvent.Subscribe(OnGoalTargetDestroyed);
            Context.SystemEventBus.GoalResourceGatheredEvent.Subscribe(OnGoalResourceGathered);
            Context.SystemEventBus.GoalTargetHealthUpdatedEvent.Subscribe(OnGoalTargetHealthUpdated);
            Context.SystemEventBus.GoalLeaderboardUpdatedEvent.Subscribe(OnGoalLeaderboardUpdated);
            // Shows the loading text until the first goal event sets a prefix.
            goalLabel.text = LocalizationUtils.LocalizeOrKey(KEY_LOADING_LABEL).ToUpper();
        }

        /// <summary>
        /// Every handler added in Awake is removed here; a handler left on the bus would write into
        /// a destroyed label.
        /// </summary>
        void OnDestroy() {
            Context.SystemEventBus.GoalTimePassedEvent.Unsubscribe(OnGoalTimePassed);
            Context.SystemEventBus.GoalTargetDestroyedEvent.Unsubscribe(OnGoalTargetDestroyed);
            Context.SystemEventBus.GoalResourceGatheredEvent.Unsubscribe(OnGoalResourceGathered);
            Context.SystemEventBus.GoalTargetHealthUpdatedEvent.Unsubscribe(OnGoalTargetHealthUpdated);
            Context.SystemEventBus.GoalLeaderboardUpdatedEvent.Unsubscribe(OnGoalLeaderboardUpdated);
        }

        /// <summary>
        /// Formats as "current / max", for example "12 / 30".
        /// </summary>
        void UpdateValue(string current, string max) {
            UpdateValue(current + " / " + max);
        }

        /// <summary>
        /// No separator is added between prefix and value, so any spacing has to come from the
        /// localized text itself.
        /// </summary>
        void UpdateValue(string current) {
            // goalText must be set first; every handler assigns it before calling this.
            goalLabel.text = goalText + current;
        }

        void OnGoalTimePassed(GoalTimePassedEventData eventData) {
            goalText = LocalizationUtils.LocalizeOrKey(KEY_TIME_SURVIVED_LABEL).ToUpper();
            // Times are rounded to whole units for display.
            UpdateValue(eventData.currentTime.ToString("0"), eventData.totalTime.ToString("0"));
        }

        void OnGoalTargetDestroyed(GoalTargetDestroyedEventData eventData) {
            goalText = LocalizationUtils.LocalizeOrKey(KEY_TARGETS_DESTROYED_LABEL).ToUpper();
            // Counts use plain ToString with no format, so they appear exactly as the event
            // reports them.
            UpdateValue(eventData.currentTargetsDestroyed.ToString(), eventData.totalTargetsToDestroy.ToString());
        }

        void OnGoalResourceGathered(GoalResourceGatheredEventData eventData) {
            goalText = LocalizationUtils.LocalizeOrKey(KEY_RESOURCES_GATHERED_LABEL).ToUpper();
            UpdateValue(eventData.currentResourcesGathered.ToString(), eventData.totalResourcesToGather.ToString());
        }

        void OnGoalTargetHealthUpdated(GoalTargetHealthUpdatedEventData eventData) {
            goalText = LocalizationUtils.LocalizeOrKey(KEY_TARGET_HEALTH_LABEL).ToUpper();
            // Unlike the time goal, health is shown without a rounding format.
            UpdateValue(eventData.currentHealth.ToString(), eventData.maxHealth.ToString());
        }

        void OnGoalLeaderboardUpdated(GoalLeaderboardUpdatedEventData eventData) {
            goalText = LocalizationUtils.LocalizeOrKey(KEY_CURRENT_SCORE_LABEL).ToUpper();
            // Score goals have no maximum, so only the current value is shown.
            UpdateValue(eventData.currentScore.ToString());
        }

    }
}
