/*
 * Payload naming the jump drive component that was activated.
 */
using UnityEngine;

namespace PeldaNor
{
	public class JumpDriveActivatedEventData
	{
		public JumpDriveComponent jumpDriveComponent;
	}
}
