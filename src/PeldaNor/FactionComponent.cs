/*
 * Attaches a Faction, whose physics layers CollisionSystem puts this object's colliders on.
 */
namespace PeldaNor {
    public class FactionComponent : SystemComponent {
        public Faction faction;
    }
}
