/*
 * Plain holder for a spawn region's center, extents and collider; it checks and computes nothing.
 */
using UnityEngine;

namespace PeldaNor
{
    public class SpawnArea
    {
        private Vector3 center;
        public Vector3 Center { get => center; set => center = value; }

        private Vector3 extents;
        public Vector3 Extents { get => extents; set => extents = value; }

        private Collider collider;
        public Collider Collider { get => collider; set => collider = value; }
    }
}
