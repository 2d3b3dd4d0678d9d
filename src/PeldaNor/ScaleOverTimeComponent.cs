/*
 * Target scale, duration and a reverse-with-lifespan option, plus runtime state: original scale,
 * start time and forward and reverse scaling flags.
 */
using UnityEngine;

namespace PeldaNor {
    public class ScaleOverTimeComponent : SystemComponent {
        public Vector3 targetScale;
        public float scaleDuration;
        public bool reverseScaleWithLifespan;
        [HideInInspector] public Vector3 originalScale;
        [HideInInspector] public float startTime;
        [HideInInspector] public bool scaling;
        [HideInInspector] public bool reverseScaling;
    }
}
