/*
 * Applies a loot drop's effects to a ship that picks it up, then destroys the drop and announces
 * the pickup on the event bus. Pickup requests also arrive through the bus; the handler is
 * subscribed on registration and removed on unregistration.
 */
using UnityEngine;

namespace PeldaNor
{
	public class RewardSystem : SimpleSystem
	{
		protected override void OnSystemRegistered()
		{
			SystemEventBus.LootDropPickUpTriggeredEvent.Subscribe(OnLootDropPickUpTriggered);
		}

		public override void OnSystemUnRegistered()
		{
			SystemEventBus.LootDropPickUpTriggeredEvent.Unsubscribe(OnLootDropPickUpTriggered);
		}

		void LootDrop(RewardComponent rewardComponent, SystemComponent looter)
		{
			// Only looters carrying a Ship collect. The pickedUp flag stops a second trigger in
			// the same frame from applying the effects again, because Object.Destroy is deferred
			// to the end of the frame.
			if(CanLoot(rewardComponent, looter) && looter.GetComponent<Ship>() != null)
			{
				if(rewardComponent.hasEffect)
				{
					foreach (var unitEffectBuilder in rewardComponent.effects)
					{
						unitEffectBuilder.unitEffect.SetTarget(looter.gameObject);
						unitEffectBuilder.unitEffect.Apply();
					}
				}
				rewardComponent.pickedUp = true;
				Object.Destroy(rewardComponent.gameObject);
				
				SystemEventBus.LootDropPickedUpEvent.Invoke(new LootDropPickedUpEventData
				{
					rewardComponent = rewardComponent,
					looter = looter
				});
			}
		}

		bool CanLoot(RewardComponent rewardComponent, SystemComponent looter)
		{
			return !rewardComponent.pickedUp;
		}

		void OnLootDropPickUpTriggered(LootDropPickUpTriggeredEventData eventData)
		{
			LootDrop(eventData.rewardComponent, eventData.looter);
		}
	}
}
