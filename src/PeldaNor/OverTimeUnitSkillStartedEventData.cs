using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the over-time effect component that started.
	/// </summary>
	public class OverTimeUnitSkillStartedEventData
	{
		public OverTimeUnitEffectComponent overTimeUnitEffectComponent;
	}
}
