using Ixmebex.HubHelper;

namespace PageInterfaces
{
    /// <summary>
    /// A telegram to send: its tag and payload.
    /// </summary>
    public class Telegram
    {
        public TelegramUid m_MsgTag;
        public byte[] Packet;

        public bool HasData()
        {
            return Packet != null && Packet.Length > 0;
        }
    }
}
