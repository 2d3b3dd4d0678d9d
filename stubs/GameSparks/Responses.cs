// Stand-in for GameSparks.Api.Responses: the answers to the four requests, with the members the game reads.
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public abstract class GSTypedResponse
    {
        /// <summary>
        /// Errors built by the stub's requests hold one key and value, readable only as JSON,
        /// unlike GameSparks' GSData with its typed getters.
        /// </summary>
        public GSData Errors { get; internal set; }

        public bool HasErrors
        {
            get { return Errors != null; }
        }
    }

    public class AuthenticationResponse : GSTypedResponse
    {
        public string UserId { get; internal set; }
        public string DisplayName { get; internal set; }
    }

    public class RegistrationResponse : GSTypedResponse
    {
    }

    public class LogEventResponse : GSTypedResponse
    {
    }

    public class AroundMeLeaderboardResponse : GSTypedResponse
    {
        public IEnumerable<_LeaderboardData> Data { get; internal set; }

        public class _LeaderboardData
        {
            public long? Rank { get; internal set; }
            public string UserName { get; internal set; }
            public string When { get; internal set; }
            public IDictionary<string, object> JSONData { get; internal set; }
        }
    }
}
