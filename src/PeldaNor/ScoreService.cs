/*
 * Keeps the local leaderboard cache in step with the remote score server. Scores are submitted
 * after login, and any that cannot be sent are queued in the repository. Each GetScoresAroundMe
 * call retries the whole queue and, once the sync time is older than REFRESH_TIME, fetches up to
 * LIMIT scores around the player. Callers get the cached list at once, while fresh results reach
 * them only through their callback.
 */
using System.Collections.Generic;
using PeldaNor.RemoteClient;

namespace PeldaNor
{
    public class ScoreService
    {
        private static readonly int LIMIT = 10;
        private static readonly long REFRESH_TIME = 5000;

        private readonly IRemoteClient remoteClient;
        private readonly IScoreRepository scoreRepository;
        private readonly UserService userService;

        public ScoreService(IRemoteClient remoteClient, IScoreRepository scoreRepository, UserService userService)
        {
            this.remoteClient = remoteClient;
            this.scoreRepository = scoreRepository;
            this.userService = userService;

            // A registered user is logged in at start-up so the cache gets filled; a failed login
            // is ignored.
            if (userService.IsUserRegistered())
            {
                userService.Login(() =>
                {
                    RemoteGetScoresAroundMe(null);
                }, null);
            }
        }

        public void SaveScore(Score score, System.Action onSuccess)
        {
            // A failed login and a failed submit both queue the score for retry; onSuccess runs
            // only after a successful submit and the refresh call that follows it.
            userService.Login(() =>
                RemoteSubmitScore(score, () =>
                {
                    GetScoresAroundMe(null);

                    onSuccess?.Invoke();
                }, () =>
                {
                    scoreRepository.SavePendingScore(score);
                }),
                () =>
                {
                    scoreRepository.SavePendingScore(score);
                });
        }

        public List<RankedScore> GetScoresAroundMe(System.Action<List<RankedScore>> onSuccess)
        {
            // With sync time 10000, a call at 14000 neither fetches nor invokes onSuccess, while a
            // call at 15001 does both; a sync time of 0 from an empty save makes the first call
            // fetch.
            if (GameUtils.CurrentTimeMillis() > (scoreRepository.GetSyncTime() + REFRESH_TIME))
            {
                RemoteGetScoresAroundMe(onSuccess);
            }

            SubmitPendingScores();

            return scoreRepository.GetSavedScores();
        }

        private void RemoteGetScoresAroundMe(System.Action<List<RankedScore>> onSuccess)
        {
            remoteClient.Score().GetScoresAroundMe(new GetScoresAroundMeInput
            {
                limit = LIMIT
            }, (output) =>
            {
                // SaveScores stamps the current time, which restarts the refresh window; a failed
                // fetch is ignored and leaves the old cache in place.
                scoreRepository.SaveScores(output.scores);

                onSuccess?.Invoke(output.scores);
            }, null);
        }

        private void RemoteSubmitScore(Score score, System.Action onSuccess, System.Action onFail)
        {
            remoteClient.Score().SubmitScore(new SubmitScoreInput
            {
                score = score
            }, (output) =>
            {
                onSuccess?.Invoke();
            }, (error) =>
            {
                onFail?.Invoke();
            });
        }

        private void SubmitPendingScores()
        {
            List<Score> pendingScores = scoreRepository.GetPendingScores();

            if (pendingScores != null)
            {
                foreach (var score in pendingScores)
                {
                    RemoteSubmitScore(score, () =>
                    {
                        // A submission that fails stays queued and is sent again on the next
                        // GetScoresAroundMe call.
                        scoreRepository.RemovePendingScore(score.GetId());
                    }, null);
                }
            }
        }
    }
}
