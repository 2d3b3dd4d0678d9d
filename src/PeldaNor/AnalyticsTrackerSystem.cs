/*
 * Reports three milestones to the analytics tracker: a start event when the system starts, a
 * finish event on player death, and a barrier event whenever a spawn weapon fires from an owner
 * carrying a player component. The subscriptions made on registration are removed on
 * unregistration.
 */
using UnityEngine;

namespace PeldaNor
{
    public class AnalyticsTrackerSystem : SimpleSystem
    {
        protected override void OnSystemRegistered()
        {
            SystemEventBus.PlayerDeadEvent.Subscribe(OnPlayerDead);
            SystemEventBus.SpawnWeaponFiredEvent.Subscribe(OnSpawnWeaponFired);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.PlayerDeadEvent.Unsubscribe(OnPlayerDead);
            SystemEventBus.SpawnWeaponFiredEvent.Unsubscribe(OnSpawnWeaponFired);
        }

        public override void Start()
        {
            AnalyticsTracker.TrackEvent("Game started");
        }

        private void OnPlayerDead(PlayerDeadEventData eventData)
        {
            AnalyticsTracker.TrackEvent("Game finished");
        }

        private void OnSpawnWeaponFired(SpawnWeaponFiredEventData eventData)
        {
            // Spawn weapons fired by AI ships are ignored; only the player's count.
            if (eventData.weaponComponent.owner.GetComponent<PlayerComponent>() != null)
            {
                AnalyticsTracker.TrackEvent("Barrier activated");
            }
        }
    }
}
