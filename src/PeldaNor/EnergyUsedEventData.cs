/*
 * Payload naming the energy component and the amount spent.
 */
using UnityEngine;

namespace PeldaNor
{
	public class EnergyUsedEventData
	{
		public EnergyComponent energyComponent;
		public int energyUsed;
	}
}
