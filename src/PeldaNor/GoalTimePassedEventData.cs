/*
 * Payload carrying a goal's current time and total time.
 */
using UnityEngine;

namespace PeldaNor
{
    public class GoalTimePassedEventData
    {
        public float currentTime;
        public float totalTime;
    }
}
