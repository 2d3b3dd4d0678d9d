/*
 * An effect with a settable GameObject target and an Apply action.
 */
using UnityEngine;

namespace PeldaNor {
    public interface IUnitEffect {
        void SetTarget(GameObject target);

        GameObject GetTarget();

        void Apply();
    }
}
