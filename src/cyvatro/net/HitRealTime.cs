/*
 * Serves one long-poll request: it waits up to 90 seconds on Global.realTimeSignal, then writes
 * "{-2}" when the host is stopping, "{0}" on timeout, or "{1}" when a change signalled.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
namespace cyvatro.net
{
    public class HitRealTime : IHttpHandler
    {
        private HttpContext _context;

        public void ProcessRequest(HttpContext context)
        {
            _context = context;

            context.Response.ContentType = "text/plain";
            // The TimeSpan is 0 days, 0 hours, 1 minute, 30 seconds, which is 90 seconds.
            bool result = Global.realTimeSignal.WaitOne(new TimeSpan(0, 0, 1, 30));

            // Checked after the wait, so a stop reports "{-2}" even if the signal also fired.
            if (THostingController.Stopping)
            {
                unit_aspnetFunctions.LogEvent(
                    ResourceStrings._aEventLog_Source,
                    ResourceStrings._aEventLog_Source,
                    ResourceStrings.msg_PollEnds,
                    System.Diagnostics.EventLogEntryType.Information, 0);
                context.Response.Write("{-2}");
                return;
            }
            if (!result)
            {
                context.Response.Write("{0}");
                return;
            }

            context.Response.Write("{1}");
        }

        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET create a new handler per request, so _context is never
                // shared.
                return false;
            }
        }
    }
}
