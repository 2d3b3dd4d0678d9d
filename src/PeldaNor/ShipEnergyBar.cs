/*
 * Shows the ship's energy as a slider and a numeric label. After a pickup the label shows the
 * gained amount for one second while the slider keeps updating; showLabel blocks label writes
 * during that second and a coroutine restores the current value afterwards. A component must be
 * set through SetEnergyComponent before UpdateEnergyValue or a pickup is handled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    public class ShipEnergyBar : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        Slider energyProgressBar = default;

        [SerializeField]
        Text energyValueLabel = default;

        EnergyComponent energyComponent;
        bool showLabel;
        Coroutine showValueCoroutine;

        public void SetEnergyComponent(EnergyComponent energyComponent) {
            this.energyComponent = energyComponent;
            // Passing null leaves showLabel as it was and draws nothing.
            if (energyComponent != null) {
                showLabel = true;
                UpdateEnergyValue();
            }
        }

        public void UpdateEnergyValue() {
            if (showLabel) {
                UpdateLabelValue();
            }
            UpdateProgressBarValue();
        }

        void UpdateProgressBarValue() {
            // The float casts keep the ratio fractional: 30 of 120 gives 0.25.
            energyProgressBar.value = (float) energyComponent.currentEnergy / (float) energyComponent.maxEnergy;
        }

        void UpdateLabelValue() {
            energyValueLabel.text = energyComponent.currentEnergy.ToString();
        }

        public void ShipDestroyed() {
            energyProgressBar.value = 0;
            energyValueLabel.text = "0";
        }

        public void EnergyBoostPicked(int amount) {
            UpdateProgressBarValue();
            // Example: an amount of 15 shows +15.
            energyValueLabel.text = "+" + amount;
            ShowEnergyValueAgainIn(1);
        }

        void ShowEnergyValueAgainIn(float time) {
            showLabel = false;
            // A later pickup keeps its amount for the whole time, so the earlier wait is dropped.
            if (showValueCoroutine != null) {
                StopCoroutine(showValueCoroutine);
            }
            showValueCoroutine = StartCoroutine(ShowEnergyValueCoroutine(time));
        }

        System.Collections.IEnumerator ShowEnergyValueCoroutine(float time) {
            yield return new WaitForSeconds(time);
            showLabel = true;
            // Skips the refresh if the component was cleared during the wait.
            if (energyComponent != null) {
                UpdateEnergyValue();
            }
        }

    }
}
