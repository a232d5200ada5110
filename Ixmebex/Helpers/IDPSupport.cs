/*
 * Looks up per-process port offsets and a per-user broadcast port range.
 * GetProcessSpecificPortOffset maps a process name to a fixed offset and defaults to 6.
 * GetBroadcastPortRangeForLoggedInUser reads a comma-separated file through CSVSupport, whose
 * ReadFile drops blank and comment lines, and scans it for the current user's start and stop
 * ports.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System;

namespace Ixmebex.Helpers
{
    public class IDPSupport
    {
        public static UInt16 GetProcessSpecificPortOffset(string processName)
        {
            // Add special cases here for "IDP Process Offset" Range
            UInt16 uOffset = 6;   // Offset for "Unknown/Undefined" processes

            // A few hardcoded processes (compile time hardcodes)
            switch (processName)
            {            
            case "ApplicationMain": uOffset=0; break;
            case "Tracker":         uOffset=0; break;
            case "DeviceManager":   uOffset=1; break;
            case "Scheduler":       uOffset=2; break;
            case "Logger":          uOffset=3; break;
            case "SystemManager":   uOffset=4; break;
            case "MainUI":          uOffset=5; break;
            case "EventsUI":        uOffset=6; break;

            case "TrackerTest":     uOffset=2; break;


            // Names not listed above, and null, keep the offset 6, which is the same value that
            // EventsUI gets.
            default: break;        
            }
            return uOffset;
        }


        public static bool GetBroadcastPortRangeForLoggedInUser(string sUserToBroadcastRangeFileName,
                                                                     out string sLoggedInUser, 
                                                                     out ushort uStart, out ushort uStop)            
        {
            uStart = 0;
            uStop = 0;

            bool bUsersBaseBroadcastPortFound = false;

            sLoggedInUser = Environment.UserName;

            List<string> lsLineItems = CSVSupport.ReadFile(sUserToBroadcastRangeFileName, false);
            foreach (string sLine in lsLineItems)
            {
                List<string> lsTuple = CSVSupport.DelimitedStringsToList(sLine, ",");
                // A usable line splits into exactly three items (user, start, stop), e.g. "user1,
                // 5000, 5010", and the user name is matched without regard to case.
                string sUserNameToCheck = lsTuple.Count > 0 ? lsTuple[0] : string.Empty;
                if (lsTuple.Count==3 && 
                    sUserNameToCheck.Equals(sLoggedInUser, StringComparison.CurrentCultureIgnoreCase))
                {
                    // Broadcast Port Range found for logged in user.
                    bUsersBaseBroadcastPortFound = ushort.TryParse(lsTuple[1], out uStart);
                    if (bUsersBaseBroadcastPortFound)
                    {
                        // Stop is parsed only if start parsed; a line with a non-numeric or
                        // out-of-range port leaves the flag false, and the scan moves on to later
                        // lines.
                        bUsersBaseBroadcastPortFound = ushort.TryParse(lsTuple[2], out uStop);
                    }
                    if (bUsersBaseBroadcastPortFound)
                    {
                        break;
                    }
                }
            }
 
            return bUsersBaseBroadcastPortFound;
        }

    }
}
