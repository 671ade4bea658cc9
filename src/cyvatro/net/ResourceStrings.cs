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
        internal const string res_0085 = "HighestAlarmTimestamp";

        // Session keys and values.
        internal const string APPVAR_SESS_KEY = "AuthPCL";
        internal const string res_0087 = "%";
        internal const string res_0088 = "Username";

        internal const string res_0084 = "WebFormError.aspx";
        internal const string res_0086 = ";";
        internal const string embres_loc = "RealTime.js";
        internal const string embres_glb = "RealTimeDisabled.js";

        // Event log.
        internal const string _aEventLog_Source = "HitWaitbox";
        internal const string msg1_5 = "HitWaitbox";

        // Collector state: columns, parameters and statements.
        internal const string colnm_aThvIpAddress = "IPAddress";
        internal const string drvo_TDAge = "@TDAge";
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
        internal const string par_rwVa = "@StateText";
        internal const string par_sSZero = "0";
        internal const string res_0094 = "INSERT INTO THitCollectorState (NotifyType, DateLogged, ExtendedType, IPAddress, EventType, MessageText, Status, LastDisplay, LastDisplayTime, Condition, ConditionDisplay) VALUES (@NotifyType, @DateLogged, @ExtendedType, @IPAddress, @EventType, @MessageText, @Status, @LastDisplay, @LastDisplayTime, @Condition, @ConditionDisplay)";
        internal const string res_0095 = "UPDATE THitCollectorState SET Status = 1 WHERE IPAddress = '{0}'";
        internal const string res_0097 = "SELECT IPAddress FROM THitCollectorState WHERE MessageText = @StateText";
        internal const string res_0098 = "{0} {1} {2}";

        // WMI queries and properties of the collector service.
        internal const string res_0091 = "SELECT * FROM __InstanceModificationEvent WITHIN 10 WHERE TargetInstance ISA 'Win32_Service'";
        internal const string res_0092 = "Win32_Service";
        internal const string res_0093 = "running";
        internal const string res_0096 = "SELECT Started FROM Win32_Service WHERE Name = 'HitCollector'";
        internal const string propnm_TargetInstance = "TargetInstance";
        internal const string propnm_State = "State";
        internal const string propnm_vState = "Started";
        internal const string msg1_140 = @"\\{0}\root\cimv2";

        // Texts.
        internal const string msg1_1 = "The application could not start: ";
        internal const string msg1_2 = "Inner exception: ";
        internal const string msg1_4 = "Check the appSettings of web.config and the database server.";
        internal const string msg1_6 = "The application settings are loaded.";
        internal const string msg1_10 = "The message cleanup is started.";
        internal const string msg1_39 = "Session started from {0}";
        internal const string msg1_35 = "Client host: {0}";
        internal const string msg1_21 = "Client address: {0}";
        internal const string msg1_60 = "User: {0}";
        internal const string res_0089 = "Session ended for user {0}";
        internal const string res_0090 = "The application has ended.";
        internal const string msg1_48 = "Error: ";
        internal const string msg1_49 = "Inner exception: ";
        internal const string msg1_50 = "Source: ";
        internal const string msg1_51 = "Form: ";
        internal const string msg1_52 = "Query: ";
        internal const string msg1_53 = "Target site: ";
        internal const string msg1_54 = "Stack trace: ";
        internal const string msg1_138 = "A stop was requested; the wait cycle ends.";
        internal const string msg1_145 = "The collector state change could not be stored: ";
        internal const string msg1_155 = "The collector service state could not be read: ";
        internal const string msg1_157 = "No collector service was found on ";
        internal const string msg1_158 = "The collector service could not be checked: ";
        internal const string msg1_160 = "Messages purged: ";
        internal const string msg1_161 = ", message age limit in days: ";
        internal const string msg1_167 = ", message history age limit in days: ";
        internal const string msg1_166 = "The site is stopping; the real time poll ends.";
        internal const string msg1_168 = "The message cleanup has ended.";
        internal const string msg1_169 = "A message cleanup cycle failed: ";
    }
}
