/*
 * Credits and optional unit effects as a reward; pickedUp is runtime state hidden from the
 * Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class RewardComponent : SystemComponent {
        public int credits;
        public bool hasEffect;
        public List<UnitEffectBuilder> effects;
        [HideInInspector] public bool pickedUp;
    }
}
