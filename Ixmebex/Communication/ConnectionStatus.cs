namespace Ixmebex.Communication
{
    /// <summary>
    /// State of a link. Failed means the last attempt to open it did not connect.
    /// </summary>
    public enum ConnectionStatus { Disconnected, Connecting, Connected, Failed }

    /// <summary>
    /// Raised with each block of bytes read from a link.
    /// </summary>
    public delegate bool DataReceivedEvent(ref byte[] data);

    /// <summary>
    /// Raised each time the state of a link changes.
    /// </summary>
    public delegate void ConnectionStatusEvent(ConnectionStatus conn);
}
