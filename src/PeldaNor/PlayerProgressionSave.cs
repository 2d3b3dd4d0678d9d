/*
 * Serializable struct that wraps a single PlayerProgression value.
 */
using System;

namespace PeldaNor {
    [Serializable]
    public struct PlayerProgressionSave {
        public PlayerProgression playerProgression;
    }
}
