using System.Diagnostics;
using System.Web;
using System.Web.UI;

namespace cyvatro.net
{
    /// <summary>
    /// Messages shown to the user of the current page as a browser alert, or written to the event
    /// log.
    /// </summary>
    public static class Alerts
    {
        public static void Show(string message)
        {
            Page page = HttpContext.Current.Handler as Page;
            page.ClientScript.RegisterStartupScript(typeof(Alerts), message,
                "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');", true);
        }

        /// <summary>
        /// Sends the browser to another page once the current one has loaded.
        /// </summary>
        public static void Navigate(string url)
        {
            Page page = HttpContext.Current.Handler as Page;
            page.ClientScript.RegisterStartupScript(typeof(Alerts), "Navigate",
                "window.location.href = '" + HttpUtility.JavaScriptStringEncode(url) + "';", true);
        }

        /// <summary>
        /// Writes the message to the event log.
        /// </summary>
        public static void LogError(string message)
        {
            unit_aspnetFunctions.LogEvent("HitWaitBox", "HitWaitBox", message, EventLogEntryType.Warning, 0);
        }

        /// <summary>
        /// The page's user parameters: the settings pages keep none, so nothing is stored.
        /// </summary>
        public static void AddUserParameters(string value)
        {
        }
    }
}
