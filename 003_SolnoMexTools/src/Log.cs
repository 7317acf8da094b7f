using System;
using System.Diagnostics;
using System.IO;

namespace ObdalinObject64
{
    /// <summary>
    /// Logger of the database layer. SetDBInformation keeps the context of the next messages
    /// (server path, file, alias, mode, field); setting Error writes one line with that context
    /// to Trace and to SolnoMexTools.log in the temp folder.
    /// </summary>
    public static class Log
    {
        private static readonly object m_Lock = new object();
        private static string m_Context = "";

        public static string Error
        {
            set { Write("ERROR", value); }
        }

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void SetDBInformation(string serverPath, string info2, string info3, string info4, string info5, string fileName, string alias, string mode, string field = "")
        {
            lock (m_Lock)
            {
                m_Context = string.Format("server={0} file={1} alias={2} mode={3} field={4}", serverPath, fileName, alias, mode, (field ?? "").TrimEnd('\0'));
            }
        }

        private static void Write(string level, string message)
        {
            lock (m_Lock)
            {
                string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2} [{3}]", DateTime.Now, level, message, m_Context);
                Trace.WriteLine(line);
                try
                {
                    File.AppendAllText(Path.Combine(Path.GetTempPath(), "SolnoMexTools.log"), line + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
