using System;
using System.IO;

namespace SolnoMex.Tools
{
    /// <summary>
    /// Reads the settings file (obdalin.ini): [Section] headers and Key=Value lines, names in any
    /// case. A missing file, section or key reads as "".
    /// </summary>
    public class Ini
    {
        public Ini()
        {
            FileName = Tools.GetObdaLinMainPath() + "\\obdalin.ini";
        }

        public string FileName { get; set; }

        /// <summary>
        /// Folder of USERS.DBF with a trailing separator: [Install] UserDbfPath, else the folder
        /// of the settings file.
        /// </summary>
        public string UserDbfPath
        {
            get
            {
                string path = ReadValue("Install", "UserDbfPath");
                if (path == "") path = Path.GetDirectoryName(LocalPath(FileName)) ?? "";
                if (path != "" && !path.EndsWith("\\") && !path.EndsWith("/")) path += Path.DirectorySeparatorChar;
                return path;
            }
        }

        public string ReadValue(string section, string key)
        {
            string file = LocalPath(FileName);
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return "";

            bool inSection = false;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (inSection && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim();
            }
            return "";
        }

        // The settings path is built with backslashes; on other systems they are separators too.
        private static string LocalPath(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return fileName;
            return Path.DirectorySeparatorChar == '\\' ? fileName : fileName.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
