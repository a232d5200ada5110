using System.Xml;
using HubComms;

namespace InsHubCmd
{
    /// <summary>
    /// A command queued on a CommandQueue: sent as text (CreateCommand) or, when isBinary, as raw
    /// bytes (CreateBinary).
    /// </summary>
    public abstract class InsHub_Command
    {
        /// <summary>
        /// Handed a reply of the hub.
        /// </summary>
        public delegate void ReplyHandler(XmlElement reply);

        protected Connection m_Connection;

        protected InsHub_Command(Connection c)
        {
            m_Connection = c;
        }

        public virtual bool isBinary() { return false; }
        public virtual string CreateCommand() { return string.Empty; }
        public virtual byte[] CreateBinary() { return null; }
    }

    /// <summary>
    /// A command line for the instrument, ended by CR LF.
    /// </summary>
    public class LodestarCmd : InsHub_Command
    {
        private string m_sCmd;

        public LodestarCmd(Connection c, string sCmd) : base(c)
        {
            m_sCmd = sCmd;
        }

        public override string CreateCommand() { return m_sCmd + "\r\n"; }
        public override string ToString() { return m_sCmd; }
    }

    /// <summary>
    /// Raw bytes sent as they are; the description names them in logs.
    /// </summary>
    public class BinarySend : InsHub_Command
    {
        private byte[] m_Data;
        private string m_sDescription;

        public BinarySend(Connection c, byte[] data, string sDescription) : base(c)
        {
            m_Data = data;
            m_sDescription = sDescription;
        }

        public override bool isBinary() { return true; }
        public override byte[] CreateBinary() { return m_Data; }
        public override string ToString() { return m_sDescription; }
    }
}
