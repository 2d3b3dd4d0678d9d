/*
 * Payload naming the loot drop component and the GameObject it dropped.
 */
using UnityEngine;

namespace PeldaNor
{
	public class LootDroppedEventData
	{
		public LootDropComponent lootDropComponent;
		public GameObject lootDrop;
	}
}
