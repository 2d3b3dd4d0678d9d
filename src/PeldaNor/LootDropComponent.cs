/*
 * Attaches the LootDrop an object carries; the component has no logic.
 */
namespace PeldaNor {
    public class LootDropComponent : SystemComponent {
        public LootDrop lootDrop;
    }
}
