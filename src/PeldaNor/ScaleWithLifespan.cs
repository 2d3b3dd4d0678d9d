/*
 * Grows the object to targetScale over scaleDuration when it starts, then shrinks it back so that
 * the shrink ends as its Lifespan runs out. One coroutine handles both directions. When growing
 * finishes, it schedules the shrink after the lifespan time left minus scaleDuration, and
 * OnReverseScaling fires as the shrink begins. State exposes the current phase.
 */
using System;
using System.Collections;

using UnityEngine;

namespace PeldaNor
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Lifespan))]
    public class ScaleWithLifespan : AbstractComponent
    {
        #region Component properties

        [Tooltip("In seconds")]
        public float scaleDuration = 1f;
        [Header("ScaleWithLifespan")]
        public Vector3 targetScale;

        private Vector3 originalScale;
        private float startTime;
        private Lifespan lifespan;

        #endregion

        #region Events

        public event Action<ReverseScalingWithLifespanEvent> OnReverseScaling;

        #endregion

        /// <summary>
        /// Defaults to Up, the first enum value, before any scaling has started.
        /// </summary>
        public ScalingState State { get; private set; }

        public enum ScalingState
        {
            Up,
            Down,
            Waiting
        };

        #region Unity event and init methods

        protected override void Initialize()
        {
            lifespan = GetComponent<Lifespan>();
        }

        private void Start()
        {
            originalScale = transform.localScale;
            StartCoroutine(ScaleTo(targetScale, false));
        }

        private void OnDestroy()
        {
            // Dropping all subscribers stops a destroyed component from keeping listeners
            // referenced.
            OnReverseScaling = null;
        }

        #endregion

        /// <summary>
        /// Seconds left in the current scaling phase; the value goes negative once the phase is
        /// over.
        /// </summary>
        public float TimeLeft()
        {
            return startTime + scaleDuration - Time.time;
        }

        private IEnumerator ScaleTo(Vector3 scaleTo, bool reverse, float delay = 0f)
        {
            if (delay > 0.001f)
            {
                yield return new WaitForSeconds(delay);
            }

            startTime = Time.time;
            State = reverse ? ScalingState.Down : ScalingState.Up;
            if (reverse)
            {
                OnReverseScaling?.Invoke(new ReverseScalingWithLifespanEvent(this, lifespan));
            }

            float lerp = 0f;
            while (lerp < 1f)
            {
                yield return null;
                float timeLeft = TimeLeft();
                // Each frame covers deltaTime/timeLeft of the remaining distance, so the target is
                // reached as time runs out. For example, with 0.5 s left and a 0.1 s frame, the
                // object moves 20% closer.
                lerp = timeLeft > 0f ? Mathf.Min(1f, Time.deltaTime / timeLeft) : 1f;
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, scaleTo, lerp);
            }

            State = ScalingState.Waiting;

            ScaleToFinished(reverse);
        }

        private void ScaleToFinished(bool reverse)
        {
            if (!reverse)
            {
                // For example, with 5 s of lifespan left and a 1 s duration, the shrink starts
                // after 4 s. If the result is zero or less, no shrink happens.
                float remainingTime = lifespan.TimeLeft() - scaleDuration;
                if (remainingTime > 0f)
                {
                    StartCoroutine(ScaleTo(originalScale, true, remainingTime));
                }
            }
        }
    }
}
