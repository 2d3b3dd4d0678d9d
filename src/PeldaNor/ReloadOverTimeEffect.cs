/*
 * Reloads consumable uses on every tick; by default the inner effect fires no event per tick.
 */
namespace PeldaNor
{
    public class ReloadOverTimeEffect : AmountOverTimeUnitEffect<ReloadEffect>
    {
        public ReloadOverTimeEffect(AmountOverTimeUnitEffectConfiguration configuration, bool fireEvent = false)
                : base(configuration, new ReloadEffect(ToAmountConfiguration(configuration), fireEvent))
        {
        }
    }
}
