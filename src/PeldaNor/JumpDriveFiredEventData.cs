/*
 * Payload naming the jump drive component that fired.
 */
using UnityEngine;

namespace PeldaNor
{
	public class JumpDriveFiredEventData
	{
		public JumpDriveComponent jumpDriveComponent;
	}
}
