using System.Diagnostics;
using System.Web;
using System.Web.Hosting;
using HitWaitBoxWeb;

namespace cyvatro.net
{

    /// <summary>
    /// This class allows the ApplicationManager to manage graceful shutdown behavior of HitWaitbox applications 
    /// when the hosting application pool gets shutdown, is recycled or has it's appdomain got unloaded. 
    /// Each of these cases causes the Stop() method to get called.
    /// </summary>
    public class THostingController : IRegisteredObject
    {
        // used by Stop() and other global functions that need requests to be aborted.
        internal static bool Stopping = false;


        static THostingController()
        {
        }

        /// <summary>
        /// Is called when an application pool get recycled, shutdown or appdomain gets unloaded.
        /// </summary>
        /// <param name="immediate">if set to <c>true</c> [immediate].</param>
        public void Stop(bool immediate)
        {
            // signal other functions service is shutting down.
            Stopping = true;

            // Set returns false when signalling fails; shutdown continues either way and only the
            // logged message differs.
            bool bSuccess = Global.realTimeSignal.Set();
            if (!bSuccess)
            {
               unit_aspnetFunctions.LogEvent("HitWaitbox", SWCON.InfoDisplay_EventLogSource, SWCON.InfoDisplay_ServiceFailedSignallingShutdown, EventLogEntryType.Warning, 0);
            }
            else
            {
                unit_aspnetFunctions.LogEvent("HitWaitbox", SWCON.InfoDisplay_EventLogSource, SWCON.InfoDisplay_ServiceSignalledShutdown, EventLogEntryType.Information, 0);
            }

            unit_aspnetFunctions.LogEvent("HitWaitbox", SWCON.InfoDisplay_EventLogSource, SWCON.InfoDisplay_ServiceShutdown, EventLogEntryType.Information, 0);

            // Stop errors are ignored so the object is always unregistered below.
            try
            {
                TRealTime.Stop(Global.GetRealTimeUrl());         // "stop" underlying SqlDependency objects
            }
            catch (System.Exception)
            {
            }
            // Unregistering tells the host this object has finished shutting down.
            HostingEnvironment.UnregisterObject(this);
        }
    }

}
