/*
 * Shows the ship's health as a slider and a numeric label. After a pickup the label shows the
 * gained amount for one second while the slider keeps updating; showLabel blocks label writes
 * during that second and a coroutine restores the current value afterwards. A component must be
 * set through SetHealthComponent before UpdateHealthValue or a pickup is handled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    public class ShipHealthBar : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        Slider healthProgressBar = default;

        [SerializeField]
        Text healthValueLabel = default;

        HealthComponent healthComponent;
        bool showLabel;
        Coroutine showValueCoroutine;

        public void SetHealthComponent(HealthComponent healthComponent) {
            this.healthComponent = healthComponent;
            // Passing null leaves showLabel as it was and draws nothing.
            if (healthComponent != null) {
                showLabel = true;
                UpdateHealthValue();
            }
        }

        public void UpdateHealthValue() {
            if (showLabel) {
                UpdateLabelValue();
            }
            UpdateProgressBarValue();
        }

        void UpdateProgressBarValue() {
            // The float casts keep the ratio fractional: 45 of 60 gives 0.75.
            healthProgressBar.value = (float) healthComponent.currentHealth / (float)healthComponent.maxHealth;
        }

        void UpdateLabelValue() {
            healthValueLabel.text = healthComponent.currentHealth.ToString();
        }

        public void ShipDestroyed() {
            healthProgressBar.value = 0;
            healthValueLabel.text = "0";
        }

        public void HealthBoostPicked(int amount) {
            UpdateProgressBarValue();
            // Example: an amount of 20 shows +20.
            healthValueLabel.text = "+" + amount;
            ShowHealthValueAgainIn(1);
        }

        void ShowHealthValueAgainIn(float time) {
            showLabel = false;
            // A later pickup keeps its amount for the whole time, so the earlier wait is dropped.
            if (showValueCoroutine != null) {
                StopCoroutine(showValueCoroutine);
            }
            showValueCoroutine = StartCoroutine(ShowHealthValueCoroutine(time));
        }

        System.Collections.IEnumerator ShowHealthValueCoroutine(float time) {
            yield return new WaitForSeconds(time);
            showLabel = true;
            // Skips the refresh if the component was cleared during the wait.
            if (healthComponent != null) {
                UpdateHealthValue();
            }
        }

    }
}
