// Stand-in for the GameSparks backend: players, the session's authenticated player and the SURVIVE leaderboard, kept in memory for the process.
using System;
using System.Collections.Generic;

namespace GameSparks.Core
{
    public static class GSStandInStore
    {
        internal class Player
        {
            public string userId;
            public string password;
            public string displayName;
            public long? maxScore;
            public DateTime when;
        }

        internal static readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        internal static Player authenticated;

        /// <summary>Forgets every player, score and session. For tests only.</summary>
        public static void Reset()
        {
            players.Clear();
            authenticated = null;
        }

        internal static GSData Error(string key, string value)
        {
            return new GSData(new Dictionary<string, object> { { key, value } });
        }
    }
}
