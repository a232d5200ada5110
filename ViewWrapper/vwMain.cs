using Ixmebex.HubHelper;
using System.Windows.Forms;

namespace ViewWrapper
{
    public class vwMain
    {
        /// <summary>
        /// Forwards to the shared report only when one is set; otherwise the message is dropped.
        /// </summary>
        public static void LogMsg(string sMsg)
        {
            if (PageInterfaces.GenericPage.s_Report != null)
            {
                PageInterfaces.GenericPage.s_Report.LogMsg(sMsg);
            }
        }
    }
}
