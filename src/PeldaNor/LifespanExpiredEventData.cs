/*
 * Payload naming the lifespan component whose time ran out.
 */
using UnityEngine;

namespace PeldaNor
{
	public class LifespanExpiredEventData
	{
		public LifespanComponent lifespanComponent;
	}
}
