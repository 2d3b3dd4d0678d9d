/*
 * Keeps two consumable buttons in step with the player's ship through bus events. A spawn hands
 * them the Ship found on the player component's object, a death hides them, and each skill weapon
 * activation is passed to both, which ignore weapons that are not theirs. Handlers are added in
 * Awake and removed in OnDestroy.
 */
using UnityEngine;

namespace PeldaNor {
    public class ShipActionPanel : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        ConsumableButton consumableButtonOne = default;

        [SerializeField]
        ConsumableButton consumableButtonTwo = default;

        void Awake() {
            Context.SystemEventBus.PlayerSpawnedEvent.Subscribe(OnPlayerSpawned);
            Context.SystemEventBus.PlayerDeadEvent.Subscribe(OnPlayerDead);
            Context.SystemEventBus.SkillWeaponActivatedEvent.Subscribe(OnSkillWeaponActivated);
        }

        void OnDestroy() {
            Context.SystemEventBus.PlayerSpawnedEvent.Unsubscribe(OnPlayerSpawned);
            Context.SystemEventBus.PlayerDeadEvent.Unsubscribe(OnPlayerDead);
            Context.SystemEventBus.SkillWeaponActivatedEvent.Unsubscribe(OnSkillWeaponActivated);
        }

        void SetShip(Ship ship) {
            // SetShip itself hides a button again when the ship has no weapon at that button's
            // index.
            if (ship != null) {
                consumableButtonOne.gameObject.SetActive(true);
                consumableButtonTwo.gameObject.SetActive(true);
                consumableButtonOne.SetShip(ship);
                consumableButtonTwo.SetShip(ship);
            } else {
                consumableButtonOne.gameObject.SetActive(false);
                consumableButtonTwo.gameObject.SetActive(false);
            }
        }

        void OnPlayerSpawned(PlayerSpawnedEventData eventData) {
            // If GetComponent finds no Ship, both buttons are hidden just as on death.
            SetShip(eventData.playerComponent.GetComponent<Ship>());
        }

        void OnPlayerDead(PlayerDeadEventData eventData) {
            SetShip(null);
        }

        void OnSkillWeaponActivated(SkillWeaponActivatedEventData eventData) {
            consumableButtonOne.SkillWeaponFired(eventData.weaponComponent);
            consumableButtonTwo.SkillWeaponFired(eventData.weaponComponent);
        }

    }
}
