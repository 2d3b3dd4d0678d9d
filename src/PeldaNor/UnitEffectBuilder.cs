using System;

namespace PeldaNor {
    /// <summary>
    /// Serialized recipe of a unit effect on a skill weapon or a reward. CreateUnitEffect makes a
    /// new effect on each call; unitEffect is this builder's own effect, made on first use, so
    /// that SetTarget and Apply reach the same instance. Instant effects use only the amount of
    /// the configuration.
    /// </summary>
    [Serializable]
    public class UnitEffectBuilder {
        public EffectType effectType;
        public AmountOverTimeUnitEffectConfiguration configuration;

        private IUnitEffect builtUnitEffect;

        public IUnitEffect unitEffect {
            get { return builtUnitEffect ?? (builtUnitEffect = CreateUnitEffect()); }
        }

        public IUnitEffect CreateUnitEffect() {
            var amountConfiguration = new AmountUnitEffectConfiguration { amount = configuration.amount };

            switch (effectType) {
                case EffectType.RepairOverTime:
                    return new RepairOverTimeEffect(configuration);
                case EffectType.Recharge:
                    return new RechargeEffect(amountConfiguration);
                case EffectType.RechargeOverTime:
                    return new RechargeOverTimeEffect(configuration);
                case EffectType.Reload:
                    return new ReloadEffect(amountConfiguration);
                case EffectType.ReloadOverTime:
                    return new ReloadOverTimeEffect(configuration);
                default:
                    return new RepairEffect(amountConfiguration);
            }
        }

        public enum EffectType {
            Repair,
            RepairOverTime,
            Recharge,
            RechargeOverTime,
            Reload,
            ReloadOverTime
        }
    }
}
