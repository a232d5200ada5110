namespace Ixmebex.HubHelper
{
    /// <summary>
    /// The 2-byte tag of a telegram: the lever arm it belongs to, then its message id. m_TgType
    /// holds both, lever arm in the high byte.
    /// </summary>
    public class TelegramUid
    {
        public ushort m_TgType;

        private const byte c_LsCommand = 0x4c;
        private const byte c_Manager = 0x4d;

        public TelegramUid(byte leverArm, byte msg)
        {
            m_TgType = (ushort)((leverArm << 8) | msg);
        }

        public byte LeverArm { get { return (byte)(m_TgType >> 8); } }
        public byte Msg { get { return (byte)(m_TgType & 0xff); } }

        /// <summary>
        /// Tag of the text commands and replies on the instrument link.
        /// </summary>
        public static TelegramUid Filter_LsCommand() { return new TelegramUid(0, c_LsCommand); }

        /// <summary>
        /// Tag of the management commands and replies.
        /// </summary>
        public static TelegramUid Filter_Manager() { return new TelegramUid(0, c_Manager); }

        public byte[] GetBytes()
        {
            return new byte[] { LeverArm, Msg };
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", LeverArm, Msg);
        }
    }
}
