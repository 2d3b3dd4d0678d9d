/*
 * Fires spawn weapons when a trigger event arrives. It checks the cooldown and the owner's energy,
 * then either re-arms the weapon's existing spawned object or instantiates a new one under the
 * owner, and charges the energy cost. Each spawned object gets a lifespan and a scale-in that
 * reverses before the lifespan ends, so it grows in, stays, then shrinks out. Failures and
 * successful shots are announced on the event bus.
 */
using UnityEngine;

namespace PeldaNor
{
	public class SpawnWeaponSystem : SimpleSystem
	{
		protected override void OnSystemRegistered()
		{
			SystemEventBus.SpawnWeaponTriggeredEvent.Subscribe(OnSpawnWeaponTriggered);
		}

		public override void OnSystemUnRegistered()
		{
			SystemEventBus.SpawnWeaponTriggeredEvent.Unsubscribe(OnSpawnWeaponTriggered);
		}

		void TriggerWeapon(SpawnWeaponComponent weaponComponent, Vector3 target)
		{
			EnergyComponent energyComponent = weaponComponent.owner.GetComponent<EnergyComponent>();
			if(CanFire(weaponComponent, energyComponent))
			{
				FireWeapon(weaponComponent, energyComponent, target);
			}
		}

		bool CanFire(SpawnWeaponComponent weaponComponent, EnergyComponent energyComponent)
		{
			// The cooldown must be strictly exceeded. For example, a weapon last fired at 4 with a
			// cooldown of 2 can fire again only after time 6.
			bool canFire = Clock.GetNormalizedTime() > weaponComponent.lastActivationTime + weaponComponent.cooldown;
			// An owner without an EnergyComponent fires for free. A cooldown failure is reported
			// without checking energy.
			if(canFire && energyComponent != null)
			{
				if(energyComponent.currentEnergy < weaponComponent.energyCost)
				{
					canFire = false;
					SystemEventBus.SpawnWeaponFailedEvent.Invoke(new SpawnWeaponFailedEventData
					{
						weaponComponent = weaponComponent,
						reason = SpawnWeaponFailedEventData.FailedReason.NOT_ENOUGH_ENERGY
					});
				}
			}
			else if(!canFire)
			{
				SystemEventBus.SpawnWeaponFailedEvent.Invoke(new SpawnWeaponFailedEventData
				{
					weaponComponent = weaponComponent,
					reason = SpawnWeaponFailedEventData.FailedReason.IN_COOLDOWN
				});
			}
			return canFire;
		}

		void FireWeapon(SpawnWeaponComponent weaponComponent, EnergyComponent energyComponent, Vector3 target)
		{
			Archetype archetype = weaponComponent.instancedArchetype;
			ScaleOverTimeComponent archetypeScale = archetype != null ?
				archetype.GetComponent<ScaleOverTimeComponent>() : null;
			// Reuse happens only while the previous object is idle: its forward scaling is done
			// and its shrink is scheduled but has not begun.
			if(archetype != null && archetypeScale != null && !archetypeScale.scaling && archetypeScale.reverseScaling)
			{
				//We can just re utilize the archetype as it is still prepared to attack
				Object.DestroyImmediate(weaponComponent.instancedArchetype.GetComponent<LifespanComponent>());
				Object.DestroyImmediate(weaponComponent.instancedArchetype.GetComponent<ScaleOverTimeComponent>());
				archetype.gameObject.AddComponent<LifespanComponent>().lifespan = weaponComponent.lifespan;
				archetypeScale = archetype.gameObject.AddComponent<ScaleOverTimeComponent>();
				archetypeScale.targetScale = archetype.transform.localScale;
				archetypeScale.scaleDuration = 0.4f;
				archetypeScale.reverseScaleWithLifespan = true;
			}
			else
			{
				archetype = Object.Instantiate(weaponComponent.archetype, weaponComponent.owner.transform);
				archetype.gameObject.AddComponent<FactionComponent>().faction = weaponComponent.owner.GetComponent<FactionComponent>().faction;
				archetype.GetComponent<DamageComponent>().owner = weaponComponent.owner.gameObject;
				archetype.gameObject.AddComponent<LifespanComponent>().lifespan = weaponComponent.lifespan;
				archetypeScale = archetype.gameObject.AddComponent<ScaleOverTimeComponent>();
				archetypeScale.targetScale = archetype.transform.localScale;
				archetypeScale.scaleDuration = 0.4f;
				archetypeScale.reverseScaleWithLifespan = true;
				// The target scale is read before this line sets the scale to zero, so the new
				// object grows from nothing to its prefab size.
				archetype.transform.localScale = new Vector3(0f, 0f, 0f);
			}
			weaponComponent.lastActivationTime = Clock.GetNormalizedTime();
			weaponComponent.instancedArchetype = archetype;

			if(energyComponent != null)
			{
				EnergyLogic.UseEnergy(SystemEventBus, energyComponent, weaponComponent.energyCost);
			}
			
			SystemEventBus.SpawnWeaponFiredEvent.Invoke(new SpawnWeaponFiredEventData 
			{
				weaponComponent = weaponComponent,
				archetypeSpawned = archetype,
				target = target
			});
		}

		private void OnSpawnWeaponTriggered(SpawnWeaponTriggeredEventData eventData)
		{
			TriggerWeapon(eventData.weaponComponent, eventData.target);
		}
	}
}
