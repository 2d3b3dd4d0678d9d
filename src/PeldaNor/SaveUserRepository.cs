/*
 * Persists a single User through a SaveManager at the given path, wrapped in a serializable
 * UserSaveGame.
 */
namespace PeldaNor {
    public class SaveUserRepository : IUserRepository {
        private readonly SaveManager<UserSaveGame> saveManager;

        public SaveUserRepository(string path) {
            saveManager = new SaveManager<UserSaveGame>(path);
        }

        public void Clear() {
            saveManager.TryDelete();
        }

        public void SaveUser(User user) {
            saveManager.Save(new UserSaveGame {
                user = user
            });
        }

        public User GetUser() {
            return GetUserSaveGame().user;
        }

        /// <summary>
        /// When loading fails, returns a wrapper with a null user, so GetUser reports null instead
        /// of throwing, and IsUserRegistered in UserService reads that null as not registered.
        /// </summary>
        private UserSaveGame GetUserSaveGame() {
            if (!saveManager.TryLoad(out var userSaveGame)) {
                userSaveGame = new UserSaveGame {
                    user = null
                };
            }

            return userSaveGame;
        }
    }

    [System.Serializable]
    public class UserSaveGame {
        public User user;
    }
}
