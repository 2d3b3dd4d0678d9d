/*
 * Tracks the player's ship by holding its health and energy components, taken when the player
 * spawns and released when the player dies. Damage and energy events from the bus are compared by
 * reference with those components, so only the player's own values refresh the bars. Repair and
 * recharge effects are forwarded to the bars as pickups. The bars read the live values from the
 * components themselves; this panel only tells them when to refresh.
 */
using UnityEngine;

namespace PeldaNor {
    /// <summary>
    /// Connects the player's health and energy components to their bars and sends matching events
    /// to them.
    /// </summary>
    public class ShipStatePanel : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        ShipHealthBar shipHealthBar = default;

        [SerializeField]
        ShipEnergyBar shipEnergyBar = default;

        /// <summary>
        /// Kept here only to filter incoming events; each bar holds its own reference for reading
        /// values.
        /// </summary>
        HealthComponent shipHealthComponent;
        EnergyComponent shipEnergyComponent;

        void Awake() {
            Context.SystemEventBus.PlayerSpawnedEvent.Subscribe(OnPlayerSpawned);
            Context.SystemEventBus.UnitSkillAppliedEvent.Subscribe(OnUnitSkillApplied);
            Context.SystemEventBus.HealthDamagedEvent.Subscribe(OnHealthDamaged);
            Context.SystemEventBus.EnergyUsedEvent.Subscribe(OnEnergyUsed);
            Context.SystemEventBus.EnergyRechargedEvent.Subscribe(OnEnergyRecharged);
            Context.SystemEventBus.PlayerDeadEvent.Subscribe(OnPlayerDead);
        }

        void OnDestroy() {
            Context.SystemEventBus.PlayerSpawnedEvent.Unsubscribe(OnPlayerSpawned);
            Context.SystemEventBus.UnitSkillAppliedEvent.Unsubscribe(OnUnitSkillApplied);
            Context.SystemEventBus.HealthDamagedEvent.Unsubscribe(OnHealthDamaged);
            Context.SystemEventBus.EnergyUsedEvent.Unsubscribe(OnEnergyUsed);
            Context.SystemEventBus.EnergyRechargedEvent.Unsubscribe(OnEnergyRecharged);
            Context.SystemEventBus.PlayerDeadEvent.Unsubscribe(OnPlayerDead);
        }

        /// <summary>
        /// Called with a ship on spawn and with null on death; a later spawn just replaces the
        /// tracked components and refreshes both bars.
        /// </summary>
        void SetShip(Ship ship) {
            if (ship != null) {
                shipHealthComponent = ship.GetComponent<HealthComponent>();
                shipEnergyComponent = ship.GetComponent<EnergyComponent>();
                shipHealthBar.SetHealthComponent(shipHealthComponent);
                shipEnergyBar.SetEnergyComponent(shipEnergyComponent);
            } else {
                // The bars are zeroed before their components are cleared, so the last shown value
                // is not left stale.
                shipHealthBar.ShipDestroyed();
                shipEnergyBar.ShipDestroyed();
                // Passing null only clears the bar's reference, so the zeros written above stay on
                // screen.
                shipHealthBar.SetHealthComponent(null);
                shipEnergyBar.SetEnergyComponent(null);
                // Cleared so events from the dead ship's components stop matching in the handlers
                // below.
                shipHealthComponent = null;
                shipEnergyComponent = null;
            }
        }

        void OnPlayerSpawned(PlayerSpawnedEventData eventData) {
            // If the spawned player has no Ship component, GetComponent returns null and SetShip
            // takes the death path, zeroing both bars.
            SetShip(eventData.playerComponent.GetComponent<Ship>());
        }

        void OnUnitSkillApplied(UnitEffectAppliedEventData eventData) {
            // Repair and recharge amounts are shown as pickups; other effect types are ignored.
            switch (eventData.effectType) {
                case UnitEffectType.Repair:
                    shipHealthBar.HealthBoostPicked(eventData.amount);
                    break;

                case UnitEffectType.Recharge:
                    shipEnergyBar.EnergyBoostPicked(eventData.amount);
                    break;
            }
        }

        void OnHealthDamaged(HealthDamagedEventData eventData) {
            // Damage to other units is ignored; only the tracked player ship updates the bar.
            if (eventData.healthComponent == shipHealthComponent) {
                shipHealthBar.UpdateHealthValue();
            }
        }

        void OnEnergyUsed(EnergyUsedEventData eventData) {
            if (eventData.energyComponent == shipEnergyComponent) {
                shipEnergyBar.UpdateEnergyValue();
            }
        }

        /// <summary>
        /// Recharges use the same reference check as energy use, so both paths refresh the same
        /// bar.
        /// </summary>
        void OnEnergyRecharged(EnergyRechargedEventData eventData) {
            if (eventData.energyComponent == shipEnergyComponent) {
                shipEnergyBar.UpdateEnergyValue();
            }
        }

        /// <summary>
        /// The event data is not read; any player death clears the panel.
        /// </summary>
        void OnPlayerDead(PlayerDeadEventData eventData) {
            SetShip(null);
        }

    }
}
