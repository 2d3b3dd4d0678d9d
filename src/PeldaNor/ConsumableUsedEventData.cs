/*
 * Payload naming the consumable component and how many uses were spent.
 */
using UnityEngine;

namespace PeldaNor
{
	public class ConsumableUsedEventData
	{
		public ConsumableComponent consumableComponent;
		public int usesUsed;
	}
}
