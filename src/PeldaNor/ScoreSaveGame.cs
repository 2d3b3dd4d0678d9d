/*
 * Serializable score store holding ranked scores, a sync time value and pending scores.
 */
using System;
using System.Collections.Generic;

namespace PeldaNor
{
    [Serializable]
    public class ScoreSaveGame
    {
        public List<RankedScore> scores;

        public long syncTime;

        public List<Score> pendingScores;
    }
}
