/*
 * Shrinks a damaged object's transform in proportion to the damage it took. It listens for
 * health-damaged events between system registration and unregistration, and acts only on objects
 * that carry a ReduceSizeOnDamageComponent on the same object as the damaged HealthComponent.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    public class ReduceSizeOnDamageSystem : SimpleSystem
    {
        protected override void OnSystemRegistered()
        {
            SystemEventBus.HealthDamagedEvent.Subscribe(OnHealthDamaged);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.HealthDamagedEvent.Unsubscribe(OnHealthDamaged);
        }

        private void OnHealthDamaged(HealthDamagedEventData eventData)
        {
            // Objects without the size component are ignored, so damage to them leaves their scale
            // untouched.
            ReduceSizeOnDamageComponent reduceSizeOnDamageComponent = eventData.healthComponent.GetComponent<ReduceSizeOnDamageComponent>();
            if (reduceSizeOnDamageComponent != null)
            {
                CalculateScale(reduceSizeOnDamageComponent, eventData.healthComponent, eventData.damage);
            }
        }

        private void CalculateScale(ReduceSizeOnDamageComponent reduceSizeOnDamageComponent, HealthComponent healthComponent, int damage)
        {
            // Each axis reduction is spread per point of max health and then multiplied by the
            // damage, so the total shrink follows the total damage taken.
            Vector3 reductionPerHealth = new Vector3(reduceSizeOnDamageComponent.reductionX / healthComponent.maxHealth,
                reduceSizeOnDamageComponent.reductionY / healthComponent.maxHealth,
                reduceSizeOnDamageComponent.reductionZ / healthComponent.maxHealth);

            reduceSizeOnDamageComponent.transform.localScale -= (reductionPerHealth * damage);
        }
    }
}
