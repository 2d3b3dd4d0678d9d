/*
 * Spawns a loot drop where a dead object stood, if that object carries a loot-drop component, and
 * announces each drop with a loot-dropped event.
 */
using UnityEngine;

namespace PeldaNor
{
    public class OnDeadDropLootSystem : SimpleSystem
    {
        protected override void OnSystemRegistered()
        {
            SystemEventBus.HealthDeadEvent.Subscribe(OnHealthDead);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.HealthDeadEvent.Unsubscribe(OnHealthDead);
        }

        private void CreateLootDrop(LootDropComponent lootDropComponent)
        {
            // The position is copied from the dead object, but the rotation is reset to identity.
            LootDrop lootDrop = GameObject.Instantiate(
                lootDropComponent.lootDrop, 
                new Vector3(lootDropComponent.transform.position.x, lootDropComponent.transform.position.y, lootDropComponent.transform.position.z),
                Quaternion.identity);
            // Spawned at zero scale; its scale is not changed anywhere in this class.
            lootDrop.transform.localScale = Vector3.zero;

            SystemEventBus.LootDroppedEvent.Invoke(new LootDroppedEventData
            {
                lootDropComponent = lootDropComponent,
                lootDrop = lootDrop.gameObject
            });
        }

        private void OnHealthDead(HealthDeadEventData eventData)
        {
            LootDropComponent lootDropComponent = eventData.healthComponent.GetComponent<LootDropComponent>();

            if (lootDropComponent != null)
            {
                CreateLootDrop(lootDropComponent);
            }
        }
    }
}
