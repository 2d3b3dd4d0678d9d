/*
 * Asynchronous login and registration, each reporting through a success callback or an Error
 * callback.
 */
using System;

namespace PeldaNor.RemoteClient {
    public interface IRemoteUserClient {
        void Login(LoginInput input, Action<LoginOuput> onSuccess, Action<Error> onFail);

        void Register(RegisterInput input, Action<RegisterOutput> onSuccess, Action<Error> onFail);
    }
}
