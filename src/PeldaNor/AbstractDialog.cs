/*
 * Base for dialogs that show and hide by playing the Animator states "SlideIn" and "SlideOut",
 * storing one callback per direction. The hiding flag picks which callback runs: SlideInStarted
 * ends a hide by deactivating the object and running the slide-out callback, while SlideInFinished
 * runs the slide-in callback only when not hiding. Subclasses do their setup in Initialize, which
 * Awake calls after caching the Animator.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    [RequireComponent(typeof(Animator))]
    public class AbstractDialog : MonoBehaviour
    {
        private Animator animator;
        private bool hiding;

        private Action onSlideInFinished;
        private Action onSlideOutFinished;

        // We need this since Awake exists in each inheritor and the lifecycle order is unknown
        private void Awake()
        {
            animator = GetComponent<Animator>();
            Initialize();
        }

        protected virtual void Initialize()
        {
        }

        protected void SlideIn(Action onFinished = null)
        {
            hiding = false;
            gameObject.SetActive(true);
            animator.Play("SlideIn");
            // A second SlideIn before the first completes replaces the stored callback, so the
            // earlier one never runs.
            this.onSlideInFinished = onFinished;
        }

        protected void SlideOut(Action onFinished = null)
        {
            animator.Play("SlideOut");
            hiding = true;
            this.onSlideOutFinished = onFinished;
        }

        private void SlideInStarted()
        {
           if (hiding)
           {
               gameObject.SetActive(false);
               onSlideOutFinished?.Invoke();
               onSlideOutFinished = null;
           }
        }

        private void SlideInFinished()
        {
            if (!hiding)
            {
                onSlideInFinished?.Invoke();
                onSlideInFinished = null;
            }
        }
    }
}
