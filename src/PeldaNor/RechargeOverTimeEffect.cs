/*
 * Recharges energy on every tick; by default the inner effect fires no event per tick.
 */
namespace PeldaNor
{
    public class RechargeOverTimeEffect : AmountOverTimeUnitEffect<RechargeEffect>
    {
        public RechargeOverTimeEffect(AmountOverTimeUnitEffectConfiguration configuration, bool fireEvent = false)
                : base(configuration, new RechargeEffect(ToAmountConfiguration(configuration), fireEvent))
        {
        }
    }
}
