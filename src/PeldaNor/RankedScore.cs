/*
 * Serializable score entry extended with a leaderboard rank, a player name and a mission date.
 */
using System;

namespace PeldaNor
{
    [Serializable]
    public class RankedScore : Score
    {
        public int rank;

        public string playerName;

        public long missionDate;
    }
}
