/*
 * Entry point that exposes a user client and a score client.
 */
namespace PeldaNor.RemoteClient {
    public interface IRemoteClient {
        IRemoteUserClient User();

        IRemoteScoreClient Score();
    }
}
