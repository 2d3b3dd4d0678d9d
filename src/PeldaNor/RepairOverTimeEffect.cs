/*
 * Restores health on every tick; by default the inner effect fires no event per tick.
 */
namespace PeldaNor
{
    public class RepairOverTimeEffect : AmountOverTimeUnitEffect<RepairEffect>
    {
        public RepairOverTimeEffect(AmountOverTimeUnitEffectConfiguration configuration, bool fireEvent = false)
                : base(configuration, new RepairEffect(ToAmountConfiguration(configuration), fireEvent))
        {
        }
    }
}
