using UnityEngine;

namespace PeldaNor
{ 
	/// <summary>
	/// Statistics snapshot: time played, asteroids, fighters and capital ships destroyed, and
	/// credits collected.
	/// </summary>
	public class PlayerStatisticsUpdatedEventData
	{
		public float timePlayed;
		public int asteroidsDestroyed;
		public int fightersDestroyed;
		public int capitalShipsDestroyed;
		public int creditsPickedUp;
	}
}
