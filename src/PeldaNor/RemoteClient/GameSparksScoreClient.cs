/*
 * Talks to the GameSparks leaderboard service. GetScoresAroundMe asks the SURVIVE leaderboard for
 * entries near the current player and turns each one into a RankedScore. SubmitScore logs a
 * SUBMIT_SCORE event that carries the score and a validation string derived from it. Both calls
 * are asynchronous and report through the caller's callbacks; a null callback is skipped, and on
 * failure the raw error JSON is handed back. The timeout given to the constructor is passed to
 * every request.
 */
using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;

namespace PeldaNor.RemoteClient {

    public class GameSparksScoreClient : IRemoteScoreClient {
        private const string LEADERBOARD = "SURVIVE";

        // Leaderboard attributes
        private const string SCORE_ATTRIBUTE = "score";
        private const string HASH_ATRTIBUTE = "validation";
        private const string MAX_SCORE_ATTRIBUTE = "MAX-score";

        private const string EVENT_KEY = "SUBMIT_SCORE";
        private const int ADDED_SCORE_VALUE = 248769;
        private readonly int timeout;

        public GameSparksScoreClient(int timeout) {
            this.timeout = timeout;
        }

        public void GetScoresAroundMe(GetScoresAroundMeInput input, Action<GetScoresAroundMeOutput> onSuccess, Action<Error> onFail) {
            new AroundMeLeaderboardRequest()
                .SetEntryCount(input.limit)
                .SetLeaderboardShortCode(LEADERBOARD)
                .Send(
                    (response) => {
                        Debug.Log("GetScoresAroundMe Success");
                        OnScoresAroundMeLoaded(response, onSuccess);
                    },
                    (response) => {
                        Debug.Log(response.Errors.JSON);
                        onFail?.Invoke(new Error { json = response.Errors.JSON });
                    },
                    timeout
                );
        }

        private void OnScoresAroundMeLoaded(AroundMeLeaderboardResponse response, Action<GetScoresAroundMeOutput> onSuccess) {
            List<RankedScore> scores = new List<RankedScore>();
            // Entries keep the order of the response; each rank comes from the server, not from
            // its position in the list.
            foreach (AroundMeLeaderboardResponse._LeaderboardData entry in response.Data) {
                int rank = (int)entry.Rank.Value;
                string playerName = entry.UserName;
                // Reads the MAX-score attribute as text, parses it as a 64-bit integer and then
                // narrows it to int; for example "1500" becomes 1500.
                int score = (int)Convert.ToInt64(entry.JSONData[MAX_SCORE_ATTRIBUTE].ToString());

                DateTime parsedTime;
                // If the entry time cannot be parsed, the current local time is used, so every
                // entry still gets a missionDate.
                if (!DateTime.TryParse(entry.When, out parsedTime)) {
                    parsedTime = DateTime.Now;
                }

                scores.Add(new RankedScore { rank = rank, playerName = playerName, score = score, missionDate = GameUtils.ToUnixTimestampMillis(parsedTime) });
            }

            onSuccess?.Invoke(new GetScoresAroundMeOutput { scores = scores });
        }

        public void SubmitScore(SubmitScoreInput input, Action<SubmitScoreOutput> onSuccess, Action<Error> onFail) {
            new LogEventRequest()
                .SetEventKey(EVENT_KEY)
                .SetEventAttribute(SCORE_ATTRIBUTE, input.score.score)
                .SetEventAttribute(HASH_ATRTIBUTE, ScoreHash(input.score.score))
                .Send(
                    (response) => {
                        Debug.Log("SubmitScore Success");
                        onSuccess?.Invoke(new SubmitScoreOutput());
                    },
                    (response) => {
                        Debug.Log(response.Errors.JSON);
                        onFail?.Invoke(new Error { json = response.Errors.JSON });
                    },
                    timeout
                );
        }

        /// <summary>
        /// Adds ADDED_SCORE_VALUE to the score, turns the sum into decimal text and passes it
        /// through the two SecurityUtils calls in turn; for example, a score of 100 becomes the
        /// text "248869" before those calls. The result goes out as the validation attribute next
        /// to the plain score.
        /// </summary>
        private string ScoreHash(int score) {
            return SecurityUtils.Sha256Hex(SecurityUtils.Obfuscate((score + ADDED_SCORE_VALUE).ToString()));
        }
    }
}
