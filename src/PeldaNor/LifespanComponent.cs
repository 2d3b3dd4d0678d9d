/*
 * Lifespan length plus a runtime start time, hidden from the Inspector.
 */
using UnityEngine;

namespace PeldaNor {
    public class LifespanComponent : SystemComponent {
        public float lifespan;
        [HideInInspector] public float startTime;
    }
}
