/*
 * Opens the configured serial port on demand and raises each batch of received bytes through
 * FireData, reporting state changes with SetStatus. A port that fails to open is dropped and
 * reported as Failed, so a later Open tries again.
 */
using System;
using System.IO.Ports;
using HubComms;

namespace Ixmebex.Communication
{
    /// <summary>
    /// Link on the local serial port an ISerialConfig names, at its baud rate, 8 data bits, no
    /// parity, one stop bit.
    /// </summary>
    public class SerialStream : Connection
    {
        private ISerialConfig m_Config;
        private SerialPort m_Port;

        public SerialStream(ISerialConfig cfg)
        {
            m_Config = cfg;
        }

        public override void Open()
        {
            // Open does nothing while a port is already open.
            if (m_Port != null) { return; }
            SetStatus(ConnectionStatus.Connecting);
            try
            {
                m_Port = new SerialPort(m_Config.GetPortId(), m_Config.GetBaudRate());
                m_Port.DataReceived += new SerialDataReceivedEventHandler(m_Port_DataReceived);
                m_Port.Open();
                SetStatus(ConnectionStatus.Connected);
            }
            catch (Exception)
            {
                m_Port = null;
                SetStatus(ConnectionStatus.Failed);
            }
        }

        public override void Close()
        {
            if (m_Port != null)
            {
                // Removing a newly created delegate works because delegates to the same method on
                // the same object compare equal.
                m_Port.DataReceived -= new SerialDataReceivedEventHandler(m_Port_DataReceived);
                m_Port.Close();
                m_Port = null;
            }
            SetStatus(ConnectionStatus.Disconnected);
        }

        public override bool Write(byte[] data)
        {
            try
            {
                // This throws, and so returns false, when the port is not open as well as when the
                // write itself fails.
                m_Port.Write(data, 0, data.Length);
                return true;
            }
            catch (Exception) { return false; }
        }

        private void m_Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The port is read into a local first, because this handler runs on the serial port's
            // own thread and Close may set m_Port to null meanwhile.
            SerialPort p = m_Port;
            if (p == null) { return; }
            byte[] data = new byte[p.BytesToRead];
            int n = p.Read(data, 0, data.Length);
            // Read can return fewer bytes than BytesToRead reported, so the array is trimmed to
            // what actually arrived.
            Array.Resize(ref data, n);
            FireData(data);
        }
    }
}
