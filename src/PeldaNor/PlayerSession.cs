/*
 * In-memory state for one run of the game, wrapping the persisted PlayerProgression. The current
 * mission, the missions-played counter and the cache are not part of the saved progression and
 * start over with each new session.
 */
namespace PeldaNor
{
    public class PlayerSession
    {
        private readonly PlayerProgression playerProgression;
        private Mission currentMission;
        private int missionsPlayed;

        public SimpleCache Cache { get; }

        public PlayerSession(PlayerProgression playerProgression)
        {
            this.playerProgression = playerProgression;
            this.missionsPlayed = 0;
            this.Cache = new SimpleCache();
        }

        public PlayerProgression GetPlayerProgression()
        {
            return this.playerProgression;
        }

        /// <summary>
        /// PlayerService sets this when a mission starts and clears it with null in
        /// CompleteCurrentMission; it treats null as no active mission.
        /// </summary>
        public void SetCurrentMission(Mission mission)
        {
            this.currentMission = mission;
        }

        public Mission GetCurrentMission()
        {
            return this.currentMission;
        }

        public void IncrementMissionsPlayed()
        {
            this.missionsPlayed += 1;
        }

        public int GetMissionsPlayed()
        {
            return this.missionsPlayed;
        }
    }
}
