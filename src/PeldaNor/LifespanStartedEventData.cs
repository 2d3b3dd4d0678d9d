/*
 * Payload naming the lifespan component whose countdown started.
 */
using UnityEngine;

namespace PeldaNor
{
	public class LifespanStartedEventData
	{
		public LifespanComponent lifespanComponent;
	}
}
