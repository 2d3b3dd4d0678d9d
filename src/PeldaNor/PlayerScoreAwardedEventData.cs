using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming a player and the score awarded.
	/// </summary>
	public class PlayerScoreAwardedEventData
	{
		public PlayerComponent playerComponent;
		public int score;
	}
}
