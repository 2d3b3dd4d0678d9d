/*
 * Payload naming the energy component and the amount recharged.
 */
using UnityEngine;

namespace PeldaNor
{
	public class EnergyRechargedEventData
	{
		public EnergyComponent energyComponent;
		public int energyRecharged;
	}
}
