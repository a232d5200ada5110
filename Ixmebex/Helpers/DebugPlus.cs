/*
 * Builds and outputs diagnostic text: a bounded listing of the caller's stack frames, sent to the
 * debug output, and formatted console messages in a chosen colour.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Ixmebex.Helpers
{
    public class DebugPlus
    {
        public static string GetStackTrace(int nMaxDepth)
        {
            string sMessage = string.Empty;
            StackTrace st = new StackTrace(true);

            sMessage += "\n---------------------------------------------------------------\n";

            // Starts at frame 1 to skip GetStackTrace itself; with nMaxDepth 4, at most frames 1
            // to 3 are listed.
            for (int i = 1; i < st.FrameCount && i < nMaxDepth; i++)
            {
                StackFrame sf = st.GetFrame(i);
                string sFilename = sf.GetFileName();
                sMessage += string.Format("[STACK] {0}, {1}, {2}\n", Path.GetFileName(sFilename), sf.GetFileLineNumber(), sf.GetMethod());

                // The frame is written first, then the walk stops at the first frame that has no
                // source file information.
                if (sFilename == null || sFilename == "")
                {
                    break;
                }
            }

            sMessage += "---------------------------------------------------------------\n"; 
            return sMessage;
        }
        public static void DebugWriteStackTrace(int nMaxDepth)
        {
            string sStackTrace= GetStackTrace(nMaxDepth);
            Debug.Write(sStackTrace);
        }

        public static void DebugTrace(string format, params object[] args)
        {
            DebugTrace(ConsoleColor.White,format,args);
        }

        public static void DebugTrace(ConsoleColor colour, string format, params object[] args)
        {
            Console.ForegroundColor = colour;
            string sMessage = string.Format(format, args);
            Console.WriteLine(sMessage);
            // Resets to white rather than to whatever colour was in use before the call.
            Console.ForegroundColor = ConsoleColor.White;
        }

    }
}
