/*
 * Goal progress: destroyed target, which is null in the initial report, plus count and total.
 */
using UnityEngine;

namespace PeldaNor
{
	public class GoalTargetDestroyedEventData {
		public Archetype target;
		public int currentTargetsDestroyed;
		public int totalTargetsToDestroy;
	}
}
