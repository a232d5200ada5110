using Ixmebex.Communication;

namespace HubComms
{
    /// <summary>
    /// A byte link: Open, Close and Write, with listeners for the data read and for changes of its
    /// state, which m_Connected holds.
    /// </summary>
    public abstract class Connection
    {
        public ConnectionStatus m_Connected = ConnectionStatus.Disconnected;

        private event DataReceivedEvent m_DataReceivedEvent;
        private event ConnectionStatusEvent m_ConnectionStatusEvent;

        public void AddListener(DataReceivedEvent ev) { m_DataReceivedEvent += ev; }
        public void RemoveListener(DataReceivedEvent ev) { m_DataReceivedEvent -= ev; }
        public void AddConnectionStatus(ConnectionStatusEvent ev) { m_ConnectionStatusEvent += ev; }
        public void RemoveConnectionStatus(ConnectionStatusEvent ev) { m_ConnectionStatusEvent -= ev; }

        public abstract void Open();
        public abstract void Close();
        public abstract bool Write(byte[] data);

        /// <summary>
        /// Listeners hear only real changes of state.
        /// </summary>
        protected void SetStatus(ConnectionStatus status)
        {
            if (m_Connected == status) { return; }
            m_Connected = status;
            ConnectionStatusEvent ev = m_ConnectionStatusEvent;
            if (ev != null) { ev(status); }
        }

        protected void FireData(byte[] data)
        {
            DataReceivedEvent ev = m_DataReceivedEvent;
            if (ev != null) { ev(ref data); }
        }
    }
}
