/*
 * Computes arrow-formation slots around a leader. Index 0, and any negative index, is the leader's
 * own position, and later indices alternate between the two wings.
 */
using UnityEngine;

namespace PeldaNor
{
    public static class SpawnLogic
    {
        public static Vector3 ArrowFormationPosition(Vector3 leaderPosition, int index)
        {
            var position = leaderPosition;

            if (index >= 1)
            {
                float spawnX = ArrowFormationX(leaderPosition, index);
                float spawnZ = ArrowFormationZ(leaderPosition, index);
                position = new Vector3(spawnX, leaderPosition.y, spawnZ);
            }

            return position;
        }

        private static float ArrowFormationX(Vector3 leaderPosition, int index)
        {
            // Even indices step down by one, so each pair shares an x offset: indices 1 and 2 use
            // 1, and 3 and 4 use 3. The sign of sep follows which side of x = 0 the leader is on.
            index += index % 2 == 0 ? -1 : 0;
            
            var sep = leaderPosition.x > 0 ? 0.25f : -0.25f;
            
            return leaderPosition.x + sep * index;
        }

        private static float ArrowFormationZ(Vector3 leaderPosition, int index)
        {
            float dir = index % 2 == 0 ? 0.6f : -0.6f;
            // Odd indices go to negative z and even ones to positive z. (index + 1) / 2 gives rows
            // 1, 1, 2, 2, so index 3 sits at z minus 1.2.
            index = (index + 1) / 2;
            
            return leaderPosition.z + dir * index;
        }
    }
}
