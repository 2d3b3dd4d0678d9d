/*
 * Prepares the colliders of registered CollisionComponents and turns the overlaps they report into
 * CollisionEvent notifications. Setup happens only when the component's GameObject has a
 * FactionComponent. Each listed collider becomes a trigger and moves to the faction's destructible
 * layer if a HealthComponent is present, or its non-destructible layer otherwise. It then gets a
 * ColliderSync wired back to this system, which ColliderSync calls through SyncCollision.
 */
using UnityEngine;

namespace PeldaNor
{
    public class CollisionSystem : SimpleSystem
    {
        public void SyncCollision(
            GameObject gameObjectA,
            GameObject gameObjectB,
            Vector3 collisionPoint
            )
        {
            // The event is raised only when both objects are active themselves; activeSelf does
            // not consider whether their parents are active.
            if (gameObjectA.activeSelf && gameObjectB.activeSelf)
            {
                SystemEventBus.CollisionEvent.Invoke(new CollisionEventData
                {
                    gameObjectA = gameObjectA,
                    gameObjectB = gameObjectB,
                    collisionPoint = collisionPoint
                });
            }
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            if (component is CollisionComponent collisionComponent)
            {
                InitializeCollisionComponent(collisionComponent);
            }
        }
        private void InitializeCollisionComponent(CollisionComponent collisionComponent)
        {
            FactionComponent factionComponent = collisionComponent.GetComponent<FactionComponent>();
            if (factionComponent != null)
            {
                // Both GetComponent calls look on the same GameObject as the collision component.
                int colliderLayer = factionComponent.GetComponent<HealthComponent>() != null 
                    ? factionComponent.faction.destructiblePhysicsLayer 
                    : factionComponent.faction.nonDestructiblePhysicsLayer;
                foreach (Collider collider in collisionComponent.collisionColliders)
                {
                    collider.isTrigger = true;
                    collider.gameObject.layer = colliderLayer;
                    ColliderSync colliderSync = collider.gameObject.AddComponent<ColliderSync>();
                    colliderSync.Initialize(collisionComponent, this);
                }
            }
        }
    }
}
