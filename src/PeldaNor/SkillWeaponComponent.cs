/*
 * Skill weapon settings: the unit effects it carries, energy cost, cooldown, activation duration,
 * icon, audio and visual effect, plus runtime owner and last activation time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class SkillWeaponComponent : SystemComponent {
        public List<UnitEffectBuilder> effects;
        public int energyCost;
        public float cooldown;
        public float activationDuration;
        public Sprite actionIcon;
        public AudioClip firedAudio;
        public GameObject firedEffect;

        [HideInInspector] public Ship owner;
        [HideInInspector] public float lastActivationTime;
    }
}
