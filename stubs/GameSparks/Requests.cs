// Stand-in for GameSparks.Api.Requests: the four requests the game sends, answered by GSStandInStore, each answer coming back on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Api.Requests
{
    public abstract class GSTypedRequest<TResponse> where TResponse : GSTypedResponse
    {
        /// <summary>
        /// The store answers at once, and the answer reaches its callback during the next frame, as a
        /// GameSparks response comes back on a later frame; the timeout is not needed in process.
        /// </summary>
        public void Send(Action<TResponse> successCallback, Action<TResponse> errorCallback, int timeoutSeconds)
        {
            TResponse response = Answer();
            Engine.Track(new AsyncOperation { onComplete = () => (response.HasErrors ? errorCallback : successCallback)?.Invoke(response) });
        }

        internal abstract TResponse Answer();
    }

    public class AuthenticationRequest : GSTypedRequest<AuthenticationResponse>
    {
        private string userName;
        private string password;

        public AuthenticationRequest SetUserName(string userName)
        {
            this.userName = userName;
            return this;
        }

        public AuthenticationRequest SetPassword(string password)
        {
            this.password = password;
            return this;
        }

        internal override AuthenticationResponse Answer()
        {
            GSStandInStore.Player player;
            if (userName == null || !GSStandInStore.players.TryGetValue(userName, out player) || player.password != password)
            {
                return new AuthenticationResponse { Errors = GSStandInStore.Error("DETAILS", "UNRECOGNISED") };
            }
            GSStandInStore.authenticated = player;
            return new AuthenticationResponse { UserId = player.userId, DisplayName = player.displayName };
        }
    }

    public class RegistrationRequest : GSTypedRequest<RegistrationResponse>
    {
        private string userName;
        private string password;
        private string displayName;

        public RegistrationRequest SetUserName(string userName)
        {
            this.userName = userName;
            return this;
        }

        public RegistrationRequest SetPassword(string password)
        {
            this.password = password;
            return this;
        }

        public RegistrationRequest SetDisplayName(string displayName)
        {
            this.displayName = displayName;
            return this;
        }

        /// <summary>A new player is also authenticated, as GameSparks does on registration.</summary>
        internal override RegistrationResponse Answer()
        {
            if (string.IsNullOrEmpty(userName))
            {
                return new RegistrationResponse { Errors = GSStandInStore.Error("USERNAME", "REQUIRED") };
            }
            if (string.IsNullOrEmpty(password))
            {
                return new RegistrationResponse { Errors = GSStandInStore.Error("PASSWORD", "REQUIRED") };
            }
            if (GSStandInStore.players.ContainsKey(userName))
            {
                return new RegistrationResponse { Errors = GSStandInStore.Error("USERNAME", "TAKEN") };
            }
            GSStandInStore.Player player = new GSStandInStore.Player
            {
                userId = Guid.NewGuid().ToString("N"),
                password = password,
                displayName = displayName
            };
            GSStandInStore.players.Add(userName, player);
            GSStandInStore.Save();
            GSStandInStore.authenticated = player;
            return new RegistrationResponse();
        }
    }

    public class LogEventRequest : GSTypedRequest<LogEventResponse>
    {
        /// <summary>The backend's one event: it posts the "score" attribute to the SURVIVE leaderboard.</summary>
        private const string SUBMIT_SCORE = "SUBMIT_SCORE";

        private string eventKey;
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        public LogEventRequest SetEventKey(string eventKey)
        {
            this.eventKey = eventKey;
            return this;
        }

        public LogEventRequest SetEventAttribute(string key, long value)
        {
            attributes[key] = value;
            return this;
        }

        public LogEventRequest SetEventAttribute(string key, string value)
        {
            attributes[key] = value;
            return this;
        }

        /// <summary>The leaderboard keeps each player's highest score and when it was reached.</summary>
        internal override LogEventResponse Answer()
        {
            GSStandInStore.Player player = GSStandInStore.authenticated;
            if (player == null)
            {
                return new LogEventResponse { Errors = GSStandInStore.Error("authentication", "NOTAUTHORIZED") };
            }
            if (eventKey != SUBMIT_SCORE)
            {
                return new LogEventResponse { Errors = GSStandInStore.Error("eventKey", "INVALID") };
            }
            object value;
            if (!attributes.TryGetValue("score", out value) || !(value is long))
            {
                return new LogEventResponse { Errors = GSStandInStore.Error("score", "REQUIRED") };
            }
            long score = (long)value;
            if (player.maxScore == null || score > player.maxScore)
            {
                player.maxScore = score;
                player.when = DateTime.UtcNow;
                GSStandInStore.Save();
            }
            return new LogEventResponse();
        }
    }

    public class AroundMeLeaderboardRequest : GSTypedRequest<AroundMeLeaderboardResponse>
    {
        private const string SURVIVE = "SURVIVE";

        private int entryCount;
        private string leaderboardShortCode;

        public AroundMeLeaderboardRequest SetEntryCount(int entryCount)
        {
            this.entryCount = entryCount;
            return this;
        }

        public AroundMeLeaderboardRequest SetLeaderboardShortCode(string leaderboardShortCode)
        {
            this.leaderboardShortCode = leaderboardShortCode;
            return this;
        }

        /// <summary>
        /// Ranks every scored player, highest first (the earlier of equal scores first), and returns
        /// entryCount entries with the authenticated player's in the middle, or none if the player has
        /// no score.
        /// </summary>
        internal override AroundMeLeaderboardResponse Answer()
        {
            GSStandInStore.Player player = GSStandInStore.authenticated;
            if (player == null)
            {
                return new AroundMeLeaderboardResponse { Errors = GSStandInStore.Error("authentication", "NOTAUTHORIZED") };
            }
            if (leaderboardShortCode != SURVIVE)
            {
                return new AroundMeLeaderboardResponse { Errors = GSStandInStore.Error("leaderboardShortCode", "INVALID") };
            }
            List<GSStandInStore.Player> ranked = GSStandInStore.players.Values
                .Where(p => p.maxScore != null)
                .OrderByDescending(p => p.maxScore)
                .ThenBy(p => p.when)
                .ToList();
            List<AroundMeLeaderboardResponse._LeaderboardData> data = new List<AroundMeLeaderboardResponse._LeaderboardData>();
            int index = ranked.IndexOf(player);
            if (index >= 0)
            {
                int start = Math.Max(0, Math.Min(index - entryCount / 2, ranked.Count - entryCount));
                for (int i = start; i < Math.Min(ranked.Count, start + entryCount); i++)
                {
                    data.Add(new AroundMeLeaderboardResponse._LeaderboardData
                    {
                        Rank = i + 1,
                        UserName = ranked[i].displayName,
                        When = ranked[i].when.ToString("o"),
                        JSONData = new Dictionary<string, object> { { "MAX-score", ranked[i].maxScore.Value } }
                    });
                }
            }
            return new AroundMeLeaderboardResponse { Data = data };
        }
    }
}
