/*
 * Connection states of the client: disconnected, then trying to connect, then connected.
 */
namespace ClientProvider
{
    public enum ClientStatus
    {
        Disconnected = 0,
        TryConnect = 1,
        Connected = 2,
    }
}
