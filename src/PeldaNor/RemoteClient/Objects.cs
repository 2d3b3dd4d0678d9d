namespace PeldaNor.RemoteClient {
}
