namespace PeldaNor {
    /// <summary>
    /// Supplies the current time as a normalized value.
    /// </summary>
    public interface ISystemClock {
        float GetNormalizedTime();
    }
}
