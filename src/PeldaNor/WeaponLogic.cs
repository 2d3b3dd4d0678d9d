/*
 * Turns weapon requests into bus events instead of firing directly. Each trigger method builds
 * event data for one weapon or turret and invokes the matching event on the SystemEventBus, and
 * whatever subscribes to that event does the work. Ship-level methods loop over the ship's
 * recorded weapon or turret arrays. A turret either fires all its weapons together or fires them
 * one at a time in rotation. Barrier cleanup destroys spawned Barrier instances.
 */
using UnityEngine;

namespace PeldaNor
{
    public static class WeaponLogic
    {
        public static void TriggerRangedWeapons(SystemEventBus systemEventBus, Ship ship, GameObject target = null)
        {
            // A ship whose rangedWeapons array was never filled fires nothing.
            if (ship.rangedWeapons != null)
            {
                foreach (RangedWeapon rangedWeapon in ship.rangedWeapons)
                {
                    TriggerRangedWeapon(systemEventBus, rangedWeapon, target);
                }
            }
        }

        public static void TriggerRangedWeapons(SystemEventBus systemEventBus, Turret turret, GameObject target = null)
        {
            if (turret.rangedWeapons != null)
            {
                // Fire modes other than these two trigger nothing.
                switch (turret.fireMode)
                {
                    case Turret.FireMode.CycleSingle:
                        TriggerNextTurretRangedWeapon(systemEventBus, turret, target);
                        break;
                    case Turret.FireMode.Linked:
                        TriggerAllTurretRangedWeapons(systemEventBus, turret, target);
                        break;
                }
            }
        }

        private static void TriggerAllTurretRangedWeapons(
                SystemEventBus systemEventBus,
                Turret turret,
                GameObject target)
        {
            foreach (RangedWeapon rangedWeapon in turret.rangedWeapons)
            {
                TriggerRangedWeapon(systemEventBus, rangedWeapon, target);
            }
        }

        private static void TriggerNextTurretRangedWeapon(
                SystemEventBus systemEventBus,
                Turret turret,
                GameObject target)
        {
            // lastWeaponFired stays on the turret between calls, so successive calls step through
            // the weapons in order and wrap around; with three weapons and a last index of 2, the
            // next is 0.
            int nextWeaponIndex = turret.lastWeaponFired + 1;

            if (nextWeaponIndex >= turret.rangedWeapons.Length)
            {
                nextWeaponIndex = 0;
            }

            // The index is stored before the event is raised, so the rotation advances even if no
            // listener fires the shot.
            turret.lastWeaponFired = nextWeaponIndex;

            TriggerRangedWeapon(systemEventBus, turret.rangedWeapons[nextWeaponIndex], target);
        }

        public static void TriggerTurretRangedWeapons(
                SystemEventBus systemEventBus,
                Ship ship,
                GameObject target = null)
        {
            if (ship.turrets != null)
            {
                // Each turret applies its own fire mode.
                for (int i = 0; i < ship.turrets.Length; i++)
                {
                    TriggerRangedWeapons(systemEventBus, ship.turrets[i], target);
                }
            }
        }

        public static void TriggerRangedWeapon(
                SystemEventBus systemEventBus,
                RangedWeapon rangedWeapon,
                GameObject target = null)
        {
            // The target may be null, and the event then carries no target.
            var eventData = new RangedWeaponTriggeredEventData
            {
                    weaponComponent = rangedWeapon.rangedWeaponComponent,
                    target = target
            };

            systemEventBus.RangedWeaponTriggeredEvent.Invoke(eventData);
        }

        public static void TriggerTurretsRotation(SystemEventBus systemEventBus, Ship ship, Vector3 targetPosition)
        {
            // This requires ship.turrets to be set, because there is no null check here.
            for (int i = 0; i < ship.turrets.Length; i++)
            {
                TriggerTurretRotation(systemEventBus, ship.turrets[i], targetPosition);
            }
        }

        public static void TriggerTurretRotation(SystemEventBus systemEventBus, Turret turret, Vector3 targetPosition)
        {
            // The yaw comes from GameUtils.YawToTarget on the two positions. The turret itself is
            // not turned here; only the target angle is published.
            var targetAngle = GameUtils.YawToTarget(turret.transform.position, targetPosition);

            var eventData = new TurretRotationTriggeredEventData
            {
                    turretComponent = turret.turretComponent,
                    targetAngle = targetAngle
            };

            systemEventBus.TurretRotationTriggeredEvent.Invoke(eventData);
        }

        public static void TriggerSpawnWeapons(SystemEventBus systemEventBus, Ship ship, Vector3 target)
        {
            if (ship.spawnWeapons != null)
            {
                for (int i = 0; i < ship.spawnWeapons.Length; i++)
                {
                    // All spawn weapons share one target point, but each weapon's component gets
                    // its own event.
                    TriggerSpawnWeapon(systemEventBus, ship.spawnWeapons[i].spawnWeaponComponent, target);
                }
            }
        }

        public static void TriggerSpawnWeapon(
                SystemEventBus systemEventBus,
                SpawnWeaponComponent spawnWeaponComponent,
                Vector3 target)
        {
            var eventData = new SpawnWeaponTriggeredEventData
            {
                    weaponComponent = spawnWeaponComponent,
                    target = target
            };

            systemEventBus.SpawnWeaponTriggeredEvent.Invoke(eventData);
        }

        public static void DestroySpawnedBarrier(SystemComponent systemComponent)
        {
            Ship ship = systemComponent.GetComponent<Ship>();

            // Objects without a Ship, and ships with no spawn weapons, are left alone.
            if (ship != null && ship.spawnWeapons != null)
            {
                foreach (SpawnWeapon spawnWeapon in ship.spawnWeapons)
                {
                    DestroySpawnedBarrier(spawnWeapon.spawnWeaponComponent);
                }
            }
        }

        public static void DestroySpawnedBarrier(SpawnWeaponComponent spawnWeaponComponent)
        {
            if (spawnWeaponComponent.instancedArchetype != null)
            {
                // Only a spawned instance that is a Barrier is destroyed, and any other archetype
                // is left in place. Destroy is delayed by 0.1 seconds.
                if (spawnWeaponComponent.instancedArchetype is Barrier)
                {
                    Object.Destroy(spawnWeaponComponent.instancedArchetype.gameObject, 0.1f);
                }
            }
        }
    }
}
