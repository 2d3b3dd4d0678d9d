// Stand-in for the GameSparks backend: players, the session's authenticated player and the SURVIVE leaderboard, kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GameSparks.Core
{
    public static class GSStandInStore
    {
        private const string FILE = "gamesparks.json";
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        internal class Player
        {
            public string userId;
            public string password;
            public string displayName;
            public long? maxScore;
            public DateTime when;
        }

        private static readonly Dictionary<string, Player> stored = new Dictionary<string, Player>();
        private static string path;
        private static Player session;

        /// <summary>The player that last signed in under the current data folder.</summary>
        internal static Player authenticated
        {
            get
            {
                Reload();
                return session;
            }
            set { session = value; }
        }

        /// <summary>The players of the file under the current data folder.</summary>
        internal static Dictionary<string, Player> players
        {
            get
            {
                Reload();
                return stored;
            }
        }

        /// <summary>Reads the players again, and forgets the session, when the data folder changes.</summary>
        private static void Reload()
        {
            string current = Path.Combine(Application.persistentDataPath ?? "", FILE);
            if (current != path)
            {
                path = current;
                stored.Clear();
                session = null;
                if (File.Exists(path))
                {
                    foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, Player>>(File.ReadAllText(path), options))
                    {
                        stored.Add(entry.Key, entry.Value);
                    }
                }
            }
        }

        internal static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(stored, options));
        }

        /// <summary>Forgets every player, score and session. For tests only.</summary>
        public static void Reset()
        {
            players.Clear();
            session = null;
            File.Delete(path);
        }

        internal static GSData Error(string key, string value)
        {
            return new GSData(new Dictionary<string, object> { { key, value } });
        }
    }
}
