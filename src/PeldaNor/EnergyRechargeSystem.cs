/*
 * Recharges tracked energy components over time: each update, a component below its maximum gains
 * rechargeAmount once more than rechargeFrequency has passed since its last recharge, and an event
 * reports the gain. Components join and leave the tracked set through the register and unregister
 * callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor {
	public class EnergyRechargeSystem : SimpleSystem {
		/// <summary>
		/// A set, so a component registered twice is still recharged once per update.
		/// </summary>
		private readonly HashSet<EnergyComponent> energyComponents;

		public EnergyRechargeSystem() {
			energyComponents = new HashSet<EnergyComponent>();
		}

		public override void Update() {
			foreach (EnergyComponent energyComponent in energyComponents) {
				if (CanRechargeEnergy(energyComponent)) {
					RechargeEnergy(energyComponent);
				} else if (energyComponent.currentEnergy == energyComponent.maxEnergy) {
					// A full component keeps its timer reset to now, so once it loses energy it
					// waits a whole rechargeFrequency before its first recharge instead of
					// refilling at once.
					energyComponent.lastRechargeTime = Clock.GetNormalizedTime();
				}
			}
		}

		public override void OnComponentRegistered(SystemComponent component) {
			AddComponent(component, energyComponents);
		}

		public override void OnComponentUnregistered(SystemComponent component) {
			RemoveComponent(component, energyComponents);
		}

		private bool CanRechargeEnergy(EnergyComponent energyComponent) {
			// Strict comparison: a recharge fires only once more than rechargeFrequency has passed
			// since the last one.
			return energyComponent.lastRechargeTime + energyComponent.rechargeFrequency < Clock.GetNormalizedTime()
				   && energyComponent.currentEnergy < energyComponent.maxEnergy;
		}

		private void RechargeEnergy(EnergyComponent energyComponent) {
			// Clamped to maxEnergy, e.g. 95 + 10 with max 100 gives 100, and the event reports the 5
			// actually added.
			int energyBefore = energyComponent.currentEnergy;
			energyComponent.currentEnergy = Mathf.Min(
				energyComponent.currentEnergy + energyComponent.rechargeAmount, energyComponent.maxEnergy);
			// Restarting the timer spaces successive recharges at least rechargeFrequency apart.
			energyComponent.lastRechargeTime = Clock.GetNormalizedTime();
			SystemEventBus.EnergyRechargedEvent.Invoke(new EnergyRechargedEventData {
				energyComponent = energyComponent, energyRecharged = energyComponent.currentEnergy - energyBefore
			});
		}
	}
}
