/*
 * Recoil settings for one barrel Transform, a distance and a time; at most one per object.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class BarrelRecoilComponent : SystemComponent {
        public Transform barrel;
        public float distance;
        public float time;

        /// <summary>
        /// These fields are hidden from the inspector, so they are not edited there.
        /// </summary>
        [HideInInspector] public bool started;
        [HideInInspector] public bool backwards;
        [HideInInspector] public Vector3 attachPosition;
        [HideInInspector] public float timePassed;
        [HideInInspector] public float speed;
    }
}
