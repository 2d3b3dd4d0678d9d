/*
 * Plain data classes passed to and from the remote client calls: one input type and one output
 * type per operation, plus Error, which holds the failure JSON as the service returned it.
 */
using System.Collections.Generic;

namespace PeldaNor.RemoteClient {
    public class GetScoresAroundMeInput {
        /// <summary>
        /// Number of entries to request; GameSparksScoreClient passes it as the entry count.
        /// </summary>
        public int limit;
    }

    public class GetScoresAroundMeOutput {
        public List<RankedScore> scores;

    }

    public class SubmitScoreInput {
        public Score score;
    }

    public class SubmitScoreOutput {
    }

    public class Error {
        public string json;
    }

    public class LoginInput {
        public string username;
        public string password;
    }

    public class LoginOuput {
        public string userId;
        public string alias;
    }

    public class RegisterInput {
        public string username;
        public string password;
        public string alias;
    }

    public class RegisterOutput {
    }
}
