using System;
using System.IO;
using System.Xml;

namespace HubStandIn
{
    /// <summary>
    /// Starts the hub stand-in with the settings file named on the command line, else
    /// HubStandIn.xml beside the program, and runs until the hub is told to Exit.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string sFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HubStandIn.xml");
            XmlDocument doc = new XmlDocument();
            doc.Load(sFile);
            Hub hub = new Hub(doc.DocumentElement);
            hub.m_bEcho = true;
            hub.Start();
            hub.m_Stopped.WaitOne();
            return 0;
        }
    }
}
