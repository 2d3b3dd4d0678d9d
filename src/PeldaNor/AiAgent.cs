using System;
using System.Collections;
using UnityEngine;

namespace PeldaNor {
    /// <summary>
    /// Behaviour of one AI ship. AiControllerSystem calls Initialize and Start when the AiComponent
    /// registers, Update every frame, and Stop then Destroy when it unregisters.
    /// </summary>
    public abstract class AiAgent {
        protected AiContext Context { get; private set; }

        public void Initialize(AiContext context) {
            Context = context;
        }

        public abstract void Start();

        public abstract void Update();

        public abstract void Stop();

        /// <summary>
        /// Stops the delayed calls still waiting on the AI component.
        /// </summary>
        public void Destroy() {
            Context.aiComponent.StopAllCoroutines();
        }

        protected void WaitTime(float seconds, Action action) {
            Context.aiComponent.StartCoroutine(WaitTimeCoroutine(seconds, action));
        }

        protected void WaitTime(float seconds, Action<Turret> action, Turret turret) {
            WaitTime(seconds, () => action(turret));
        }

        private IEnumerator WaitTimeCoroutine(float seconds, Action action) {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
