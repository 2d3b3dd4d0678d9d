/*
 * Asynchronous score operations, namely fetching nearby leaderboard entries and submitting a
 * score, each reporting through success or failure callbacks.
 */
using System;

namespace PeldaNor.RemoteClient {
    public interface IRemoteScoreClient {
        void GetScoresAroundMe(GetScoresAroundMeInput input, Action<GetScoresAroundMeOutput> onSuccess, Action<Error> onFail);

        void SubmitScore(SubmitScoreInput input, Action<SubmitScoreOutput> onSuccess, Action<Error> onFail);
    }
}
