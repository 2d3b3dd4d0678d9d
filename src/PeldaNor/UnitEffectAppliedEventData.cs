/*
 * Event payload carrying a unit effect, its type and an amount.
 */
namespace PeldaNor {
    public class UnitEffectAppliedEventData {
        public UnitEffectType effectType;
        public IUnitEffect unitEffect;
        public int amount;
    }
}
