/*
 * Gives static access to the signed-in user kept in Session and to named Web.config appSettings
 * values, returned as raw strings.
 */
using System.Configuration;
using System.Web;

namespace FT.GenericBL
{
    /// <summary>
    /// Holds no state of its own; every read goes straight to the current request's Session.
    /// </summary>
    public class SessionManager
    {
        /// <summary>
        /// The Session key that sign-in keeps the signed-in User under.
        /// </summary>
        public const string LoggedinUserKey = "LoggedinUser";

        /// <summary>
        /// Needs a current HTTP request with session state enabled.
        /// </summary>
        public static FT.TradingBL.User GetLoggedinUser
        {
            get
            {
                // Gives null when nothing is stored under the key or when the stored object is not
                // a User, so callers must check for null before using it.
                return HttpContext.Current.Session[LoggedinUserKey] as FT.TradingBL.User;
            }
        }
    }

    /// <summary>
    /// Settings from Web.config appSettings, read under their own names. A missing key gives null.
    /// </summary>
    public class ConfigManager
    {
        public static string LIVEZILLA_SUPPORT { get { return ConfigurationManager.AppSettings["LIVEZILLA_SUPPORT"]; } }
        public static string LIVEZILLA_SUPPORT_URL { get { return ConfigurationManager.AppSettings["LIVEZILLA_SUPPORT_URL"]; } }
        public static string ADVANCE_CHART { get { return ConfigurationManager.AppSettings["ADVANCE_CHART"]; } }
        public static string SHOW_HEADER_ON_ALLIED_PRODUCTS_IBT { get { return ConfigurationManager.AppSettings["SHOW_HEADER_ON_ALLIED_PRODUCTS_IBT"]; } }
        public static string SHOW_HEADERLOGO_ON_ALLIED_PRODUCTS_CTCL { get { return ConfigurationManager.AppSettings["SHOW_HEADERLOGO_ON_ALLIED_PRODUCTS_CTCL"]; } }
        public static string VTS_FillDetail_Header { get { return ConfigurationManager.AppSettings["VTS_FillDetail_Header"]; } }
    }

    /// <summary>
    /// Like ConfigManager, each read goes back to appSettings and nothing is cached or parsed.
    /// </summary>
    public class GenericConfigManager
    {
        /// <summary>
        /// ErrorLog.WriteLog adds the stack trace only when the status it is given is exactly "ON",
        /// and that comparison is case-sensitive.
        /// </summary>
        public static string EXCEPTION_STACKTRACE_STATUS { get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]; } }
    }
}
