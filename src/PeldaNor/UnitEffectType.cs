/*
 * Two unit effect kinds, Repair and Recharge, with implicit values 0 and 1.
 */
namespace PeldaNor {
    public enum UnitEffectType {
        Repair, Recharge
    }
}
