/*
 * Spends energy or consumable uses by subtracting the amount directly from the component, then
 * announces the spend on the event bus, so listeners see the value after it has been reduced.
 */
namespace PeldaNor
{
    public static class EnergyLogic
    {
        public static void UseEnergy(
                SystemEventBus systemEventBus,
                EnergyComponent energyComponent,
                int amount)
        {
            // Nothing here keeps the value from going below zero; the caller decides whether the
            // amount is affordable.
            energyComponent.currentEnergy -= amount;

            var eventData = new EnergyUsedEventData
            {
                    energyComponent = energyComponent,
                    energyUsed = amount
            };

            systemEventBus.EnergyUsedEvent.Invoke(eventData);
        }

        public static void UseConsumable(
                SystemEventBus systemEventBus,
                ConsumableComponent consumableComponent,
                int amount)
        {
            consumableComponent.currentUses -= amount;

            var eventData = new ConsumableUsedEventData
            {
                    consumableComponent = consumableComponent,
                    usesUsed = amount
            };

            systemEventBus.ConsumableUsedEvent.Invoke(eventData);
        }
    }
}
