/*
 * Payload naming the consumable component and how many uses it regained.
 */
using UnityEngine;

namespace PeldaNor
{
	public class ConsumableRechargedEventData
	{
		public ConsumableComponent consumableComponent;
		public int usesRecharged;
	}
}
