using Ixmebex.HubHelper;

namespace A5Wrapper
{
    /// <summary>
    /// One telegram read from a link: its tag, the 6-byte timestamp and the payload.
    /// </summary>
    public class TelegramWrapper
    {
        public TelegramUid m_Tag;
        public byte[] m_Timestamp;
        public byte[] m_Data;

        public TelegramWrapper(TelegramUid tag, byte[] timestamp, byte[] data)
        {
            m_Tag = tag;
            m_Timestamp = timestamp;
            m_Data = data;
        }
    }
}
