/*
 * Two visual effect kinds: Spawn and Custom.
 */
namespace PeldaNor {
    public enum VisualFxEffectType {
        Spawn,
        Custom
    }
}
