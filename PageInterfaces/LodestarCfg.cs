using System.Text.RegularExpressions;

namespace PageInterfaces
{
    /// <summary>
    /// Reads the instrument's settings from its reply lines. A line giving a setting is its name,
    /// a space and a numeric value, e.g. "ver 1"; s_sDescription then tells the setting.
    /// </summary>
    public class LodestarCfg
    {
        public static string s_sDescription = string.Empty;

        private static Regex s_Setting = new Regex(@"^\s*([A-Za-z_]\w*)\s+([-+]?\.?\d.*?)\s*$");

        public static bool ParseLine(string sLine)
        {
            Match m = s_Setting.Match(sLine);
            if (m.Success)
            {
                s_sDescription = string.Format("{0} = {1}", m.Groups[1].Value, m.Groups[2].Value);
            }
            return m.Success;
        }
    }
}
