/*
 * Wraps GameSparks login and registration behind IRemoteUserClient. Each method copies the input
 * fields onto a GameSparks request, sends it with the constructor's timeout, logs the outcome, and
 * reports back through the optional callbacks, passing the raw error JSON on failure.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using System;
using UnityEngine;

namespace PeldaNor.RemoteClient {

    public class GameSparksUserClient : IRemoteUserClient {
        private readonly int timeout;

        public GameSparksUserClient(int timeout) {
            this.timeout = timeout;
        }

        public void Login(LoginInput input, Action<LoginOuput> onSuccess, Action<Error> onFail) {
            new AuthenticationRequest()
                .SetUserName(input.username)
                .SetPassword(input.password)
                .Send(
                    (response) => {
                        Debug.Log("Login Success");
                        // On success, the server's user id and display name become userId and
                        // alias.
                        onSuccess?.Invoke(new LoginOuput { userId = response.UserId, alias = response.DisplayName });
                    },
                    (response) => {
                        Debug.Log(response.Errors.JSON);
                        onFail?.Invoke(new Error { json = response.Errors.JSON });
                    },
                    timeout
                );
        }

        public void Register(RegisterInput input, Action<RegisterOutput> onSuccess, Action<Error> onFail) {
            new RegistrationRequest()
                .SetUserName(input.username)
                .SetPassword(input.password)
                .SetDisplayName(input.alias)
                .Send(
                    (response) => {
                        Debug.Log("Register Success");
                        // Registration sends the alias as the display name; on success it returns
                        // an empty RegisterOutput, with no user id.
                        onSuccess?.Invoke(new RegisterOutput());
                    },
                    (response) => {
                        Debug.Log(response.Errors.JSON);
                        onFail?.Invoke(new Error { json = response.Errors.JSON });
                    },
                    timeout
                );
        }
    }
}
