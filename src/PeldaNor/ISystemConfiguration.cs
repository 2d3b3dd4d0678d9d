namespace PeldaNor {
    /// <summary>
    /// Marker for the settings a system is built with.
    /// </summary>
    public interface ISystemConfiguration {
    }
}
