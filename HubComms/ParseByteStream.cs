using System.Collections.Generic;
using A5Wrapper;
using Ixmebex.HubHelper;

namespace HubComms
{
    /// <summary>
    /// Reads back the frames CommandQueue.SendTelegram writes: 0xA5, 2-byte tag, 2-byte length
    /// (payload + 13), 6-byte timestamp, payload, XOR checksum of all before it, 0x5A. Each good
    /// frame raises one telegram; a frame with a bad length, checksum or end byte is dropped and
    /// the search for the next 0xA5 starts again from the byte after its start.
    /// </summary>
    public class ParseByteStream
    {
        public delegate void TelegramReceivedEvent(TelegramWrapper tg);
        private event TelegramReceivedEvent m_TelegramReceivedEvent;

        private const byte StartA5 = 0xA5;
        private const byte End5A = 0x5A;
        private const int MinPktLen = 13;

        private List<byte> m_Frame = new List<byte>();
        private int m_nLength;

        public void SubscribeToTelegramReceived(TelegramReceivedEvent ev) { m_TelegramReceivedEvent += ev; }
        public void UnsubscribeFromTelegramReceived(TelegramReceivedEvent ev) { m_TelegramReceivedEvent -= ev; }

        public void ProcessByte(byte b)
        {
            if (m_Frame.Count == 0)
            {
                if (b == StartA5) { m_Frame.Add(b); }
                return;
            }
            m_Frame.Add(b);
            if (m_Frame.Count == 5)
            {
                m_nLength = HelperFunctions.ConvertToShort(m_Frame[3], m_Frame[4]);
                if (m_nLength < MinPktLen) { Drop(); }
            }
            else if (m_Frame.Count > 5 && m_Frame.Count == m_nLength)
            {
                byte checksum = 0;
                for (int i = 0; i < m_nLength - 2; i++) { checksum ^= m_Frame[i]; }
                if (checksum != m_Frame[m_nLength - 2] || b != End5A)
                {
                    Drop();
                    return;
                }
                TelegramUid tag = new TelegramUid(m_Frame[1], m_Frame[2]);
                byte[] timestamp = m_Frame.GetRange(5, 6).ToArray();
                byte[] data = m_Frame.GetRange(11, m_nLength - MinPktLen).ToArray();
                m_Frame.Clear();
                TelegramReceivedEvent ev = m_TelegramReceivedEvent;
                if (ev != null) { ev(new TelegramWrapper(tag, timestamp, data)); }
            }
        }

        private void Drop()
        {
            List<byte> rest = m_Frame.GetRange(1, m_Frame.Count - 1);
            m_Frame.Clear();
            foreach (byte b in rest) { ProcessByte(b); }
        }
    }
}
