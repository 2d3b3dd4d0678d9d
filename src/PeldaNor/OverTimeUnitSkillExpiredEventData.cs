/*
 * Payload naming the over-time effect component that expired.
 */
using UnityEngine;

namespace PeldaNor
{
	public class OverTimeUnitSkillExpiredEventData
	{
		public OverTimeUnitEffectComponent overTimeUnitEffectComponent;
	}
}
