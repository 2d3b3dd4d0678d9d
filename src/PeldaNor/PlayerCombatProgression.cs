/*
 * Serializable record of mission progress: the number of completed missions, the tutorial flag and
 * the highest unlocked mission index, all updated by PlayerService when missions end.
 */
using System;
using System.Runtime.Serialization;

namespace PeldaNor
{
    [Serializable]
    public class PlayerCombatProgression
    {
        int version;
        bool hardMissionsUnlocked;
        bool nightmareMissionsUnlocked;

        int missionsCompleted;

        bool tutorialCompleted;
        /// <summary>
        /// OptionalField lets serialized data that lacks this field still deserialize, leaving the
        /// field at 0.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        int lastMissionUnlocked;

        public PlayerCombatProgression()
        {
            this.missionsCompleted = 0;
            this.tutorialCompleted = false;
            this.lastMissionUnlocked = 0;
        }

        public void AddMissionCompleted()
        {
            // PlayerService calls this from CompleteCurrentMission; FailCurrentMission does not.
            this.missionsCompleted++;
        }

        public int MissionsCompleted {
            get
            {
                return this.missionsCompleted;
            }
        }

        public bool TutorialCompleted
        {
            get
            {
                return this.tutorialCompleted;
            }
            set
            {
                this.tutorialCompleted = value;
            }
        }

        public int LastMissionUnlocked
        {
            get
            {
                return this.lastMissionUnlocked;
            }
            set
            {
                // The setter accepts any value; PlayerService only ever raises it.
                this.lastMissionUnlocked = value;
            }
        }
    }
}
