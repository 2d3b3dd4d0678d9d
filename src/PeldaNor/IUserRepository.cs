/*
 * Saves and reads back the one stored User.
 */
namespace PeldaNor {
    public interface IUserRepository {
        void SaveUser(User user);

        User GetUser();
    }
}
