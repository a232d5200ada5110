/*
 * Holds the program's run settings and fills them from command-line switches of the form
 * /name:value, starting from fixed defaults. Parse splits each argument with Chomp into a switch
 * name and a value, converts the value to the field's type and stores it, and records in ParsedOK
 * whether every argument was accepted. FormatAllArgsAsCmdLine turns the current settings back into
 * switch text, and GetHelpString lists the accepted switches for a usage message.
 */
using System;
using System.Net;

namespace Ixmebex.Helpers
{
  public class CmdLineParser
  {
    /// <summary>
    /// Each setting starts at the constructor default and is overwritten only by a switch that
    /// parses; a value that fails to parse leaves its field at the earlier value.
    /// </summary>
    public bool RemoteServerTimeoutDetection;
    public long ServerTimeoutMS;
    public bool MonitorOnly;
    public UInt16 StartPort;
    public UInt16 FinishPort;
    public UIMode UIMode;
    public bool StartAll;
    public ProcessesUsed Processes;
    /// <summary>
    /// IsLocal and ConnectedMachine are always set together by /local or /remote; the default is
    /// local with the name from Dns.GetHostName.
    /// </summary>
    public bool IsLocal;
    public string ConnectedMachine;
    /// <summary>
    /// False until Parse completes, then true only if every argument was accepted; fields set
    /// before a failing argument keep their new values.
    /// </summary>
    public bool ParsedOK;

    #region constructors

    public CmdLineParser() 
    {
      RemoteServerTimeoutDetection = true;
      ServerTimeoutMS = 3000;
      MonitorOnly = false;
      StartPort = 6600;
      FinishPort = 6608;
      UIMode = UIMode.Minimal;
      StartAll = true;
      Processes = ProcessesUsed.Minimum;
      ParsedOK = false;
      IsLocal = true;
      ConnectedMachine = Dns.GetHostName();
    }
    
    /// <summary>
    /// Applies the same defaults as the parameterless constructor before parsing, so switches that
    /// are not given keep them.
    /// </summary>
    public CmdLineParser(string[] args)
    {
      RemoteServerTimeoutDetection = true;
      ServerTimeoutMS = 3000;
      MonitorOnly = false;
      StartPort = 6600;
      FinishPort = 6608;
      UIMode = UIMode.Minimal;
      StartAll = true;
      Processes = ProcessesUsed.Minimum;
      ParsedOK = false;
      IsLocal = true;
      ConnectedMachine = Dns.GetHostName();
      Parse(args);
    }

    #endregion // constructors

    #region public methods

    /// <summary>
    /// The placeholder {0} receives programName, so the usage text starts with the program's own
    /// name.
    /// </summary>
    public string GetHelpString(string programName)
    {
      return string.Format("{0} [/detect:<true/false>]\n"
                              + "        [/timeout:<millisecs>]\n"
                              + "        [/monitor:<true/false>]\n"
                              + "        [/sPort:<startPort>]\n"
                              + "        [/fPort:<finishPort>]\n"
                              + "        [/uiMode:<Minimal/Console/Form>]\n"
                              + "        [/processes:<Minimum/Maximum>]\n"
                              + "        [/local:<machineName>]\n"
                              + "        [/remote:<machineName>]\n"
                              + "        [/startAll:<true/false>\n"
                              , programName);
    }

    /// <summary>
    /// Booleans are written as True or False, which Boolean.TryParse reads back. Only one of /local
    /// or /remote is emitted, chosen by IsLocal.
    /// </summary>
    public string FormatAllArgsAsCmdLine()
    {
      string format = "/detect:{0} /timeout:{1} /monitor:{2} /sPort:{3} /fPort:{4} /uiMode:{5} /startAll:{6} /processes:{7} /{8}:{9}";
      return string.Format(format, RemoteServerTimeoutDetection, ServerTimeoutMS, MonitorOnly, 
                        StartPort, FinishPort, UIMode, StartAll, Processes, (IsLocal) ? "local" : "remote", ConnectedMachine);
    }

    /// <summary>
    /// Processes the arguments in order, so when a switch repeats, the last valid value wins.
    /// </summary>
    public void Parse(string[] args)
    {
      // Assume parsing is going to be ok
      bool Ok = true;

      // Assume these settings have not been made
      bool LocalSet = false;
      // These flags make /local and /remote exclusive within one call: the first one seen sets
      // ConnectedMachine, and the other marks failure without changing it. Repeating the same one
      // simply overwrites.
      bool RemoteSet = false;

      // Parse parameters
      foreach (string param in args)
      {
        string newParam = param;
        // Chomp returns the switch name and leaves the value text in newParam, which each branch
        // below chomps again to get the value.
        string cmd = Chomp(ref newParam);

        if (cmd.Equals("detect", StringComparison.CurrentCultureIgnoreCase))
        {
          // Remote server connection timeout detection
          string val = Chomp(ref newParam);
          bool Timeout = false;
          bool parsedOk = Boolean.TryParse(val, out Timeout);
          if (parsedOk)
          {
            RemoteServerTimeoutDetection = Timeout;
          }
          else
          {
            // A bad boolean marks failure but the loop continues, so later switches are still
            // applied.
            Ok = false;
          }
        }
        else if (cmd.Equals("monitor", StringComparison.CurrentCultureIgnoreCase))
        {
          // Remote server port monitoring mode
          string val = Chomp(ref newParam);
          bool Monitor = false;
          bool parsedOk = Boolean.TryParse(val, out Monitor);
          if (parsedOk)
          {
            MonitorOnly = Monitor;
          }
          else
          {
            Ok = false;
          }
        }
        else if (cmd.Equals("timeout", StringComparison.CurrentCultureIgnoreCase))
        {
          string val = Chomp(ref newParam);
          long Timeout = -1;
          // Any Int64 is stored; /timeout:5000 sets 5000 milliseconds, while non-numeric text
          // keeps the previous value.
          bool parsedOk = Int64.TryParse(val, out Timeout);
          if (parsedOk)
          {
            ServerTimeoutMS = Timeout;
          }
          else
          {
            Ok = false;
          }
        }
        else if (cmd.Equals("sPort", StringComparison.CurrentCultureIgnoreCase))
        {
          string val = Chomp(ref newParam);
          UInt16 Port = 0;
          // UInt16.TryParse limits ports to 0 through 65535, so a value such as 70000 fails and
          // the previous port stays.
          bool parsedOk = UInt16.TryParse(val, out Port);
          if (parsedOk)
          {
            StartPort = Port;
          }
          else
          {
            Ok = false;
          }
        }
        else if (cmd.Equals("fPort", StringComparison.CurrentCultureIgnoreCase))
        {
          string val = Chomp(ref newParam);
          UInt16 Port = 0;
          bool parsedOk = UInt16.TryParse(val, out Port);
          if (parsedOk)
          {
            FinishPort = Port;
          }
          else
          {
            Ok = false;
          }
        }
        else if (cmd.Equals("UIMode", StringComparison.CurrentCultureIgnoreCase))
        {
          string val = Chomp(ref newParam);
          // The following conversion is not case sensitive
          var mode = UIMode.Minimal;
          try
          {
            // The third argument makes member-name matching ignore case.
            mode = (UIMode)Enum.Parse(typeof(UIMode), val, true);
          }
          catch (Exception)
          {
            Ok = false;
            // Unlike the boolean and numeric branches, a bad mode ends the loop, so no later
            // argument is applied.
            break; // no point in carrying on
          }
          UIMode = mode;
        }
        else if (cmd.Equals("startAll", StringComparison.CurrentCultureIgnoreCase))
        {
            string val = Chomp(ref newParam);
            bool boolVal = false;
            bool parsedOk = Boolean.TryParse(val, out boolVal);
            if (parsedOk)
            {
                StartAll = boolVal;
            }
            else
            {
                Ok = false;
            }
        }
        else if (cmd.Equals("processes", StringComparison.CurrentCultureIgnoreCase))
        {
          string val = Chomp(ref newParam);
          // The following conversion is not case sensitive
          var mode = ProcessesUsed.Minimum;
          try
          {
            mode = (ProcessesUsed)Enum.Parse(typeof(ProcessesUsed), val, true);
          }
          catch (Exception e)
          {
            // The exception is written to the event log before parsing stops.
            WindowsEvent.Log(e);
            Ok = false;
            break; // no point in carrying on
          }
          Processes = mode;
        }
        else if (cmd.Equals("local", StringComparison.CurrentCultureIgnoreCase))
        {
          if (!RemoteSet)
          {
            string val = Chomp(ref newParam);
            // Only the first token is kept, so a machine name containing a comma, semicolon, colon
            // or slash is cut at that character.
            ConnectedMachine = val;
            IsLocal = true;
            LocalSet = true;
          }
          else
          {
            Ok = false;
          }
        }
        else if (cmd.Equals("remote", StringComparison.CurrentCultureIgnoreCase))
        {
          if (!LocalSet)
          {
            string val = Chomp(ref newParam);
            ConnectedMachine = val;
            IsLocal = false;
            RemoteSet = true;
          }
          else
          {
            Ok = false;
          }
        }
        else
        {
          // An unrecognised switch name stops parsing at once.
          Ok = false;
          break;
        }
      }

      ParsedOK = Ok;
    }

    #endregion // public methods

    #region helper methods

    /// <summary>
    /// Splits the input at most once on comma, semicolon, colon or slash, dropping empty pieces. It
    /// returns the first piece and leaves the rest in input. For example, "timeout:5000" returns
    /// "timeout" and leaves "5000"; chomping "5000" again returns "5000" and leaves input empty.
    /// Empty input returns an empty string.
    /// </summary>
    private string Chomp(ref string input)
    {
      string result = "";
      char[] separators = new char[] { ',', ';', ':', '/' };
      string[] Tokens = input.Split(separators, 2, StringSplitOptions.RemoveEmptyEntries);
      if (Tokens.Length == 2)
        input = Tokens[1];
      else
        input = "";
      if (Tokens.Length >= 1)
        result = Tokens[0];
      return result;
    }

    #endregion // helper methods
  }
}
