/*
 * Sends every management command through ManagementPort to the hub run by HubLinkStandIn and
 * checks the configuration the hub reports back through HubConfigMain. Replies arrive
 * asynchronously, so each check polls with HubLinkStandIn.WaitFor until the port list, the pipe
 * list or the last received command name settles. The sequence saves the configuration while port
 * 5 exists, deletes the port, then reloads the saved file and expects every change made before the
 * save to return. The HubLinks collection keeps this class from running alongside the other hub
 * tests.
 */
using System.IO;
using System.Linq;
using FeedPages;
using HubComms;
using HubConfig;
using InsHubCmd;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("HubLinks")]
    public class HubManagementTests
    {
        [Fact]
        public void ManagementCommandsReachTheHubAndChangeItsConfiguration()
        {
            using (HubLinkStandIn h = new HubLinkStandIn())
            {
                ManagementPort m = new ManagementPort(HubRepointTests.ManagementCfg(h));
                // SetPort registers m, so that GetPort afterwards returns this same instance.
                m.SetPort();
                Assert.Same(m, ManagementPort.GetPort());
                HubConfigMain hc = HubConfigMain.GetConfig();
                try
                {
                    m.GetConfig(null);
                    m.GetStatus(null);
                    // The hub starts with four ports, all of them connected.
                    Assert.True(HubLinkStandIn.WaitFor(() => hc.m_Ports.Count == 4 && hc.m_Ports.All(p => p.Connected)));

                    // The new port takes id 5, which the later ConfigPort, CfgPortLogging,
                    // ConnectPort and DeletePort calls all address.
                    NewPortCmdParams np = new NewPortCmdParams("NetServer", "Extra", StreamFormat.None);
                    np.Set("SocketId", "0");
                    m.NewPort(np, null);
                    cfgParamsBase cp = new cfgParamsBase(5);
                    cp.Set("Name", "Extra2");
                    m.ConfigPort(cp, null);
                    m.CfgPortLogging(new PortLoggingCfg(5, true), null);
                    m.ConnectPort(5, null);
                    m.DisconnectPort(3, null);
                    // P2 (port 1 to port 5) becomes pipe 2, and P3 (port 5 to port 1) becomes pipe
                    // 3; pipe 2 is renamed and disabled, pipe 3 is disabled and then re-enabled,
                    // and pipe 1 is deleted.
                    m.NewPipe(new NewPipeCmdParams("P2", 1, 5), null);
                    cfgParamsBase cpp = new cfgParamsBase(2);
                    cpp.Set("Name", "P2b");
                    m.ConfigPipe(cpp, null);
                    m.DisablePipe(2, null);
                    m.NewPipe(new NewPipeCmdParams("P3", 5, 1), null);
                    m.DisablePipe(3, null);
                    m.EnablePipe(3, null);
                    m.DeletePipe(1, null);
                    m.SendLogging(new LogCfgParams(h.m_sFolder), null);
                    m.FlushLogs();
                    m.SaveConfig();
                    // The save happens while port 5 still exists, so saved.xml keeps it; it is
                    // deleted only after the save.
                    m.SaveConfigAs("saved.xml");
                    m.DeletePort(5, null);
                    m.GetConfig(null);
                    // Seeing GTCF as the last command received shows that the final GetConfig was
                    // handled after DeletePort, and a count of four confirms that port 5 is gone.
                    Assert.True(HubLinkStandIn.WaitFor(() => h.Received("Management").Last() == "GTCF" && hc.m_Ports.Count == 4, 15000));
                    Assert.Null(hc.m_Ports.Find(p => p.Id == 5));

                    m.LoadConfig("saved.xml");
                    m.GetFileList(null);
                    m.GetSerialList(null);
                    m.GetConfig(null);
                    m.GetStatus(null);
                    // The longer timeout allows for the reload, and GTST being last means every
                    // earlier command has been handled.
                    Assert.True(HubLinkStandIn.WaitFor(() => h.Received("Management").Last() == "GTST" && hc.m_FileList.Contains("saved.xml"), 10000));
                    Assert.True(HubLinkStandIn.WaitFor(() => hc.m_Ports.Count == 5 && hc.m_Ports.Find(p => p.Id == 5).Connected));
                    PortConfig extra = hc.m_Ports.Find(p => p.Id == 5);
                    Assert.Equal("Extra2", extra.Name);
                    Assert.True(extra.Logging);
                    Assert.False(hc.m_Ports.Find(p => p.Id == 3).Connected);
                    Assert.Null(hc.FindPipeFromId(1));
                    Assert.Equal("P2b", hc.FindPipeFromId(2).Name);
                    Assert.False(hc.FindPipeFromId(2).Enabled);
                    Assert.True(hc.FindPipeFromId(3).Enabled);
                    // P3 was created with ports 5 then 1, and its OutPort reads back as 1.
                    Assert.Equal((ushort)1, hc.FindPipeFromId(3).OutPort);
                    Assert.Contains("hub.xml", hc.m_FileList);
                    // The hub writes its log into the folder that was passed to SendLogging.
                    Assert.True(File.Exists(Path.Combine(h.m_sFolder, "HubStandIn.log")));

                    m.Exit();
                    Assert.True(h.m_Hub.m_Stopped.WaitOne(5000));
                    // Taking the first word of each received message, deduplicated in first-seen
                    // order, gives the wire names; for example SendLogging arrives as
                    // ConfigLogging, SaveConfigAs as SaveCfgNew and GetConfig as GTCF.
                    string[] names = h.Received("Management").Select(s => s.Split(' ')[0]).Distinct().ToArray();
                    Assert.Equal(new[] { "GTCF", "GTST", "NewPort", "ConfigPort", "CfgPortLogging", "ConnectPort", "DisconnectPort",
                        "NewPipe", "ConfigPipe", "DisablePipe", "EnablePipe", "DeletePipe", "ConfigLogging", "FlushLogs", "SaveCfg",
                        "SaveCfgNew", "DeletePort", "LoadCfg", "ListFiles", "ListSerial", "EXIT" }, names);
                }
                finally
                {
                    // Disconnecting in the finally block closes the management link even when an
                    // assert fails.
                    m.Disconnect();
                }
            }
        }
    }
}
