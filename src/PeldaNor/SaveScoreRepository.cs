/*
 * Score repository kept in a SaveManager file at the given path. It holds the cached leaderboard,
 * the time it was last synced and a queue of scores still waiting to be submitted. Every read and
 * update goes through GetScoreSaveGame, which loads the file again, so no state stays in memory
 * between calls. Updates follow a load, modify, save pattern.
 */
using System.Collections.Generic;

namespace PeldaNor
{
    public class SaveScoreRepository : IScoreRepository
    {
        private readonly SaveManager<ScoreSaveGame> saveManager;

        public SaveScoreRepository(string path)
        {
            this.saveManager = new SaveManager<ScoreSaveGame>(path);
        }

        public void Clear()
        {
            saveManager.TryDelete();
        }

        public void SaveScores(List<RankedScore> scores)
        {
            SaveScores(scores, GameUtils.CurrentTimeMillis());
        }

        /// <summary>
        /// Replaces the cached scores and sync time; the queued pending scores are kept.
        /// </summary>
        public void SaveScores(List<RankedScore> scores, long time)
        {
            saveManager.Save(new ScoreSaveGame { scores = scores, syncTime = time, pendingScores = GetPendingScores() });
        }

        public List<RankedScore> GetSavedScores()
        {
            return GetScoreSaveGame().scores;
        }

        public long GetSyncTime()
        {
            return GetScoreSaveGame().syncTime;
        }

        public void SavePendingScore(Score score)
        {
            var saveGame = GetScoreSaveGame();

            saveGame.pendingScores.Add(score);

            saveManager.Save(saveGame);
        }

        public List<Score> GetPendingScores()
        {
            return GetScoreSaveGame().pendingScores;
        }

        public void RemovePendingScore(string id)
        {
            var saveGame = GetScoreSaveGame();

            foreach (var score in saveGame.pendingScores)
            {
                if (score.GetId().Equals(id))
                {
                    // Leaving the loop right after Remove is required, because changing a List
                    // while enumerating it makes the next step throw; only the first matching
                    // score is removed, and nothing is saved when no id matches.
                    saveGame.pendingScores.Remove(score);

                    saveManager.Save(saveGame);
                    break;
                }
            }
        }

        private ScoreSaveGame GetScoreSaveGame()
        {
            // If loading fails, the result is empty lists and a sync time of 0, which is not
            // written back until some update saves it.
            if (!saveManager.TryLoad(out ScoreSaveGame saveGame))
            {
                saveGame = new ScoreSaveGame
                {
                    scores = new List<RankedScore>(),
                    syncTime = 0,
                    pendingScores = new List<Score>()
                };
            }
            else if (saveGame.pendingScores == null)
            {
                // A loaded save with a null pending list gets an empty one, so callers that Add to
                // it or enumerate it never meet null.
                saveGame.pendingScores = new List<Score>();
            }

            return saveGame;
        }
    }
}
