using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SolnoMex.Tools
{
    /// <summary>
    /// Small helpers of the database layer: text padding, comma lists, paths.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// True when the file cannot be opened for shared reading and writing.
        /// </summary>
        public static bool IsFileOpenInExclusive(string fileName)
        {
            try
            {
                using (new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        public static bool IsNumeric(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }

        public static IntPtr ConvertStringToIntPtr(string text)
        {
            return new IntPtr(long.Parse(text.Trim(), CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The text padded with spaces, or cut, to length characters.
        /// </summary>
        public static string UnTrim(string text, int length)
        {
            return InsertCharInString(text, ' ', length);
        }

        /// <summary>
        /// The text padded on the right with c, or cut, to length characters.
        /// </summary>
        public static string InsertCharInString(string text, char c, int length)
        {
            text = text ?? "";
            if (length < 0) length = 0;
            return text.Length >= length ? text.Substring(0, length) : text.PadRight(length, c);
        }

        /// <summary>
        /// Item number (from 1) of a comma list, or "" when the list is shorter.
        /// </summary>
        public static string GetItemFromList(string list, long item)
        {
            string[] items = (list ?? "").Split(',');
            return item >= 1 && item <= items.Length ? items[item - 1] : "";
        }

        /// <summary>
        /// The path as it is: there are no mapped network drives to expand here.
        /// </summary>
        public static string GetUniversalPath(string path)
        {
            return path;
        }

        /// <summary>
        /// Folder of the running program, without a trailing separator.
        /// </summary>
        public static string GetObdaLinMainPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>
        /// Year as a number; two digits mean 20xx. Anything else gives 0.
        /// </summary>
        public static int YearVal(string year)
        {
            int value;
            if (!int.TryParse((year ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) || value < 0) return 0;
            return value < 100 ? 2000 + value : value;
        }

        /// <summary>
        /// Temp folder of the user, without a trailing separator.
        /// </summary>
        public static string TempPath(bool create, DBClass_ADS db, SocParam socParam, Ini ini, User user)
        {
            string path = Path.GetTempPath().TrimEnd('\\', '/');
            if (create) Directory.CreateDirectory(path);
            return path;
        }
    }
}
