namespace HitWaitBoxWeb
{
    /// <summary>
    /// Event log source and texts of the graceful stop.
    /// </summary>
    internal static class SWCON
    {
        internal const string InfoDisplay_EventLogSource = "HitWaitbox";
        internal const string InfoDisplay_ServiceFailedSignallingShutdown = "The stop could not be signalled to the waiting requests.";
        internal const string InfoDisplay_ServiceSignalledShutdown = "The stop was signalled to the waiting requests.";
        internal const string InfoDisplay_ServiceShutdown = "The site is shutting down.";
    }
}
