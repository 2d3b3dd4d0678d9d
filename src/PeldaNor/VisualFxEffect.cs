using System;
using UnityEngine;

namespace PeldaNor
{
    [Serializable]
    public class VisualFxEffect
    {
        public GameObject effect;
        // can be used to make them less or more visible
        public Vector3 scale = Vector3.one;
    }
}
