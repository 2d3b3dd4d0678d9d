/*
 * An instant effect that repairs the target's HealthComponent by the configured amount and reports
 * the Repair effect type.
 */
namespace PeldaNor
{
    public class RepairEffect : AmountUnitEffect<HealthComponent>
    {
        public RepairEffect(AmountUnitEffectConfiguration configuration, bool fireEvent = true)
                : base(configuration, fireEvent)
        {
        }

        protected override UnitEffectType ApplyIfValid(HealthComponent component)
        {
            component.Repair(Configuration.amount);

            return UnitEffectType.Repair;
        }
    }
}
