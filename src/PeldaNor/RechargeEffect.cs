/*
 * An instant effect that recharges the target's EnergyComponent by the configured amount and
 * reports the Recharge effect type.
 */
namespace PeldaNor
{
    public class RechargeEffect : AmountUnitEffect<EnergyComponent>
    {
        public RechargeEffect(AmountUnitEffectConfiguration configuration, bool fireEvent = true)
                : base(configuration, fireEvent)
        {
        }

        protected override UnitEffectType ApplyIfValid(EnergyComponent component)
        {
            component.Recharge(Configuration.amount);

            return UnitEffectType.Recharge;
        }
    }
}
