namespace PeldaNor
{
    /// <summary>
    /// Marker for the settings a game mode builds its systems from.
    /// </summary>
    public interface IGameModeConfiguration
    {
    }
}
