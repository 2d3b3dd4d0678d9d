/*
 * An instant effect that reloads the target's ConsumableComponent by the configured amount and
 * reports the Recharge effect type.
 */
namespace PeldaNor
{
    public class ReloadEffect : AmountUnitEffect<ConsumableComponent>
    {
        public ReloadEffect(AmountUnitEffectConfiguration configuration, bool fireEvent = true)
                : base(configuration, fireEvent)
        {
        }

        protected override UnitEffectType ApplyIfValid(ConsumableComponent component)
        {
            component.Reload(Configuration.amount);

            return UnitEffectType.Recharge;
        }
    }
}
