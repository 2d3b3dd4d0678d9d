/*
 * Turns collision events into damage: each side of a collision that carries a damage component
 * damages the other side. Damage comes from the attacker's value reduced by the target's armor, or
 * is set to kill outright, and is subtracted from current health. The system then raises a
 * damaged, dead or invulnerable-hit event, and the attacker may also destroy its own object.
 * Destroyed objects are deactivated at once, destroyed after Time.deltaTime, and passed to
 * WeaponLogic.DestroySpawnedBarrier.
 */
using UnityEngine;

namespace PeldaNor
{
    public class OnCollisionDamageSystem : SimpleSystem
    {
        protected override void OnSystemRegistered()
        {
            SystemEventBus.CollisionEvent.Subscribe(OnCollisionEvent);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.CollisionEvent.Unsubscribe(OnCollisionEvent);
        }

        private void HandleDamage(DamageComponent damageComponent, GameObject target, Vector3 collisionPoint)
        {
            HealthComponent healthComponent = target.GetComponent<HealthComponent>();
            ArmorComponent armorComponent = target.GetComponent<ArmorComponent>();
            InvulnerabilityComponent invulnerabilityComponent = target.GetComponent<InvulnerabilityComponent>();

            // A target with an invulnerability component takes no damage whatever its health; a
            // target with neither component is ignored, though the attacker can still destroy
            // itself below.
            if (healthComponent != null && !IsInvulnerable(invulnerabilityComponent))
            {
                int damage = CalculateDamage(damageComponent, healthComponent, armorComponent);
                healthComponent.currentHealth -= damage;

                // Health above 0 means the target survives; the else-if covers 0 and below, so
                // exactly one of the two events fires.
                if (healthComponent.currentHealth > 0)
                {
                    SystemEventBus.HealthDamagedEvent.Invoke(new HealthDamagedEventData
                    {
                        healthComponent = healthComponent,
                        cause = damageComponent,
                        damage = damage,
                        collisionPoint = collisionPoint
                    });
                }
                else if (healthComponent.currentHealth < 1)
                {
                    // The dead object is deactivated before the event goes out, but it stays
                    // readable by listeners until the delayed destroy.
                    DestroyObject(healthComponent);
                    SystemEventBus.HealthDeadEvent.Invoke(new HealthDeadEventData
                    {
                        healthComponent = healthComponent,
                        cause = damageComponent,
                        damage = damage
                    });
                }
            }
            else if (IsInvulnerable(invulnerabilityComponent))
            {
                SystemEventBus.InvulnerableHitEvent.Invoke(new InvulnerableHitEventData
                {
                    invulnerabilityComponent = invulnerabilityComponent,
                    collisionPoint = collisionPoint
                });
            }

            // Runs on every collision, even with objects that have no health, so a destroySelf
            // attacker is removed on any hit.
            if (damageComponent.destroySelf)
            {
                DestroyObject(damageComponent);
                SystemEventBus.SelfDestroyedOnDamageEvent.Invoke(new SelfDestroyedOnDamageEventData
                {
                    damageComponent = damageComponent
                });
            }
        }

        private bool IsInvulnerable(InvulnerabilityComponent invulnerabilityComponent)
        {
            // Having the component at all grants invulnerability; no timer or flag is checked
            // here.
            return invulnerabilityComponent != null;
        }

        private int CalculateDamage(DamageComponent damageComponent, HealthComponent healthComponent, ArmorComponent armorComponent)
        {
            int damage = 0;

            if (damageComponent.destroyOther)
            {
                // One more than current health always takes it below 1 and ignores armor: with 30
                // health, damage is 31 and health becomes -1.
                damage = healthComponent.currentHealth + 1;
            }
            else if (armorComponent != null)
            {
                // Armor subtracts flatly but never lowers a hit below 1: damage 5 against armor 8
                // gives 1, and damage 12 against armor 8 gives 4.
                damage = Mathf.Max(damageComponent.damage - armorComponent.armor, 1);
            }
            else
            {
                damage = damageComponent.damage;
            }

            return damage;
        }

        private void DestroyObject(SystemComponent systemComponent)
        {
            systemComponent.gameObject.SetActive(false);
            // The delay leaves the inactive object around for about one frame, so event handlers
            // that run right after can still reach it.
            GameObject.Destroy(systemComponent.gameObject, Time.deltaTime);
            WeaponLogic.DestroySpawnedBarrier(systemComponent);
        }

        private void OnCollisionEvent(CollisionEventData eventData)
        {
            DamageComponent damageComponentA = eventData.gameObjectA.GetComponent<DamageComponent>();
            DamageComponent damageComponentB = eventData.gameObjectB.GetComponent<DamageComponent>();

            // Both directions are checked independently, so two damaging objects that hit each
            // other both deal and take damage, with A's hit handled first.
            if (damageComponentA != null)
            {
                HandleDamage(damageComponentA, eventData.gameObjectB, eventData.collisionPoint);
            }

            if (damageComponentB != null)
            {
                HandleDamage(damageComponentB, eventData.gameObjectA, eventData.collisionPoint);
            }
        }
    }
}
