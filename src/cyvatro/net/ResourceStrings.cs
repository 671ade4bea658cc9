/*
 * Gathers the configuration keys, Application and Session keys, SQL statements, parameter names,
 * WMI queries and log texts that other code reads by name; nothing here runs. Several constants
 * must stay in step with text elsewhere: each parameter name must match a placeholder in the SQL
 * that uses it, and format strings must keep their {0} slots.
 */
namespace cyvatro.net
{
    /// <summary>
    /// Names and texts of the application start, the cleanup thread and the real time poll. The
    /// Application and Session keys are the ones the pages read back.
    /// </summary>
    internal static class ResourceStrings
    {
        // web.config appSettings keys; each value is also stored under the same Application key.
        internal const string APPCONFIG_CONN = "ConnectionString";
        internal const string APPCONFIG_SERVER = "DBServer";
        internal const string APPCONFIG_MACHINE = "RealTimeConnection";
        internal const string APPCONFIG_SECURITY_DOMAIN = "SecurityDomain";
        internal const string APPCONFIG_SECURITY_GROUP = "SecurityGroup";
        internal const string APPCONFIG_MAX_TMESSAGE_AGEDAY = "MaxMessageAgeDays";
        internal const string APPCONFIG_MAX_LTMESSAGE_AGEDAY = "MaxMessageHistoryAgeDays";

        // Application keys.
        internal const string APPCONFIG_RESOURCES = "TimerStatus";
        internal const string CYVATRO_VERSION = "VersionString";
        internal const string CYVATRO_VERSION_FULL = "ApplicationPath";
        internal const string res_HighestAlarmTimestamp = "HighestAlarmTimestamp";

        // Session keys and values.
        internal const string APPVAR_SESS_KEY = "AuthPCL";
        internal const string res_SessionMarker = "%";
        internal const string res_Username = "Username";

        internal const string res_ErrorPage = "WebFormError.aspx";
        internal const string res_Separator = ";";
        internal const string embres_loc = "RealTime.js";
        internal const string embres_glb = "RealTimeDisabled.js";

        // Event log.
        internal const string _aEventLog_Source = "HitWaitbox";

        // Collector state: columns, parameters and statements.
        internal const string colnm_aThvIpAddress = "IPAddress";
        internal const string drvo_TDAge = "@TDAge";
        /// <summary>
        /// These eleven names, through par_cDis, are the placeholders of res_InsertCollectorState,
        /// one for each of its eleven columns, including col_LDis and col_LDTm.
        /// </summary>
        internal const string par_NTyp = "@NotifyType";
        internal const string par_DEle = "@DateLogged";
        internal const string par_XTyp = "@ExtendedType";
        internal const string par_IAdr = "@IPAddress";
        internal const string par_ETyp = "@EventType";
        internal const string par_MText = "@MessageText";
        internal const string par_Stat = "@Status";
        internal const string col_LDis = "@LastDisplay";
        internal const string col_LDTm = "@LastDisplayTime";
        internal const string par_Cond = "@Condition";
        internal const string par_cDis = "@ConditionDisplay";
        /// <summary>
        /// The placeholder of res_CollectorStateQuery, not of the insert.
        /// </summary>
        internal const string par_rwVa = "@StateText";
        internal const string par_sSZero = "0";
        internal const string res_InsertCollectorState = "INSERT INTO THitCollectorState (NotifyType, DateLogged, ExtendedType, IPAddress, EventType, MessageText, Status, LastDisplay, LastDisplayTime, Condition, ConditionDisplay) VALUES (@NotifyType, @DateLogged, @ExtendedType, @IPAddress, @EventType, @MessageText, @Status, @LastDisplay, @LastDisplayTime, @Condition, @ConditionDisplay)";
        /// <summary>
        /// {0} is the address slot, inside quotes in the statement; every state row with that
        /// address gets Status 1.
        /// </summary>
        internal const string res_UpdateCollectorState = "UPDATE THitCollectorState SET Status = 1 WHERE IPAddress = '{0}'";
        internal const string res_CollectorStateQuery = "SELECT IPAddress FROM THitCollectorState WHERE MessageText = @StateText";
        /// <summary>
        /// Joins three values with single spaces, as "a b c".
        /// </summary>
        internal const string res_StateTextFormat = "{0} {1} {2}";

        // WMI queries and properties of the collector service.
        internal const string res_ServiceModificationQuery = "SELECT * FROM __InstanceModificationEvent WITHIN 10 WHERE TargetInstance ISA 'Win32_Service'";
        internal const string res_ServiceClass = "Win32_Service";
        internal const string res_Running = "running";
        /// <summary>
        /// Reads the Started flag of the one service named HitCollector.
        /// </summary>
        internal const string res_CollectorStartedQuery = "SELECT Started FROM Win32_Service WHERE Name = 'HitCollector'";
        /// <summary>
        /// TargetInstance holds the changed service; its State and Started properties are read
        /// under the two names below.
        /// </summary>
        internal const string propnm_TargetInstance = "TargetInstance";
        internal const string propnm_State = "State";
        internal const string propnm_vState = "Started";
        /// <summary>
        /// Verbatim string: with {0} set to SRV1 it gives \\SRV1\root\cimv2, the cimv2 WMI
        /// namespace of that machine.
        /// </summary>
        internal const string res_WmiScopeFormat = @"\\{0}\root\cimv2";

        // Texts.
        internal const string msg_StartFailed = "The application could not start: ";
        internal const string msg_CheckSettings = "Check the appSettings of web.config and the database server.";
        internal const string msg_SettingsLoaded = "The application settings are loaded.";
        internal const string msg_CleanupStarted = "The message cleanup is started.";
        /// <summary>
        /// Each {0} slot takes one formatted value.
        /// </summary>
        internal const string msg_SessionStarted = "Session started from {0}";
        internal const string msg_ClientHost = "Client host: {0}";
        internal const string msg_ClientAddress = "Client address: {0}";
        internal const string msg_User = "User: {0}";
        internal const string msg_SessionEnded = "Session ended for user {0}";
        internal const string msg_ApplicationEnded = "The application has ended.";
        internal const string msg_Error = "Error: ";
        internal const string msg_InnerException = "Inner exception: ";
        internal const string msg_Source = "Source: ";
        internal const string msg_Form = "Form: ";
        internal const string msg_Query = "Query: ";
        internal const string msg_TargetSite = "Target site: ";
        internal const string msg_StackTrace = "Stack trace: ";
        internal const string msg_StopRequested = "A stop was requested; the wait cycle ends.";
        internal const string msg_StateNotStored = "The collector state change could not be stored: ";
        internal const string msg_ServiceStateNotRead = "The collector service state could not be read: ";
        internal const string msg_NoCollectorService = "No collector service was found on ";
        internal const string msg_ServiceNotChecked = "The collector service could not be checked: ";
        internal const string msg_MessagesPurged = "Messages purged: ";
        /// <summary>
        /// These start with ", " so they can follow a count after msg_MessagesPurged, as in
        /// "Messages purged: 12, message age limit in days: 30".
        /// </summary>
        internal const string msg_MessageAgeLimit = ", message age limit in days: ";
        internal const string msg_HistoryAgeLimit = ", message history age limit in days: ";
        internal const string msg_PollEnds = "The site is stopping; the real time poll ends.";
        internal const string msg_CleanupEnded = "The message cleanup has ended.";
        internal const string msg_CleanupCycleFailed = "A message cleanup cycle failed: ";
    }
}
