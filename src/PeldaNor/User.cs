/*
 * Serializable account record saved by SaveUserRepository; UserService fills it after a successful
 * login or registration.
 */
using System;

namespace PeldaNor {
    [Serializable]
    public class User {
        public string username;
        public string password;
        public string alias;
    }
}
