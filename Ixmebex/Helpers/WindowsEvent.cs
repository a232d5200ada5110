/*
 * Writes error entries to the Windows Application event log under a fixed source name. Every
 * public Log overload funnels into _Log, which builds one message. Any description, exception or
 * event ID that is not given is passed as null, null or 0.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Ixmebex.Helpers
{
  public class WindowsEvent
  {
    public static void Log(Exception e, string sDescription)
    {
      _Log(e, sDescription, 0);
    }

    public static void Log(Exception e)
    {
      _Log(e, null, 0);
    }

    public static void Log(string sDescription)
    {
      _Log(null, sDescription, 0);
    }

    public static void Log(string sDescription, int nID)
    {
      _Log(null, sDescription, nID);
    }

    public static void Log(Exception e, string sDescription, int nID)
    {
      _Log(e, sDescription, nID);
    }

    private static void _Log(Exception e, string sDescription, int nID)
    {
      string sMessage = "";

      if (string.IsNullOrEmpty(sDescription) == false)
      {
        sMessage += sDescription + "\n";
      }

      // Falls back to the executing assembly when there is no entry assembly.
      string sVersion = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();
      // Frame 2 skips _Log and the public overload, so the file, method and line belong to Log's
      // caller. File name and line are only available when symbol files are present; otherwise
      // they are null and 0.
      var stackFrame = new StackFrame(2, true);
      String fileName = stackFrame.GetFileName();
      int line = stackFrame.GetFileLineNumber();
      string method = stackFrame.GetMethod().ToString();

      string eventBrief = "Version:\t" + sVersion + "\nFileName:\t" + fileName + "\nMethod:\t" + method +
                          "\nLine:\t" + line.ToString() + "\n\n";
      sMessage += eventBrief;

      if (e != null)
      {
        sMessage += e.ToString();
      }

      const string sSource = "Marksman";

      try
      {
        if (EventLog.SourceExists(sSource) == false)
        {
          // Creating a source needs administrative rights; a failure here or in writing is
          // swallowed, so logging never throws to the caller.
          EventLog.CreateEventSource(sSource, "Application");
        }

        EventLog.WriteEntry(sSource, sMessage, EventLogEntryType.Error, nID);
      }
      catch (Exception)
      {
      }
    }
  }
}
