/*
 * CollisionSystem attaches this to each collision collider. When a trigger overlap starts with
 * another collider that also carries a ColliderSync, it passes both owning GameObjects and the
 * other collider's bounds point closest to this transform to CollisionSystem.SyncCollision.
 */
using UnityEngine;

namespace PeldaNor
{

    public class ColliderSync : MonoBehaviour
    {
        private CollisionComponent collisionComponent;
        private CollisionSystem collisionSystem;

        public void Initialize(CollisionComponent collisionComponent, CollisionSystem collisionSystem)
        {
            this.collisionComponent = collisionComponent;
            this.collisionSystem = collisionSystem;
        }
        
        private CollisionComponent GetCollisionComponent() 
        {
            return collisionComponent;
        }

        /// <summary>
        /// Unity sends OnTriggerEnter to both objects, so one overlap can be reported once from
        /// each side. Colliders without a ColliderSync are ignored.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
			ColliderSync otherColliderSync = other.GetComponent<ColliderSync>();
			if (otherColliderSync != null) 
			{
                collisionSystem.SyncCollision(
					collisionComponent.gameObject, 
					otherColliderSync.GetCollisionComponent().gameObject, 
					other.ClosestPointOnBounds(transform.position)
					);
			}
        }
	}
}
