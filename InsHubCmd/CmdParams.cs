using System.Collections.Generic;
using HubComms;

namespace InsHubCmd
{
    /// <summary>
    /// Arguments of a management command: Key=Value pairs, named as the hub's configuration names
    /// them (Id, Name, Type, Format, IpAddress, SocketId, InPort, OutPort, Logging, ...), joined by
    /// ';' in the order set.
    /// </summary>
    public class cfgParamsBase
    {
        private List<KeyValuePair<string, string>> m_Values = new List<KeyValuePair<string, string>>();

        public cfgParamsBase() { }

        /// <summary>
        /// Arguments that change the port or pipe with this id.
        /// </summary>
        public cfgParamsBase(ushort nId)
        {
            Set("Id", nId.ToString());
        }

        public void Set(string sKey, string sValue)
        {
            m_Values.RemoveAll(kv => kv.Key == sKey);
            m_Values.Add(new KeyValuePair<string, string>(sKey, sValue));
        }

        public override string ToString()
        {
            List<string> l = new List<string>();
            foreach (KeyValuePair<string, string> kv in m_Values) { l.Add(kv.Key + "=" + kv.Value); }
            return string.Join(";", l);
        }
    }

    /// <summary>
    /// A new hub port: its type (e.g. NetServer, Serial), name and format; add its address and
    /// socket or serial port with Set.
    /// </summary>
    public class NewPortCmdParams : cfgParamsBase
    {
        public NewPortCmdParams(string sType, string sName, StreamFormat format)
        {
            Set("Type", sType);
            Set("Name", sName);
            Set("Format", format.ToString());
        }
    }

    /// <summary>
    /// A new pipe carrying the data of port nInPort to port nOutPort.
    /// </summary>
    public class NewPipeCmdParams : cfgParamsBase
    {
        public NewPipeCmdParams(string sName, ushort nInPort, ushort nOutPort)
        {
            Set("Name", sName);
            Set("InPort", nInPort.ToString());
            Set("OutPort", nOutPort.ToString());
        }
    }

    /// <summary>
    /// Where the hub writes its logs.
    /// </summary>
    public class LogCfgParams : cfgParamsBase
    {
        public LogCfgParams(string sLogPath)
        {
            Set("LogPath", sLogPath);
        }
    }

    /// <summary>
    /// Turns the logging of one port on or off.
    /// </summary>
    public class PortLoggingCfg : cfgParamsBase
    {
        public PortLoggingCfg(ushort nId, bool bLogging) : base(nId)
        {
            Set("Logging", bLogging.ToString());
        }
    }
}
