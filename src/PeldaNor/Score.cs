/*
 * Serializable score holding an integer value and a per-instance GUID id, which is used to find
 * pending scores when removing them.
 */
using System;

namespace PeldaNor
{
    [Serializable]
    public class Score
    {
        private readonly string id;
        public int score;

        public Score()
        {
            id = Guid.NewGuid().ToString();
        }

        public string GetId()
        {
            return id;
        }
    }
}
