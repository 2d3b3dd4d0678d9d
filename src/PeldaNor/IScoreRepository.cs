/*
 * Stores ranked scores along with a sync time, and also keeps pending scores that can be listed
 * and removed by id.
 */
using System.Collections.Generic;

namespace PeldaNor {
    public interface IScoreRepository {
        void SaveScores(List<RankedScore> scores);

        List<RankedScore> GetSavedScores();

        long GetSyncTime();

        void SavePendingScore(Score score);

        List<Score> GetPendingScores();

        void RemovePendingScore(string id);
    }
}
