/*
 * Holds small shared helpers: time remaining for components that store a start time and a
 * duration, and applying a list of modifiers to an object in list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public static class ComponentLogic
    {
        public static float GetTimeLeft(ScaleOverTimeComponent scaleOverTimeComponent, float currentTime)
        {
            return GetTimeLeft(scaleOverTimeComponent.startTime, scaleOverTimeComponent.scaleDuration, currentTime);
        }

        public static float GetTimeLeft(LifespanComponent lifespanComponent, float currentTime)
        {
            return GetTimeLeft(lifespanComponent.startTime, lifespanComponent.lifespan, currentTime);
        }

        private static float GetTimeLeft(float startTime, float duration, float currentTime)
        {
            // The result is negative once the duration has passed; for example, start 2, duration
            // 3 and current time 6 give -1.
            return startTime + duration - currentTime;
        }

        public static void ApplyModifiers(GameObject gameObject, List<IComponentModifier> componentModifiers)
        {
            foreach (var componentModifier in componentModifiers)
            {
                componentModifier.Apply(gameObject);
            }
        }
    }
}
