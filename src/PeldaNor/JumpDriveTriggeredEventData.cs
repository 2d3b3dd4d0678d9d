/*
 * Payload naming the jump drive; DestroyTargetGoalSystem may send it as null.
 */
using UnityEngine;

namespace PeldaNor
{
	public class JumpDriveTriggeredEventData
	{
		public JumpDriveComponent jumpDriveComponent;
	}
}
