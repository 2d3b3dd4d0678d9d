/*
 * Slides a weapon's barrel back and then forward again each time that weapon fires. The system
 * subscribes to RangedWeaponFiredEvent while registered. A fire starts a recoil on the weapon's
 * BarrelRecoilComponent, and each Update then advances only the components whose recoil has
 * started. The barrel moves backwards for half of `time`, forwards for the other half, and is then
 * snapped to the local position recorded when the recoil began.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class BarrelRecoilSystem : SimpleSystem
    {
        /// <summary>
        /// Components tracked by this system; as a HashSet, a component registered twice is held
        /// once.
        /// </summary>
        private readonly HashSet<BarrelRecoilComponent> barrelRecoilComponents;

        public BarrelRecoilSystem()
        {
            barrelRecoilComponents = new HashSet<BarrelRecoilComponent>();
        }

        protected override void OnSystemRegistered()
        {
            SystemEventBus.RangedWeaponFiredEvent.Subscribe(OnRangedWeaponFired);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.RangedWeaponFiredEvent.Unsubscribe(OnRangedWeaponFired);
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            AddComponent(component, barrelRecoilComponents);
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            RemoveComponent(component, barrelRecoilComponents);
        }

        public override void Update()
        {
            foreach (BarrelRecoilComponent barrelRecoilComponent in barrelRecoilComponents)
            {
                if (barrelRecoilComponent.started)
                {
                    UpdateBarrelRecoil(barrelRecoilComponent);
                }
            }
        }

        /// <summary>
        /// If a recoil is still running, the barrel is first snapped back to its attach position.
        /// Without this, the next capture below would record a mid-stroke position, and rapid fire
        /// would make the barrel drift.
        /// </summary>
        private void StartRecoil(BarrelRecoilComponent barrelRecoilComponent)
        {
            if (barrelRecoilComponent.started)
            {
                ResetPosition(barrelRecoilComponent);
            }

            // Records the rest position that ResetPosition restores when the recoil ends.
            barrelRecoilComponent.attachPosition = new Vector3(
                barrelRecoilComponent.barrel.transform.localPosition.x,
                barrelRecoilComponent.barrel.transform.localPosition.y,
                barrelRecoilComponent.barrel.transform.localPosition.z);
            barrelRecoilComponent.started = true;
            barrelRecoilComponent.backwards = true;
            barrelRecoilComponent.timePassed = 0;
            // The stroke covers `distance` in half of `time` each way. Example: a distance of 0.2
            // and a time of 0.1 give 0.2 / 0.05 = 4 units per second.
            barrelRecoilComponent.speed = barrelRecoilComponent.distance / (barrelRecoilComponent.time / 2);
        }

        /// <summary>
        /// The barrel moves first, then the frame's time is added. After half of `time` the
        /// backward phase flips to forward with a fresh timer. After the second half the recoil
        /// stops and the barrel is snapped to its attach position, which removes any overshoot from
        /// uneven frame steps.
        /// </summary>
        private void UpdateBarrelRecoil(BarrelRecoilComponent barrelRecoilComponent)
        {
            UpdatePosition(barrelRecoilComponent);
            barrelRecoilComponent.timePassed += Time.deltaTime;
            if (barrelRecoilComponent.timePassed >= barrelRecoilComponent.time / 2)
            {
                if (barrelRecoilComponent.backwards)
                {
                    barrelRecoilComponent.timePassed = 0;
                    barrelRecoilComponent.backwards = false;
                }
                else
                {
                    barrelRecoilComponent.started = false;
                    ResetPosition(barrelRecoilComponent);
                }
            }
        }

        private void UpdatePosition(BarrelRecoilComponent barrelRecoilComponent)
        {
            // Translate defaults to local space, so this moves the barrel along its own z axis,
            // towards negative z while going backwards.
            barrelRecoilComponent.barrel.transform.Translate(new Vector3(
                0,
                0,
                (barrelRecoilComponent.backwards
                    ? -barrelRecoilComponent.speed
                    : barrelRecoilComponent.speed) * Time.deltaTime));
        }


        private void ResetPosition(BarrelRecoilComponent barrelRecoilComponent)
        {
            barrelRecoilComponent.barrel.transform.localPosition = new Vector3(
                barrelRecoilComponent.attachPosition.x,
                barrelRecoilComponent.attachPosition.y,
                barrelRecoilComponent.attachPosition.z);
        }

        /// <summary>
        /// Fire events from weapons without a BarrelRecoilComponent are ignored.
        /// </summary>
        private void OnRangedWeaponFired(RangedWeaponFiredEventData eventData)
        {
            BarrelRecoilComponent barrelRecoilComponent =
                eventData.weaponComponent.GetComponent<BarrelRecoilComponent>();
            if (barrelRecoilComponent != null)
            {
                StartRecoil(barrelRecoilComponent);
            }
        }
    }
}
