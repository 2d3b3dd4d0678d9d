/*
 * Drives a progress bar for the player's barrier through three states. A player-owned spawn weapon
 * firing a barrier that has both a lifespan and a scale over time moves it to Active, where the
 * bar drains as the lifespan runs out. The bus's reverse-scaling event for that same scale
 * component moves it to Recharging, where the bar fills toward the end of the weapon's cooldown
 * before returning to Ready and hiding bar and label. Update reads the cached components every
 * frame only in Active and Recharging, so those fields must be set before entering either state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class BarrierTimerBar : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        Text progressBarLabel = default;

        [SerializeField]
        Slider progressBar = default;

        LifespanComponent barrierLifespanComponent;

        ScaleOverTimeComponent barrierScaleOverTimeComponent;

        /// <summary>
        /// Starts as Ready, the enum's default value, so Update does nothing until a barrier is
        /// fired.
        /// </summary>
        UpdateState updateState;

        SpawnWeaponComponent spawnWeaponComponent;

        const string BARRIER_RECHARGING_KEY = "BarrierTimeBar/RechargingLabel";

        /// <summary>
        /// Subscribes here and unsubscribes in OnDestroy, so the bus keeps no handlers of a
        /// destroyed bar.
        /// </summary>
        void Awake() {
            Context.SystemEventBus.SpawnWeaponFiredEvent.Subscribe(OnSpawnWeaponFired);
            Context.SystemEventBus.ReverseScalingWithLifespanEvent.Subscribe(OnReverseScalingWithLifespan);
        }

        void OnDestroy() {
            Context.SystemEventBus.SpawnWeaponFiredEvent.Unsubscribe(OnSpawnWeaponFired);
            Context.SystemEventBus.ReverseScalingWithLifespanEvent.Unsubscribe(OnReverseScalingWithLifespan);
        }

        void Start() {
            progressBar.gameObject.SetActive(false);
        }

        void Update() {

            switch (updateState) {

                case UpdateState.Active:
                    UpdateBarrierActive();
                    break;

                case UpdateState.Recharging:
                    UpdateBarrierRecharging();
                    break;

            }
        }

        void UpdateBarrierActive() {
            // Both spans leave out the last scaleDuration seconds, so the bar reaches zero once
            // only that much lifespan remains. Example: lifespan 5, scaleDuration 1 and
            // GetTimeLeft 3 give 2 / 4 = 0.5.
            float timeLeft = ComponentLogic.GetTimeLeft(barrierLifespanComponent, Context.World.GetNormalizedTime()) - barrierScaleOverTimeComponent.scaleDuration;
            float totalTime = barrierLifespanComponent.lifespan - barrierScaleOverTimeComponent.scaleDuration;
            progressBar.value = Mathf.Clamp01(timeLeft / totalTime);
        }

        void UpdateBarrierRecharging() {
            // The cooldown counts from lastActivationTime, and the barrier's lifespan is taken off
            // it to get the span the bar fills over. Example: cooldown 10, lifespan 4, fired at 0,
            // now 7 gives timeLeft 3, totalTime 6, value 1 - 0.5 = 0.5.
            float timeLeft = spawnWeaponComponent.lastActivationTime + spawnWeaponComponent.cooldown - Context.World.GetNormalizedTime();
            float totalTime = spawnWeaponComponent.cooldown - barrierLifespanComponent.lifespan;
            progressBar.value = 1 - Mathf.Clamp01(timeLeft / totalTime);
            // Once the cooldown has passed, the bar is hidden and the state goes back to Ready.
            if (timeLeft <= 0) {
                SetBarrierStateReady();
            }
        }

        void SetBarrierStateReady() {
            // With the barrier components cleared, a later reverse-scaling event for the old
            // barrier can no longer match.
            barrierLifespanComponent = null;
            barrierScaleOverTimeComponent = null;
            progressBarLabel.gameObject.SetActive(false);
            progressBar.gameObject.SetActive(false);
            updateState = UpdateState.Ready;
        }

        /// <summary>
        /// The firing weapon is kept too, because recharge progress is measured against its
        /// cooldown and lastActivationTime.
        /// </summary>
        void SetBarrierStateActive(SpawnWeaponComponent spawnWeaponComponent, LifespanComponent barrierLifespanComponent, ScaleOverTimeComponent barrierScaleOverTimeComponent) {
            this.spawnWeaponComponent = spawnWeaponComponent;
            this.barrierLifespanComponent = barrierLifespanComponent;
            this.barrierScaleOverTimeComponent = barrierScaleOverTimeComponent;
            progressBarLabel.gameObject.SetActive(false);
            progressBar.gameObject.SetActive(true);
            updateState = UpdateState.Active;
        }

        void SetBarrierStateRecharging() {
            progressBarLabel.gameObject.SetActive(true);
            progressBar.gameObject.SetActive(true);
            progressBarLabel.text = LocalizationUtils.LocalizeOrKey(BARRIER_RECHARGING_KEY).ToUpper();
            updateState = UpdateState.Recharging;
        }

        /// <summary>
        /// Only weapons owned by the player drive this bar; spawned archetypes without a lifespan
        /// or without a scale over time are ignored.
        /// </summary>
        void OnSpawnWeaponFired(SpawnWeaponFiredEventData eventData) {
            if (eventData.weaponComponent.owner.GetComponent<PlayerComponent>() != null) {
                LifespanComponent lifespanComponent = eventData.archetypeSpawned.GetComponent<LifespanComponent>();
                // UpdateBarrierActive reads scaleDuration from it, and its shrink starts the recharge.
                ScaleOverTimeComponent scaleOverTimeComponent = eventData.archetypeSpawned.GetComponent<ScaleOverTimeComponent>();
                if (lifespanComponent != null && scaleOverTimeComponent != null) {
                    SetBarrierStateActive(eventData.weaponComponent, lifespanComponent, scaleOverTimeComponent);
                }
            }
        }

        void OnReverseScalingWithLifespan(ReverseScalingWithLifespanEventData eventData) {
            // A reference match ties the event to the barrier this bar tracks; scaling events from
            // any other object are ignored.
            if(barrierScaleOverTimeComponent == eventData.scaleOverTimeComponent) {
                SetBarrierStateRecharging();
            }
        }

        enum UpdateState {
            Ready,
            Active,
            Recharging
        }

    }
}
