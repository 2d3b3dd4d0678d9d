/*
 * Payload naming the repaired health component and the amount restored.
 */
using UnityEngine;

namespace PeldaNor
{
	public class HealthRepairedEventData
	{
		public HealthComponent healthComponent;
		public int amount;
	}
}
