/*
 * Spawns visual effects in response to combat and movement events from the bus. The system holds
 * no state and registers no components, so each handler reads everything from the component
 * carried by the event. Weapon fire spawns the projectile's effect at the weapon's exit point.
 * Damage and hits on invulnerable objects either spawn a prefab at the collision point or hand off
 * to a custom effect. Deaths and self-destruction spawn a scaled destruction effect, and jump
 * drives and skill weapons spawn effects at their own transform. Each handler does nothing when
 * the component or effect it needs is absent.
 */
using UnityEngine;

namespace PeldaNor
{
    public class VisualFxSystem : SimpleSystem
    {
        protected override void OnSystemRegistered()
        {
            SystemEventBus.RangedWeaponFiredEvent.Subscribe(OnRangedWeaponFired);
            SystemEventBus.HealthDamagedEvent.Subscribe(OnHealthDamaged);
            SystemEventBus.InvulnerableHitEvent.Subscribe(OnInvulnerableHit);
            SystemEventBus.SelfDestroyedOnDamageEvent.Subscribe(OnSelfDestroyedOnDamage);
            SystemEventBus.HealthDeadEvent.Subscribe(OnHealthDead);
            SystemEventBus.JumpDriveActivatedEvent.Subscribe(OnJumpDriveActivated);
            SystemEventBus.SkillWeaponFiredEvent.Subscribe(OnBuffWeaponFired);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.RangedWeaponFiredEvent.Unsubscribe(OnRangedWeaponFired);
            SystemEventBus.HealthDamagedEvent.Unsubscribe(OnHealthDamaged);
            SystemEventBus.InvulnerableHitEvent.Unsubscribe(OnInvulnerableHit);
            SystemEventBus.SelfDestroyedOnDamageEvent.Unsubscribe(OnSelfDestroyedOnDamage);
            SystemEventBus.HealthDeadEvent.Unsubscribe(OnHealthDead);
            SystemEventBus.JumpDriveActivatedEvent.Unsubscribe(OnJumpDriveActivated);
            SystemEventBus.SkillWeaponFiredEvent.Unsubscribe(OnBuffWeaponFired);
        }

        private void OnRangedWeaponFired(RangedWeaponFiredEventData eventData)
        {
            // The effect is looked up on the projectile the weapon fires rather than on the
            // weapon, but it takes the weapon's rotation and is placed at the event's exit point.
            var visualFxComponent = eventData.weaponComponent.projectile.GetComponent<VisualFxComponent>();
            if (visualFxComponent != null && visualFxComponent.createdEffect != null)
                Object.Instantiate(visualFxComponent.createdEffect, eventData.exitPoint,
                    eventData.weaponComponent.transform.rotation);
        }

        private void OnHealthDamaged(HealthDamagedEventData eventData)
        {
            var visualFxComponent = eventData.healthComponent.GetComponent<VisualFxComponent>();
            // damagedEffectType picks the reaction: Spawn instantiates damagedEffect, Custom
            // passes the hit point and damage to customDamagedEffect, and any other value shows
            // nothing.
            if (visualFxComponent != null)
                switch (visualFxComponent.damagedEffectType)
                {
                    case VisualFxEffectType.Spawn:

                        if (visualFxComponent.damagedEffect != null)
                            Object.Instantiate(visualFxComponent.damagedEffect, eventData.collisionPoint,
                                visualFxComponent.transform.rotation);

                        break;

                    case VisualFxEffectType.Custom:
                        if (visualFxComponent.customDamagedEffect != null)
                            visualFxComponent.customDamagedEffect.OnDamage(eventData.collisionPoint,
                                eventData.damage);

                        break;
                }
        }

        private void OnInvulnerableHit(InvulnerableHitEventData eventData)
        {
            var visualFxComponent = eventData.invulnerabilityComponent.GetComponent<VisualFxComponent>();
            // The same choice of reaction as for damage, except that the custom effect always
            // receives 0 as the damage amount.
            if (visualFxComponent != null)
                switch (visualFxComponent.damagedEffectType)
                {
                    case VisualFxEffectType.Spawn:

                        if (visualFxComponent.damagedEffect != null)
                            Object.Instantiate(visualFxComponent.damagedEffect, eventData.collisionPoint,
                                visualFxComponent.transform.rotation);

                        break;

                    case VisualFxEffectType.Custom:
                        if (visualFxComponent.customDamagedEffect != null)
                            visualFxComponent.customDamagedEffect.OnDamage(eventData.collisionPoint, 0);

                        break;
                }
        }

        private void OnSelfDestroyedOnDamage(SelfDestroyedOnDamageEventData eventData)
        {
            var visualFxComponent = eventData.damageComponent.GetComponent<VisualFxComponent>();

            // The effect appears at the object's own position rather than at a hit point, and its
            // localScale is replaced by destroyedEffectScale.
            if (visualFxComponent != null && visualFxComponent.destroyedEffect != null)
                Object.Instantiate(visualFxComponent.destroyedEffect, visualFxComponent.transform.position,
                    visualFxComponent.transform.rotation).transform.localScale = visualFxComponent.destroyedEffectScale;
        }

        private void OnHealthDead(HealthDeadEventData eventData)
        {
            var visualFxComponent = eventData.healthComponent.GetComponent<VisualFxComponent>();

            // Same effect, position and scale as the self-destruction handler.
            if (visualFxComponent != null && visualFxComponent.destroyedEffect != null)
                Object.Instantiate(visualFxComponent.destroyedEffect, visualFxComponent.transform.position,
                    visualFxComponent.transform.rotation).transform.localScale = visualFxComponent.destroyedEffectScale;
        }

        private void OnJumpDriveActivated(JumpDriveActivatedEventData eventData)
        {
            // The offset of 4 is added in world space along Z, so it does not turn with the
            // drive's rotation.
            if (eventData.jumpDriveComponent.activatedEffect != null)
                Object.Instantiate(eventData.jumpDriveComponent.activatedEffect,
                    eventData.jumpDriveComponent.transform.position + new Vector3(0, 0, 4f),
                    eventData.jumpDriveComponent.transform.rotation);
        }

        /// <summary>
        /// Handles the skill weapon fired event; the effect uses the weapon's own position and
        /// rotation.
        /// </summary>
        private void OnBuffWeaponFired(SkillWeaponFiredEventData eventData)
        {
            if (eventData.weaponComponent.firedEffect != null)
                Object.Instantiate(eventData.weaponComponent.firedEffect,
                    eventData.weaponComponent.transform.position,
                    eventData.weaponComponent.transform.rotation);
        }
    }
}
