/*
 * Handles account login and registration through the remote client and keeps the last accepted
 * credentials in the user repository. The parameterless Login replays saved credentials and
 * reports the outcome through both callbacks. The Login and Register methods that take credentials
 * save the user only after the server accepts them. On an error they post a warning notification
 * built from the error's json, and no callback runs.
 */
using System;
using PeldaNor.RemoteClient;
using Error = PeldaNor.RemoteClient.Error;

namespace PeldaNor {
    public class UserService {
        private readonly IRemoteClient remoteClient;
        private readonly IUserRepository userRepository;
        private readonly GameEventBus gameEventBus;

        public UserService(IRemoteClient remoteClient, IUserRepository userRepository, GameEventBus gameEventBus) {
            this.remoteClient = remoteClient;
            this.userRepository = userRepository;
            this.gameEventBus = gameEventBus;
        }

        /// <summary>
        /// Succeeds only if a saved user exists and the server accepts its credentials; the
        /// server's reply, including the alias, is ignored here.
        /// </summary>
        public void Login(Action onSuccess, Action onFail) {
            var savedUser = userRepository.GetUser();
            if (savedUser != null) {
                remoteClient.User().Login(new LoginInput {
                    username = savedUser.username,
                    password = savedUser.password
                }, (output) => {
                    onSuccess?.Invoke();
                }, (error) => {
                    onFail?.Invoke();
                });
            } else {
                // Without a saved user there is no login, which the caller learns as a failure.
                onFail?.Invoke();
            }
        }

        public void Login(string username, string password, Action onSuccess) {
            remoteClient.User().Login(new LoginInput {
                username = username,
                password = password
            }, (output) => {
                // Saves the alias returned by the server, so a later GetUser reflects the
                // server-side alias.
                userRepository.SaveUser(new User {
                    username = username,
                    password = password,
                    alias = output.alias
                });
                onSuccess?.Invoke();
            }, (error) => {
                gameEventBus.NotificationEvent.Invoke(new TextNotification(error.json, 2.5f, NotificationSeverity.Warning));
            });
        }

        public void Register(string username, string password, string alias, Action onSuccess) {
            remoteClient.User().Register(new RegisterInput {
                username = username,
                password = password,
                alias = alias
            }, (output) => {
                // Stores the alias as the user entered it, because the register reply is not read.
                userRepository.SaveUser(new User {
                    username = username,
                    password = password,
                    alias = alias,
                });
                onSuccess?.Invoke();
            }, (error) => {
                gameEventBus.NotificationEvent.Invoke(new TextNotification(error.json, 2.5f, NotificationSeverity.Warning));
            });
        }

        /// <summary>
        /// True whenever credentials are saved locally, whether or not they still work on the
        /// server.
        /// </summary>
        public bool IsUserRegistered() {
            return userRepository.GetUser() != null;
        }

        public User GetUser() {
            return userRepository.GetUser();
        }
    }
}
