namespace PeldaNor {
    /// <summary>
    /// Carries one over-time effect on its target; an effect applied twice adds a second component.
    /// </summary>
    public class OverTimeUnitEffectComponent : SystemComponent {
        public OverTimeUnitEffect unitEffect;
        public float startTime;
        public float lastAppliedTime;
    }
}
