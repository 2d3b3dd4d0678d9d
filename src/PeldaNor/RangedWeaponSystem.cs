/*
 * Turns ranged-weapon trigger events into projectiles, subject to a cooldown and, where the owner
 * has an EnergyComponent, an energy cost. A trigger flows through CanFire, then ActivateWeapon,
 * which spends energy, stamps lastActivationTime and raises the activated event. Weapons with a
 * charge time wait in a queue that Update polls each frame; the rest fire at once. FireWeapon
 * spawns and configures the projectile and raises the fired event.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PeldaNor {
    public class RangedWeaponSystem : SimpleSystem {
        /// <summary>
        /// Holds the target captured at trigger time, so a charged shot still goes at that target
        /// when it fires later.
        /// </summary>
        class ActivatedWeapon {
            public RangedWeaponComponent component;
            public GameObject target;
        }
        
        /// <summary>
        /// ActivatedWeapon does not override equality, so every activation is its own entry, even
        /// for the same weapon.
        /// </summary>
        private readonly HashSet<ActivatedWeapon> activatedWeapons;

        public RangedWeaponSystem() {
            activatedWeapons = new HashSet<ActivatedWeapon>();
        }

        protected override void OnSystemRegistered() {
            SystemEventBus.RangedWeaponTriggeredEvent.Subscribe(OnRangedWeaponTriggered);
        }

        public override void OnSystemUnRegistered() {
            SystemEventBus.RangedWeaponTriggeredEvent.Unsubscribe(OnRangedWeaponTriggered);
        }

        public override void Update() {
            if (activatedWeapons.Count > 0) {
                foreach (var activatedWeapon in activatedWeapons.ToList()) { // ToList to avoid modification exception
                    var weapon = activatedWeapon.component;
                    if (weapon == null) {
                        // The weapon went with its ship while charging, so its shot is dropped.
                        activatedWeapons.Remove(activatedWeapon);
                        continue;
                    }
                    // The charge timer reuses lastActivationTime: activated at 10 with duration
                    // 0.5, the shot fires on the first Update at 10.5 or later.
                    var shouldFire = weapon.lastActivationTime + weapon.activationDuration <= Clock.GetNormalizedTime();
                    if (shouldFire) {
                        FireWeapon(activatedWeapon.component, activatedWeapon.target);
                        activatedWeapons.Remove(activatedWeapon);
                    }
                }
            }
        }

        private void TriggerWeapon(RangedWeaponComponent weaponComponent, GameObject target) {
            var owner = weaponComponent.owner;
            // May be null; an owner without energy skips both the energy check and the energy
            // cost.
            var energyComponent = owner.GetComponent<EnergyComponent>();
            if (CanFire(weaponComponent, energyComponent, target)) {
                ActivateWeapon(weaponComponent, energyComponent, target);
            }
        }

        /// <summary>
        /// Energy is spent and the time is stamped before the activated event is raised, so
        /// listeners already see the new state. The same stamp starts both the cooldown and the
        /// charge timer.
        /// </summary>
        private void ActivateWeapon(RangedWeaponComponent weaponComponent, EnergyComponent energyComponent, GameObject target) { 
            if (energyComponent != null) {
                EnergyLogic.UseEnergy(SystemEventBus, energyComponent, weaponComponent.energyCost);
            }
            
            weaponComponent.lastActivationTime = Clock.GetNormalizedTime();
            SystemEventBus.RangedWeaponActivatedEvent.Invoke(new RangedWeaponActivatedEventData {
                weaponComponent = weaponComponent,
                target = target
            });

            // Charge times of 0.001 or less count as instant, so the shot fires now and never goes
            // through the queue.
            if (weaponComponent.activationDuration > 0.001f) {
                activatedWeapons.Add(new ActivatedWeapon {
                    component = weaponComponent,
                    target = target
                });
            } else {
                FireWeapon(weaponComponent, target);
            }
        }

        private bool CanFire(RangedWeaponComponent weaponComponent, EnergyComponent energyComponent, GameObject target) {
            // The comparison is strict: last activation 10 with cooldown 2 fails at exactly 12 and
            // passes only after it.
            var canFire = Clock.GetNormalizedTime() > weaponComponent.lastActivationTime + weaponComponent.cooldown;
            // The energy check runs only once the cooldown has passed, so a single trigger raises
            // at most one failure event.
            if (canFire && energyComponent != null) {
                if (energyComponent.currentEnergy < weaponComponent.energyCost) {
                    canFire = false;
                    SystemEventBus.RangedWeaponFailedEvent.Invoke(new RangedWeaponFailedEventData {
                        weaponComponent = weaponComponent,
                        reason = RangedWeaponFailedEventData.FailedReason.NOT_ENOUGH_ENERGY
                    });
                }
            } else if (!canFire) {
                SystemEventBus.RangedWeaponFailedEvent.Invoke(new RangedWeaponFailedEventData {
                    weaponComponent = weaponComponent,
                    reason = RangedWeaponFailedEventData.FailedReason.IN_COOLDOWN
                });
            }

            return canFire;
        }

        private void FireWeapon(RangedWeaponComponent weaponComponent, GameObject target) {
            var exitPos = GetProjectileBarrelExitPoint(weaponComponent);
            // The projectile takes the weapon's rotation, and the linear velocity set below is
            // along z.
            var instantiatedProjectile = Object.Instantiate(weaponComponent.projectile, exitPos, weaponComponent.transform.rotation);
            
            // Setup new projectile component
            instantiatedProjectile.gameObject.AddComponent<FactionComponent>().faction = weaponComponent.owner.GetComponent<FactionComponent>().faction;
            // The modifier is added to base damage, e.g. 10 + 2 gives 12.
            instantiatedProjectile.damageComponent.damage = weaponComponent.damage + weaponComponent.damageModifier;
            // The owner's GameObject is stored as the damage owner.
            instantiatedProjectile.damageComponent.owner = weaponComponent.owner.gameObject;
            instantiatedProjectile.movementComponent.linearVelocity.z = weaponComponent.speed;
            instantiatedProjectile.lifespanComponent.lifespan = weaponComponent.lifespan;

            // This is an exact type test, so a target is handed to RotateToComponent only when the
            // projectile's runtime type is exactly Missile.
            if (target != null && instantiatedProjectile.GetType() == typeof(Missile)) {
                instantiatedProjectile.GetComponent<RotateToComponent>().targetEntity = target;
            }

            SystemEventBus.RangedWeaponFiredEvent.Invoke(new RangedWeaponFiredEventData {
                weaponComponent = weaponComponent,
                exitPoint = exitPos
            });
        }

        private Vector3 GetProjectileBarrelExitPoint(RangedWeaponComponent weaponComponent) {
            // Uses the exitPoint transform when one is assigned, otherwise the weapon's own
            // position.
            var exitPos = weaponComponent.exitPoint != null ? weaponComponent.exitPoint.transform.position : weaponComponent.transform.position;
            // Offset by bounds (bullet should come out of the end of the cannon)
            // Z is forward! We have to use the rotation transformed -forward to move out the start point away from the weapon so
            // the projectile's size is the actual size on z axis
            exitPos += (weaponComponent.transform.rotation * Vector3.forward) * (weaponComponent.projectile.ProjectileSize().z * -0.5f);
            
            // A projectile 2 units long on z ends up 1 unit from the start point, opposite the
            // weapon's forward.
            return exitPos;
        }

        private void OnRangedWeaponTriggered(RangedWeaponTriggeredEventData eventData) {
            // The only entry point: a trigger event is either rejected with a failure event or
            // starts an activation.
            TriggerWeapon(eventData.weaponComponent, eventData.target);
        }
    }
}
