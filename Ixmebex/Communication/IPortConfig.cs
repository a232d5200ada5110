using System.Net;
using HubComms;

namespace Ixmebex.Communication
{
    /// <summary>
    /// Settings of one link: its name picks the transport and its format how the bytes are wrapped.
    /// </summary>
    public interface IPortConfig
    {
        string GetName();
        StreamFormat GetFormat();
        bool IsType(StreamFormat sf);
    }

    /// <summary>
    /// A TCP link to an address and socket.
    /// </summary>
    public interface INetClient : IPortConfig
    {
        IPAddress GetIpAddress();
        uint GetSocketId();
        void SetIpAddress(IPAddress n);
        void SetSocketId(uint n);
        /// <summary>
        /// True when a link that fails or drops is tried again until it is closed.
        /// </summary>
        bool GetRetry();
    }

    /// <summary>
    /// A link on a local serial port.
    /// </summary>
    public interface ISerialConfig : IPortConfig
    {
        string GetPortId();
        void SetPortId(string s);
        int GetBaudRate();
    }
}
