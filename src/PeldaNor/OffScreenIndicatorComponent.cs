/*
 * Edge margin for an off-screen marker and the marker instance kept at runtime.
 */
using UnityEngine;

namespace PeldaNor {
    public class OffScreenIndicatorComponent : SystemComponent {
        public float edgeMargin;
        [HideInInspector] public RectTransform instancedTargetMarker;
    }
}
