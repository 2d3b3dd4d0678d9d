/*
 * Runs skill weapons through three stages: trigger, activation and firing. A
 * skill-weapon-triggered event starts a check of cooldown, energy and uses. If the check passes,
 * energy and one use are spent, the activation time is stamped and an activated event is raised.
 * Weapons with a nonzero activation duration wait in a pending set until Update sees that duration
 * pass. Other weapons fire at once, applying each effect to the target and raising a fired event.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PeldaNor
{
    public class SkillWeaponSystem : SimpleSystem
    {
        /// <summary>
        /// Holds weapons between activation and firing, and each entry keeps the target chosen when
        /// the weapon was triggered.
        /// </summary>
        private readonly HashSet<ActivatedWeapon> activatedWeapons;

        public SkillWeaponSystem()
        {
            activatedWeapons = new HashSet<ActivatedWeapon>();
        }

        protected override void OnSystemRegistered()
        {
            SystemEventBus.SkillWeaponTriggeredEvent.Subscribe(OnBuffWeaponTriggered);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.SkillWeaponTriggeredEvent.Unsubscribe(OnBuffWeaponTriggered);
        }

        public override void Update()
        {
            if (activatedWeapons.Count > 0)
            {
                //ToList to create clone so that loop is not impacted by changes in originated list.
                foreach (ActivatedWeapon activatedWeapon in activatedWeapons.ToList())
                {
                    // A pending weapon fires once its activation duration has passed since
                    // lastActivationTime. For example, a weapon activated at 10 with a duration of
                    // 1.5 fires on the first Update at or after 11.5.
                    if (activatedWeapon.component.lastActivationTime + activatedWeapon.component.activationDuration <= Clock.GetNormalizedTime())
                    {
                        FireWeapon(activatedWeapon.component, activatedWeapon.target);
                        activatedWeapons.Remove(activatedWeapon);
                    }
                }
            }
        }

        private void TriggerWeapon(SkillWeaponComponent weaponComponent, GameObject target)
        {
            // Energy is looked up on the weapon's owner, but the consumable is looked up on the
            // weapon itself. Either one may be absent, and then that cost is neither checked nor
            // charged.
            EnergyComponent energyComponent = weaponComponent.owner.GetComponent<EnergyComponent>();
            ConsumableComponent consumableComponent = weaponComponent.GetComponent<ConsumableComponent>();

            if (CanFire(weaponComponent, energyComponent, consumableComponent, target))
            {
                ActivateWeapon(weaponComponent, energyComponent, consumableComponent, target);
            }
        }

        private void ActivateWeapon(SkillWeaponComponent weaponComponent, EnergyComponent energyComponent, ConsumableComponent consumableComponent, GameObject target)
        {
            if (energyComponent != null)
            {
                EnergyLogic.UseEnergy(SystemEventBus, energyComponent, weaponComponent.energyCost);
            }
            if (consumableComponent != null)
            {
                EnergyLogic.UseConsumable(SystemEventBus, consumableComponent, 1);
            }
            // This timestamp drives both the cooldown test in CanFire and the delayed firing in
            // Update.
            weaponComponent.lastActivationTime = Clock.GetNormalizedTime();
            SystemEventBus.SkillWeaponActivatedEvent.Invoke(new SkillWeaponActivatedEventData() { weaponComponent = weaponComponent, target = target });
            // A duration at or below 0.001 counts as instant, so the weapon fires within this same
            // call instead of on a later Update.
            if (weaponComponent.activationDuration > 0.001f)
            {
                activatedWeapons.Add(new ActivatedWeapon { component = weaponComponent, target = target });
            }
            else
            {
                FireWeapon(weaponComponent, target);
            }
        }

        private bool CanFire(SkillWeaponComponent weaponComponent, EnergyComponent energyComponent, ConsumableComponent consumableComponent, GameObject target)
        {
            // The comparison is strictly greater, so a trigger exactly at the end of the cooldown
            // still fails. For a weapon activated at 10 with a cooldown of 2, a trigger at 12 is
            // refused and one at 12.01 is allowed.
            bool canFire = Clock.GetNormalizedTime() > weaponComponent.lastActivationTime + weaponComponent.cooldown;

            if (canFire)
            {
                // Both resource checks always run, so a weapon short on both energy and uses
                // raises two failure events.
                if (energyComponent != null && energyComponent.currentEnergy < weaponComponent.energyCost)
                {
                    canFire = false;
                    SystemEventBus.SkillWeaponFailedEvent.Invoke(new SkillWeaponFailedEventData() { weaponComponent = weaponComponent, reason = SkillWeaponFailedEventData.FailedReason.NotEnoughEnergy });
                }
                if (consumableComponent != null && consumableComponent.currentUses < 1)
                {
                    canFire = false;
                    SystemEventBus.SkillWeaponFailedEvent.Invoke(new SkillWeaponFailedEventData() { weaponComponent = weaponComponent, reason = SkillWeaponFailedEventData.FailedReason.NotEnoughUses });
                }
            }
            else
            {
                if (!canFire)
                {
                    SystemEventBus.SkillWeaponFailedEvent.Invoke(new SkillWeaponFailedEventData() { weaponComponent = weaponComponent, reason = SkillWeaponFailedEventData.FailedReason.InCooldown });
                }
            }
            return canFire;
        }

        private void FireWeapon(SkillWeaponComponent weaponComponent, GameObject target)
        {
            // Each effect's target is set again before Apply, so the effect instances held by the
            // builders act on the target of the latest firing.
            foreach (UnitEffectBuilder unitEffectBuilder in weaponComponent.effects)
            {
                unitEffectBuilder.unitEffect.SetTarget(target);
                unitEffectBuilder.unitEffect.Apply();
            }
            SystemEventBus.SkillWeaponFiredEvent.Invoke(new SkillWeaponFiredEventData() { weaponComponent = weaponComponent, target = target });
        }

        private void OnBuffWeaponTriggered(SkillWeaponTriggeredEventData eventData)
        {
            TriggerWeapon(eventData.weaponComponent, eventData.target);
        }

        /// <summary>
        /// This is a reference type without an Equals override, so the same weapon activated twice
        /// makes two separate set entries.
        /// </summary>
        private class ActivatedWeapon
        {
            public SkillWeaponComponent component;
            public GameObject target;
        }
    }
}
