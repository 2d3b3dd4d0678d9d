using System;

namespace PeldaNor {
    /// <summary>
    /// Physics layers that CollisionSystem puts a faction's colliders on: destructible for objects
    /// with health, non-destructible for the rest.
    /// </summary>
    [Serializable]
    public class Faction {
        public int destructiblePhysicsLayer;
        public int nonDestructiblePhysicsLayer;
    }
}
