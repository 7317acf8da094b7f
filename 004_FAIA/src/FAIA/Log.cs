using System;
using System.IO;
using System.Windows.Forms;

namespace FAIA
{
    /// <summary>
    /// Appends timestamped lines to FAIA.log beside the executable. The file is opened on the
    /// first line and stays open until CloseFile.
    /// </summary>
    public static class Log
    {
        private static readonly object m_lock = new object();
        private static StreamWriter m_writer = null;

        public static void LogTime(string strText)
        {
            lock (m_lock)
            {
                try
                {
                    if (m_writer == null)
                    {
                        string strPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "FAIA.log");
                        m_writer = new StreamWriter(strPath, true);
                    }
                    m_writer.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, strText));
                    m_writer.Flush();
                }
                catch
                {
                    // Logging never stops the program.
                }
            }
        }

        public static void CloseFile()
        {
            lock (m_lock)
            {
                if (m_writer != null)
                {
                    m_writer.Close();
                    m_writer = null;
                }
            }
        }
    }
}
