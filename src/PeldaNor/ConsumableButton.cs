/*
 * Shows one of the ship's skill weapons, picked by weaponIndex, as a button with an icon, a
 * cooldown mask and an optional uses counter. A click only raises a SkillWeaponTriggeredEvent; the
 * cooldown and counter refresh when SkillWeaponFired is later called with the same weapon, so the
 * button reacts to the activation rather than to the click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    public class ConsumableButton : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        Button button = default;

        [SerializeField]
        Image icon = default;

        [SerializeField]
        Image mask = default;

        [SerializeField]
        RectTransform counterPanel = default;

        [SerializeField]
        Text counterLabel = default;

        [Header("Configuration")]
        [SerializeField]
        int weaponIndex = 0;

        SkillWeaponComponent skillWeaponComponent;

        ConsumableComponent consumableComponent;

        void Awake() {
            button.onClick.AddListener(OnUseBuffWeaponButtonClicked);
        }

        /// <summary>
        /// Hides the whole button when the ship has no skill weapon at weaponIndex, for example
        /// index 1 with a single weapon; the icon is replaced only if the weapon defines one.
        /// </summary>
        public void SetShip(Ship ship) {
            if(ship.skillWeapons.Length > weaponIndex) {
                gameObject.SetActive(true);
                skillWeaponComponent = ship.skillWeapons[weaponIndex].skillWeaponComponent;
                consumableComponent = skillWeaponComponent.GetComponent<ConsumableComponent>();
                if (skillWeaponComponent.actionIcon != null) {
                    icon.sprite = skillWeaponComponent.actionIcon;
                }
                UpdateUses();
            } else {
                gameObject.SetActive(false);
            }
        }

        public void SkillWeaponFired(SkillWeaponComponent usedWeaponComponent) {
            if(usedWeaponComponent == skillWeaponComponent) {
                StartCoroutine(Cooldown(skillWeaponComponent.cooldown));
                UpdateUses();
            }
        }

        /// <summary>
        /// The counter appears only for weapons carrying a ConsumableComponent.
        /// </summary>
        void UpdateUses() {
            if (consumableComponent != null) {
                counterPanel.gameObject.SetActive(true);
                counterLabel.text = consumableComponent.currentUses.ToString();
            } else {
                counterPanel.gameObject.SetActive(false);
            }
        }

        void OnUseBuffWeaponButtonClicked() {
            if (skillWeaponComponent != null) {
                // The target is the weapon owner's own object.
                Context.World.SystemEventBus.SkillWeaponTriggeredEvent.Invoke(new SkillWeaponTriggeredEventData() {
                    weaponComponent = skillWeaponComponent,
                    target = skillWeaponComponent.owner.gameObject
                });
            }
        }

        /// <summary>
        /// Disables the button and fills the mask from 0 toward 1 over the given time by Time.time;
        /// with time 2, one second in gives 0.5. A time of zero or less skips the loop and
        /// re-enables the button at once.
        /// </summary>
        System.Collections.IEnumerator Cooldown(float time) {
            button.interactable = false;
            float startTime = Time.time;
            while (Time.time - startTime < time) {
                mask.fillAmount = Math.Min((Time.time - startTime) / time, 1);
                yield return new WaitForEndOfFrame();
            }
            mask.fillAmount = 1;
            button.interactable = true;
        }

    }
}
