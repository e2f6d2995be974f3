using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;

namespace FT
{
    public class Utility
    {
        /// <summary>
        /// Whether the current request comes from a mobile browser, judged from its User-Agent.
        /// Tablets count as mobile when includeTablets is true.
        /// </summary>
        public static bool DetectMobileDevice(bool includeTablets)
        {
            string userAgent = Convert.ToString(HttpContext.Current.Request.UserAgent);
            if (Regex.IsMatch(userAgent, "Mobi|iPhone|iPod|BlackBerry|Opera Mini|IEMobile|Windows Phone", RegexOptions.IgnoreCase))
            {
                return true;
            }
            return includeTablets && Regex.IsMatch(userAgent, "iPad|Android|Tablet|Kindle|Silk", RegexOptions.IgnoreCase);
        }
    }

    /// <summary>
    /// Appends timestamped trace lines to App_Data/trace.log.
    /// </summary>
    public class LogWriter
    {
        private static readonly object fileLock = new object();

        public static void WriteLog(string page, string method, string message, string step)
        {
            Append("trace.log", page + " | " + method + " | " + message + " | " + step);
        }

        internal static void Append(string fileName, string text)
        {
            string folder = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
            lock (fileLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, fileName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
            }
        }
    }

    /// <summary>
    /// Appends caught exceptions to App_Data/error.log, with the stack trace when status is "ON".
    /// </summary>
    public class ErrorLog
    {
        public static void WriteLog(string page, string method, string status, Exception ex)
        {
            string text = page + " | " + method + " | " + ex.Message;
            if (status == "ON")
            {
                text += Environment.NewLine + ex.StackTrace;
            }
            LogWriter.Append("error.log", text);
        }
    }
}
