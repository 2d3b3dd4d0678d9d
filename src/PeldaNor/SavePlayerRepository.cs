/*
 * Player repository that stores the progression inside a PlayerProgressionSave through a
 * SaveManager at the given path. Loading runs Normalize, so callers get the repaired sub-objects
 * and the current version.
 */
namespace PeldaNor
{
    public class SavePlayerRepository : IPlayerRepository
    {
        private SaveManager<PlayerProgressionSave> saveManager;

        public SavePlayerRepository(string path)
        {
            saveManager = new SaveManager<PlayerProgressionSave>(path);
        }

        public void SavePlayerProgression(PlayerProgression playerProgression)
        {
            PlayerProgressionSave save = new PlayerProgressionSave();
            // A new wrapper is built on every save, holding a reference to the live progression.
            save.playerProgression = playerProgression;

            saveManager.Save(save);
        }

        public PlayerProgression LoadPlayerProgression()
        {
            PlayerProgressionSave save;
            if (saveManager.TryLoad(out save)) {
                save.playerProgression.Normalize();
            }

            return save.playerProgression;
        }
    }
}
