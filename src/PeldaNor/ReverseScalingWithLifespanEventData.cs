namespace PeldaNor
{
	/// <summary>
	/// Payload naming the scale-over-time component the event concerns.
	/// </summary>
	public class ReverseScalingWithLifespanEventData
	{
		public ScaleOverTimeComponent scaleOverTimeComponent;
	}
}
