/*
 * Payload naming a player and that player's current score.
 */
using UnityEngine;

namespace PeldaNor
{
    public class GoalLeaderboardUpdatedEventData
    {
		public PlayerComponent playerComponent;
		public int currentScore;
	}
}
