namespace PageInterfaces
{
    /// <summary>
    /// Where the pages and links write their log lines; the program sets GenericPage.s_Report.
    /// </summary>
    public interface IReport
    {
        void LogMsg(string sMsg);
    }

    /// <summary>
    /// What the pages share: the report every part logs to and the events pages are told by.
    /// </summary>
    public class GenericPage
    {
        public static IReport s_Report = null;

        public delegate void PropertyChangedHandler();
        public delegate void ReceiveLine(string sLine);
    }
}
