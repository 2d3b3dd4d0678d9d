/*
 * Saves and loads the player's PlayerProgression.
 */
namespace PeldaNor {
    public interface IPlayerRepository {
        void SavePlayerProgression(PlayerProgression playerProgression);

        PlayerProgression LoadPlayerProgression();
    }
}
