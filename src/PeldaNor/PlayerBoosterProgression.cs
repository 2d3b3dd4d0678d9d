/*
 * Serializable daily booster state: the time of the last reset and how many boosted missions
 * remain. PlayerService resets it once per calendar day and decrements it after each finished
 * mission.
 */
using System;

namespace PeldaNor
{
    [Serializable]
    public class PlayerBoosterProgression
    {
        DateTime lastDailyReset;
        int dailyMissionsLeft;

        public PlayerBoosterProgression(DateTime time)
        {
            this.Reset(time);
        }
        public void Reset(DateTime time)
        {
            this.lastDailyReset = time;
            // Each reset grants three boosted missions for the day.
            this.dailyMissionsLeft = 3;
        }

        public DateTime LastDailyReset
        {
            get
            {
                return this.lastDailyReset;
            }
        }

        public int DailyMissionsLeft
        {
            get
            {
                return this.dailyMissionsLeft;
            }
            set
            {
                this.dailyMissionsLeft = value;
            }
        }
    }
}
