/*
 * Appends lines to one file per day, named yyyyMMdd.log, in a folder under local application data
 * named by AppTitle. AppTitle is the process name until SetAppTitle changes it. Both Write
 * overloads go through WriteLine, which puts the time to the millisecond before each line. The
 * CResult overload writes only the messages marked for the log, as "[Status] Title : Text".
 */
using System;
using System.Diagnostics;
using System.IO;

namespace H2.Radnet
{
    /// <summary>
    /// Appends time-stamped lines to a daily log file in a folder named after the program's title
    /// under the user's local application data.
    /// </summary>
    public static class LogClass
    {
        private static readonly object m_oLock = new object();
        private static string AppTitle { get; set; } = Process.GetCurrentProcess().ProcessName;

        public static void SetAppTitle(string sTitle)
        {
            AppTitle = sTitle;
        }

        public static void Write(string sTitle, string sText)
        {
            WriteLine(string.Format("{0} : {1}", sTitle, sText));
        }

        public static void Write(CResult oResult)
        {
            foreach (CResult.MessageClass oMessage in oResult.MessageList)
            {
                if (oMessage.IsLog)
                {
                    WriteLine(string.Format("[{0}] {1} : {2}", oMessage.Status, oMessage.Title, oMessage.Text));
                }
            }
        }

        private static void WriteLine(string sLine)
        {
            // The lock keeps lines from this process's threads from interleaving. The folder is
            // created on every write; when it already exists, that call does nothing.
            lock (m_oLock)
            {
                string sFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppTitle);
                Directory.CreateDirectory(sFolder);
                DateTime dttNow = DateTime.Now;
                File.AppendAllText(Path.Combine(sFolder, dttNow.ToString("yyyyMMdd") + ".log"), dttNow.ToString("HH:mm:ss.fff ") + sLine + Environment.NewLine);
            }
        }
    }
}
