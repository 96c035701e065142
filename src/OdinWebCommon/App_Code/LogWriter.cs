/*
 * Appends one timestamped line per call to a daily file for each category in the application's
 * Logs folder, creating the folder if needed, under a process-wide lock.
 */
using System;
using System.IO;
using System.Web;

namespace FT.GenericBL
{
    public static class LogWriter
    {
        private static readonly object objLock = new object();

        public static void WriteLog(string strPage, string strMethod, string strMessage, string strCategory)
        {
            string strFolder = Path.Combine(HttpRuntime.AppDomainAppPath, "Logs");
            // One timestamp names both the file and the line, so a call near midnight stays in its
            // own day's file.
            DateTime dtNow = DateTime.Now;
            lock (objLock)
            {
                Directory.CreateDirectory(strFolder);
                File.AppendAllText(Path.Combine(strFolder, strCategory + "_" + dtNow.ToString("yyyyMMdd") + ".log"),
                    dtNow.ToString("yyyy-MM-dd HH:mm:ss") + " " + strPage + " " + strMethod + " " + strMessage + Environment.NewLine);
            }
        }
    }
}
