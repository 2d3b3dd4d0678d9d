/*
 * Bundles one GameSparks user client and one score client, both built with the same timeout, and
 * returns those same instances from User() and Score() on every call.
 */
namespace PeldaNor.RemoteClient {
    public class GameSparksClient : IRemoteClient {
        private readonly GameSparksUserClient userClient;
        private readonly GameSparksScoreClient scoreClient;

        public GameSparksClient(int timeout) {
            userClient = new GameSparksUserClient(timeout);
            scoreClient = new GameSparksScoreClient(timeout);
        }

        public IRemoteUserClient User() {
            return userClient;
        }

        public IRemoteScoreClient Score() {
            return scoreClient;
        }
    }
}
