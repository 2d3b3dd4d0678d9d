/*
 * Holds the RectTransform used as the target marker for off-screen indicators.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class OffScreenIndicatorSystemConfiguration : ISystemConfiguration
    {
        public RectTransform targetMarker;
    }
}
