/*
 * Payload pairing the reward component with the component doing the looting.
 */
using UnityEngine;

namespace PeldaNor
{
	public class LootDropPickUpTriggeredEventData
	{
		public RewardComponent rewardComponent;
		public SystemComponent looter;
	}
}
