using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixmebex.Helpers
{
    public class CSVSupport
    {

        /// <summary>
        /// Returns the file's non-empty lines in order after NormalizeLine, so comment lines are
        /// dropped. The file is opened with read sharing, and a missing file throws.
        /// bRemoveWhiteSpace strips every space, including those inside values.
        /// </summary>
        public static List<string> ReadFile(string sFileName, bool bRemoveWhiteSpace)
        {
            List<string> sLines=new List<string>();

            FileStream fs = null;
            StreamReader sr = null;
            fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (fs != null)
            {
                sr = new StreamReader(fs);
            }
            if (fs != null && sr != null)
            {
                // Read the data
                string line = null;

                while ((line = sr.ReadLine()) != null)
                {
                    NormalizeLine(ref line);

                    if (line.Length == 0)
                    {
                        // Empty Line        
                    }
                    else
                    {
                        if (bRemoveWhiteSpace)
                        {
                            line = line.Replace(" ", "");
                        }

                        sLines.Add(line);
                    }
                }
            }

            // Be a good citizen
            if (sr != null) sr.Close();
            if (fs != null) fs.Close();

            return sLines;
        }


        // SLine is in the form as follows:    "1 , 2 , 3 "
        public static List<double> DelimitedDoublesToList(string sLine, string sDelim)
        {
            // Returns null when no number matches or parsing throws. The exception is logged.
            try
            {   // Initialize Regex Engine Match engine

                // Monkey dust...to have a consistent delimiter ending on the sequence
                sLine = " " + sLine + sDelim;


                // Regex syntax ref: "http://msdn.microsoft.com/en-us/library/20bw873z.aspx""
                // (?: ... ) - Non capturing group regex for several items
                // \s*       - White space
                // (...)     - Match capturing group  (.....)
                // +
                // $

                string sPattern = @"(?:\s*([0-9]+(?:\.[0-9]*)?)\s*" + sDelim + @"\s*)+";

                // Each repetition of the outer group captures one number and its delimiter, so
                // Groups[1].Captures holds every value, not just the last. The added space and
                // trailing delimiter let the last item match like the others: "1 , 2.5" becomes "
                // 1 , 2.5," and yields 1 and 2.5. Matching stops at the first item that is not a
                // plain number, so "1,x,3" gives only 1.
                Regex rx = new Regex(sPattern, RegexOptions.Singleline);

                Match m = rx.Match(sLine);

                if (m.Success)
                {
                    List<double> dValues=new List<double>();
                    
                    Group g = m.Groups[1];

                    foreach (Capture cItem in g.Captures)
                    {
                        double dValue = Convert.ToDouble(cItem.ToString(), CultureInfo.InvariantCulture);
                        dValues.Add(dValue);
                    }

                    return dValues;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                WindowsEvent.Log(e);
            }

            return null;
        }

        // SLine is in the form as follows:    "1 , 2 , 3 "
        public static List<string> DelimitedStringsToList(string sLine, string sDelim)
        {
            // Same scheme as DelimitedDoublesToList, but returns an empty list, never null, on no
            // match or error. Items may only use the characters in the class below.
            List<string> sValues = new List<string>();

            try
            {   // Initialize Regex Engine Match engine

                // Monkey dust...to have a consistent delimiter ending on the sequence
                sLine = " " + sLine + sDelim;


                // Regex syntax ref: "http://msdn.microsoft.com/en-us/library/20bw873z.aspx""
                // (?: ... ) - Non capturing group regex for several items
                // \s*       - White space
                // (...)     - Match capturing group  (.....)
                // +
                // $

                string sPattern = @"(?:\s*([A-Za-z0-9_\.""'$%^*\(\)\-+=\[\]\{\};:@#<>?\\]+)\s*" + sDelim + @"\s*)+";


                Regex rx = new Regex(sPattern, RegexOptions.Singleline);

                Match m = rx.Match(sLine);

                if (m.Success)
                {
                    Group g = m.Groups[1];

                    foreach (Capture cItem in g.Captures)
                    {
                        sValues.Add(cItem.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                WindowsEvent.Log(e);
            }

            return sValues;
        }


        // clean a line read from a csv file...like space conversions, to clean it up a bit
        public static void NormalizeLine(ref string sLine)
        {
            // lines starting with '//'  or ';' are comments...
            if (sLine.Length >= 1 && sLine[0].Equals(';'))
            {
                // A ';' in the first column, or '//' in the first two, blanks the line so ReadFile
                // drops it. The check runs before Trim, so a marker after leading whitespace is
                // kept as data.
                sLine = "";
            }
            else if (sLine.Length >= 2 && sLine[0].Equals('/') && sLine[1].Equals('/'))
            {
                sLine = "";
            }
            else
            {
                // Now Remove preceeding and trailing white space
                string sTrimBlocks = sLine.Trim();
                // insert blank blocks for cvs replacements
                string sExpandBlocks =sTrimBlocks.Replace(" ", "   ");
                // remove   tabs (| space+space+space)
                sLine = sExpandBlocks.Replace("\t", "   ");
            }
        }
    }
}
