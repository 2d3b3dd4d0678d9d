/*
 * Payload pairing the picked-up reward component with the looting component.
 */
using UnityEngine;

namespace PeldaNor
{
	public class LootDropPickedUpEventData
	{
		public RewardComponent rewardComponent;
		public SystemComponent looter;
	}
}
