/*
 * Turns hub management requests into command text for a Connection. Each subclass only fixes its
 * arguments, and Management_Command takes the command word from the runtime class name. So
 * EnablePipe_Command for id 7 sends "EnablePipe Id=7" and GTCF_Command sends just "GTCF". Renaming
 * a subclass therefore changes the command it sends.
 */
using HubComms;

namespace InsHubCmd
{
    /// <summary>
    /// A hub management command. Its text is the command's name (the class name less
    /// "_Command"), then a space and its arguments as Key=Value pairs joined by ';' when it has any,
    /// e.g. "DeletePort Id=3".
    /// </summary>
    public abstract class Management_Command : InsHub_Command
    {
        /// <summary>
        /// A null or empty value means the command is sent as its name alone.
        /// </summary>
        private string m_sArgs;

        protected Management_Command(Connection c, string sArgs) : base(c)
        {
            m_sArgs = sArgs;
        }

        public override string CreateCommand()
        {
            // GetType returns the subclass, so its name is used rather than Management_Command's.
            // Replace removes every "_Command" in that name, not only a trailing one.
            string sName = GetType().Name.Replace("_Command", "");
            return string.IsNullOrEmpty(m_sArgs) ? sName : sName + " " + m_sArgs;
        }

        /// <summary>
        /// ToString gives the same text as the command sent, so logging a command shows exactly
        /// what goes out.
        /// </summary>
        public override string ToString() { return CreateCommand(); }
    }

    public class GTCF_Command : Management_Command { public GTCF_Command(Connection c) : base(c, null) { } }
    public class GTST_Command : Management_Command { public GTST_Command(Connection c) : base(c, null) { } }
    public class EXIT_Command : Management_Command { public EXIT_Command(Connection c) : base(c, null) { } }
    public class FlushLogs_Command : Management_Command { public FlushLogs_Command(Connection c) : base(c, null) { } }
    public class ListSerial_Command : Management_Command { public ListSerial_Command(Connection c) : base(c, null) { } }
    public class ListFiles_Command : Management_Command { public ListFiles_Command(Connection c) : base(c, null) { } }
    public class SaveCfg_Command : Management_Command { public SaveCfg_Command(Connection c) : base(c, null) { } }
    /// <summary>
    /// The file name follows "File=" exactly as given, e.g. "SaveCfgNew File=hub.xml".
    /// </summary>
    public class SaveCfgNew_Command : Management_Command { public SaveCfgNew_Command(Connection c, string sFile) : base(c, "File=" + sFile) { } }
    public class LoadCfg_Command : Management_Command { public LoadCfg_Command(Connection c, string sFile) : base(c, "File=" + sFile) { } }
    /// <summary>
    /// Parameter objects supply their argument text through ToString, so their format decides
    /// everything after the command word.
    /// </summary>
    public class ConfigLogging_Command : Management_Command { public ConfigLogging_Command(Connection c, LogCfgParams p) : base(c, p.ToString()) { } }
    public class CfgPortLogging_Command : Management_Command { public CfgPortLogging_Command(Connection c, PortLoggingCfg p) : base(c, p.ToString()) { } }
    public class NewPort_Command : Management_Command { public NewPort_Command(Connection c, NewPortCmdParams p) : base(c, p.ToString()) { } }
    public class ConfigPort_Command : Management_Command { public ConfigPort_Command(Connection c, cfgParamsBase p) : base(c, p.ToString()) { } }
    /// <summary>
    /// Every action on a port or pipe by id takes the form "Name Id=n", with n written in decimal.
    /// </summary>
    public class DeletePort_Command : Management_Command { public DeletePort_Command(Connection c, ushort nId) : base(c, "Id=" + nId) { } }
    public class ConnectPort_Command : Management_Command { public ConnectPort_Command(Connection c, ushort nId) : base(c, "Id=" + nId) { } }
    public class DisconnectPort_Command : Management_Command { public DisconnectPort_Command(Connection c, ushort nId) : base(c, "Id=" + nId) { } }
    public class NewPipe_Command : Management_Command { public NewPipe_Command(Connection c, NewPipeCmdParams p) : base(c, p.ToString()) { } }
    public class ConfigPipe_Command : Management_Command { public ConfigPipe_Command(Connection c, cfgParamsBase p) : base(c, p.ToString()) { } }
    public class DeletePipe_Command : Management_Command { public DeletePipe_Command(Connection c, ushort nId) : base(c, "Id=" + nId) { } }
    public class EnablePipe_Command : Management_Command { public EnablePipe_Command(Connection c, ushort nId) : base(c, "Id=" + nId) { } }
    public class DisablePipe_Command : Management_Command { public DisablePipe_Command(Connection c, ushort nId) : base(c, "Id=" + nId) { } }
}
