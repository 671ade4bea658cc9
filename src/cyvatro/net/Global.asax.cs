/*
 * Runs the web application's lifetime events and a background maintenance loop. Application_Start
 * fills application state from configuration and replaces the stored connection setting with the
 * string PasswordHelper reads back. It then starts a TRealTime source, whose Changed handler
 * stamps the latest change time and releases every HitRealTime request waiting on realTimeSignal.
 * Last it starts a thread running CleanupTMessages, which purges old messages and history and
 * checks the collector service over WMI, waiting 180 seconds between cycles until
 * THostingController.Stopping is set. Session and error events log the client and user through
 * BuildRequestInfo, which reads version entries written at startup.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;
using System.Security.Principal;
using System.Management;

using Microsoft.Win32;
using System.Web.SessionState;
using System.Text;
using System.DirectoryServices;
using System.Reflection;
using System.Web.UI;

namespace cyvatro.net
{
    /// <summary>
    /// The static fields are shared by every request, the TRealTime handler and the cleanup thread.
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Held for the life of the application domain; its Changed event replaces realTimeSignal.
        /// </summary>
        internal static TRealTime realTimeSource;
        /// <summary>
        /// Replaced on every change, so a HitRealTime request waits on whichever event this field
        /// holds when the request starts waiting.
        /// </summary>
        internal static ManualResetEvent realTimeSignal;
        internal static Thread cleanupThread = null;

        protected void Application_Start(object sender, EventArgs e)
        {
            String strDataSource; PasswordHelper passwordHelper;
            try
            { 
                // Registers THostingController with the hosting environment, which calls it at
                // shutdown. The wait loops here and in HitRealTime poll
                // THostingController.Stopping.
                System.Web.Hosting.HostingEnvironment.RegisterObject(new THostingController());
                Application.Add(ResourceStrings.CYVATRO_VERSION,
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                Application.Add(ResourceStrings.CYVATRO_VERSION_FULL,
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().ToString());
                Application.Add(ResourceStrings.APPCONFIG_SERVER,
                    unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_SERVER));
                Application.Add(ResourceStrings.APPCONFIG_MACHINE,
                    unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_MACHINE));
                // This stored value is replaced a few lines below by the connection string read back.
                Application.Add(ResourceStrings.APPCONFIG_CONN,
                    unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_CONN));
                Application.Add(ResourceStrings.APPCONFIG_SECURITY_DOMAIN,
                    unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_SECURITY_DOMAIN));
                Application.Add(ResourceStrings.APPCONFIG_SECURITY_GROUP,
                    unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_SECURITY_GROUP));
                Application.Add("CompanyName", unit_aspnetFunctions.GetApplicationSetting("CompanyName"));
                Application.Add("ApplicationName", unit_aspnetFunctions.GetApplicationSetting("ApplicationName"));
                Application.Add("DBVersion", unit_aspnetFunctions.GetApplicationSetting("DBVersion"));
                // The time this application domain started; it is not a per-session value.
                Application.Add("DateTimeSessionStart", DateTime.Now);
                Application.Add("MessageHistoryDays", unit_aspnetFunctions.GetApplicationSetting("MessageHistoryDays"));
                Application.Add("DefaultOSNameToMatch", unit_aspnetFunctions.GetApplicationSetting("DefaultOSNameToMatch"));
                Application.Add("DefaultUserAgent", unit_aspnetFunctions.GetApplicationSetting("DefaultUserAgent"));
                // The raw setting is read again here only to pass it through PasswordHelper.
                strDataSource = unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_CONN);
                passwordHelper = new PasswordHelper();
                // Overwrites the earlier entry under the same key with the connection string read
                // back.
                Application[ResourceStrings.APPCONFIG_CONN] = passwordHelper.ReadConnectionString(strDataSource);
                // A failure in the real-time setup stays inside this block. It stores the global
                // resource set instead of the local one, logs warning 111, and startup carries on.
                try
                {
                    
                    // Starts unsignalled, so the first HitRealTime requests wait until a change or
                    // their timeout.
                    ManualResetEvent mre = new ManualResetEvent(false);
                    realTimeSignal = mre;
                    realTimeSource = new TRealTime(GetRealTimeUrl());

                    // The handler takes Application.Lock, so its update does not interleave with
                    // other writers of application state.
                    realTimeSource.Changed += new TRealTime.ChangedEventHandler(
                        delegate(object sender1, EventArgs args1)
                        {
                            try
                            {
                                Application.Lock();
                                // Removing first leaves one entry under this key, holding the time
                                // of the latest change.
                                Application.Remove(ResourceStrings.res_HighestAlarmTimestamp);
                                Application.Add(ResourceStrings.res_HighestAlarmTimestamp, DateTime.Now);
                                // Wakes every HitRealTime request now waiting; the requests that
                                // come after wait on a new signal, so none of them clears this one.
                                ManualResetEvent signalled = realTimeSignal;
                                realTimeSignal = new ManualResetEvent(false);
                                signalled.Set();
                            }
                            finally
                            {
                                // UnLock sits in finally so a throw inside the handler never
                                // leaves application state locked.
                                Application.UnLock();
                            }
                        });

                    // Start comes after the handler is attached, so changes raised right after
                    // start already reach it.
                    realTimeSource.Start();

                    //app user defined resource
                    Application.Add(ResourceStrings.APPCONFIG_RESOURCES,
                        unit_aspnetFunctions.GetEmbeddedResource(ResourceStrings.embres_loc));

                }
                catch (Exception c)
                {
                    // Chosen only when GetRealTimeUrl, TRealTime or its start threw; the two
                    // resource sets differ only in the embedded name passed.
                    Application.Add(ResourceStrings.APPCONFIG_RESOURCES,
                        unit_aspnetFunctions.GetEmbeddedResource(ResourceStrings.embres_glb));

                    EventLog.WriteEntry(ResourceStrings._aEventLog_Source,
                        ResourceStrings.msg_StartFailed + c.Message,
                        EventLogEntryType.Warning,
                        111);
                }
                // Logged whether or not the real-time setup succeeded.
                unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                      ResourceStrings._aEventLog_Source,
                        ResourceStrings.msg_SettingsLoaded,
                        EventLogEntryType.Information,
                        0);

                // A new Thread is a foreground thread by default, and this one ends only when
                // CleanupTMessages leaves its loop.
                ThreadStart tsCleanup = new ThreadStart(CleanupTMessages);
                Thread tCleanup = new Thread(tsCleanup);
                tCleanup.Start();
                unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source, ResourceStrings._aEventLog_Source,
                        ResourceStrings.msg_CleanupStarted, EventLogEntryType.Information, 0);
            }
            catch (Exception ex)
			{
				// Any other startup failure is logged as error 95, with the inner exception when
				// there is one. The process then exits with the same code.
				if (ex.InnerException != null)
				{
					unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
							ResourceStrings._aEventLog_Source,
							ResourceStrings.msg_StartFailed + ex.Message + Environment.NewLine
							+ ResourceStrings.msg_InnerException + ex.InnerException.ToString() + Environment.NewLine
							+ ResourceStrings.msg_CheckSettings,
							EventLogEntryType.Error,
							95);

				}
				else
				{
                    unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
							ResourceStrings._aEventLog_Source,
                            ResourceStrings.msg_StartFailed + ex.Message + Environment.NewLine
							+ ResourceStrings.msg_CheckSettings,
							EventLogEntryType.Error,
							95);
				}
                // Environment.Exit ends the whole worker process, not just this application.
                Environment.Exit(95);
            }
        }

        /// <summary>
        /// Reads ConfigurationManager directly rather than application state. A missing setting
        /// makes ToString throw NullReferenceException, which in Application_Start lands in the
        /// inner catch and leads to the global resource fallback.
        /// </summary>
        internal static string GetRealTimeUrl()
        {
            string strMachine;
            string strConnSetting, strConn;
            PasswordHelper passwordHelper;

            strMachine = System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.APPCONFIG_MACHINE].ToString();

            strConnSetting = System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.APPCONFIG_CONN].ToString();
            passwordHelper = new PasswordHelper();
            strConn = passwordHelper.ReadConnectionString(strConnSetting);

            // The URL is the machine setting plus a separator resource plus the connection string
            // read back.
            strMachine = strMachine + ResourceStrings.res_Separator + strConn;
            // For example, machine "host", separator "|" and connection "c" give "host|c".
            return strMachine;
        }


        /// <summary>
        /// Logs the start of each session with the client's name from DnsQuery and seeds the
        /// per-session defaults that other pages read.
        /// </summary>
        protected void Session_Start(object sender, EventArgs e)
        {
            StringBuilder sbMessage = BuildRequestInfo();
            sbMessage.Append('\n');
            sbMessage.Append(String.Format(
               ResourceStrings.msg_SessionStarted,
               unit_aspnetFunctions.DnsQuery(Request.UserHostAddress)));
            unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                ResourceStrings._aEventLog_Source,
                sbMessage.ToString(),
                EventLogEntryType.Information,
                5);

            // Every value is stored as a string, so readers compare text such as "FALSE" or "10",
            // not booleans or numbers.
            Session.Add(ResourceStrings.APPVAR_SESS_KEY, ResourceStrings.res_SessionMarker);
            Session.Add("EditorAccessLevel", "NO");
            Session.Add("LoggedOn", "FALSE");
            Session.Add("ADMINISTRATOR", "FALSE");
            // The main page's view of the messages until the user picks another.
            Session.Add("Profile", string.Empty);
            // "*" is the starting filter; Ordering "DESC" and MessageView "Current" complete the
            // default message list.
            Session.Add("FilterString", "*");
            Session.Add("MessageView", "Current");
            Session.Add("Ordering", "DESC");
            // "3" and "10" are strings as well; a reader that needs numbers must parse them.
            Session.Add("ExpandDataGridSP", "3");
            Session.Add("MessageRowCount", "10");
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes one error-log entry with event id 100 for any unhandled exception, then moves the
        /// request to the error page.
        /// </summary>
        protected void Application_Error(Object sender, EventArgs e)
        {
            Exception ex = HttpContext.Current.Error;
            StringBuilder sbMessage = BuildRequestInfo();
            sbMessage.Append('\n');
            // When there is an inner exception, its message appears twice: once alone and once
            // inside its full ToString with stack.
            sbMessage.Append(ResourceStrings.msg_Error + ex.Message);
            if (ex.InnerException != null)
            {
                sbMessage.Append('\n');
                sbMessage.Append(ex.InnerException.Message);
                sbMessage.Append('\n');
                sbMessage.Append('\n');
                sbMessage.Append(ResourceStrings.msg_InnerException + ex.InnerException.ToString());
                sbMessage.Append('\n');
                sbMessage.Append('\n');
            }
            sbMessage.Append(ResourceStrings.msg_Source + ex.Source);
            sbMessage.Append('\n');
            // The form's field names are written to the event log without their values, which
            // can be passwords; the query values are written as they arrive.
            sbMessage.Append(ResourceStrings.msg_Form + string.Join(", ", Request.Form.AllKeys));
            sbMessage.Append('\n');
            // The query string is appended exactly as QueryString.ToString encodes it.
            sbMessage.Append(ResourceStrings.msg_Query + Request.QueryString.ToString());
            sbMessage.Append('\n');
            sbMessage.Append(ResourceStrings.msg_TargetSite + ex.TargetSite.ToString());
            sbMessage.Append('\n');
            sbMessage.Append(ResourceStrings.msg_StackTrace + ex.StackTrace);
            unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
             ResourceStrings._aEventLog_Source,
               sbMessage.ToString(),
                EventLogEntryType.Error,
               100);

            // Server.Transfer runs the error page inside the same request, so the client keeps the
            // failing URL.
            Server.Transfer(ResourceStrings.res_ErrorPage);

        }

        /// <summary>
        /// Starts with the full assembly name and the version from application state, then the
        /// client host and address, then the user name when the session holds one. Each optional
        /// part is dropped silently if reading it throws.
        /// </summary>
        internal StringBuilder BuildRequestInfo()
        {
            string strRemoteAddr, strRemoteHost;
            StringBuilder sbRequestInfo = new StringBuilder();
            sbRequestInfo.Append(Application[ResourceStrings.CYVATRO_VERSION_FULL].ToString() + Environment.NewLine +
                Application[ResourceStrings.CYVATRO_VERSION].ToString());
            sbRequestInfo.Append('\n');
            if (Request != null)
            {
                // A failing host lookup leaves out both client lines instead of failing the
                // caller.
                try
                {

                    strRemoteAddr = Request.UserHostAddress;
                    strRemoteHost = Request.UserHostName;
                    sbRequestInfo.Append(String.Format(ResourceStrings.msg_ClientHost, strRemoteHost));
                    sbRequestInfo.Append('\n');
                    sbRequestInfo.Append(String.Format(ResourceStrings.msg_ClientAddress, strRemoteAddr));
                    sbRequestInfo.Append('\n');
                }
                catch { }
            }
			// Session can throw in events that have no session state; the catch keeps the user
			// line optional.
			try
			{
				if (Session != null && Session[ResourceStrings.res_Username] != null)
				{
					sbRequestInfo.Append(
						String.Format(ResourceStrings.msg_User, Session[ResourceStrings.res_Username].ToString()));
					sbRequestInfo.Append('\n');
				}
			}
			catch { }
            return sbRequestInfo;
        }

        /// <summary>
        /// Builds its text directly rather than through BuildRequestInfo, since Session_End runs
        /// without a current request. Sessions that never stored a user name end without a log
        /// entry.
        /// </summary>
        protected void Session_End(Object sender, EventArgs e)
        {
            if (Session[ResourceStrings.res_Username] != null)
            {
                StringBuilder sbMessage = new StringBuilder();
                sbMessage.Append(String.Format(
                   ResourceStrings.msg_SessionEnded,
                   Session[ResourceStrings.res_Username].ToString()));
                unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                    ResourceStrings._aEventLog_Source,
                    sbMessage.ToString(),
                    EventLogEntryType.Information,
                    5);
            }
        }

        /// <summary>
        /// Logs one information entry when the application domain ends.
        /// </summary>
        protected void Application_End(Object sender, EventArgs e)
        {
            unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                ResourceStrings._aEventLog_Source,
                ResourceStrings.msg_ApplicationEnded,
                EventLogEntryType.Information,
                0);
        }

        /// <summary>
        /// Waittime counts seconds. For example, 180 gives up to 180 sleeps of 1000 ms, about three
        /// minutes, and the method returns within about one second of Stopping being set. Zero or a
        /// negative count returns at once.
        /// </summary>
        public static void PerformWaitCycle(int Waittime)
        {
            //wait one second for the wait cycles count down one second per cycle
            int WaitTime = 1000;

            //condense the wait cycto performing 1 second waits specified times
            for (int i = 0; i < Waittime; i++)
            {
                Thread.Sleep(WaitTime);

                if (THostingController.Stopping)
                {
                    // Each wait that notices the stop logs it once before returning.
                    unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                        ResourceStrings._aEventLog_Source,
                        ResourceStrings.msg_StopRequested,
                        EventLogEntryType.Information,
                        0);

                    return;
                }
                if (!Thread.CurrentThread.IsAlive)
                {
                    return;
                }
            }
        }


        /// <summary>
        /// Check the running state of the collector service and insert state info.
        /// </summary>
        public void CheckHitCollector(bool EventQueryBased)
        {
            string strDataSource = unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_CONN);
            PasswordHelper passwordHelper = new PasswordHelper();
            string strConn = passwordHelper.ReadConnectionString(strDataSource);


            DataAccess dataAccess = new DataAccess(strConn);
            // The Close before Open makes the open step independent of whether DataAccess already
            // opened the connection.
            dataAccess.Connection.Close();
            dataAccess.Connection.Open();
            SqlDataReader oDataReader = dataAccess.CollectorAddressCommand.ExecuteReader();
            oDataReader.Read();
            string strIPAddress = oDataReader[ResourceStrings.colnm_aThvIpAddress].ToString();

            //prevent scanning for services with ip value as empty and therefore causing wild service errors.
            if (strIPAddress == String.Empty)

                return;

            string wmiTargetClass = ResourceStrings.res_ServiceModificationQuery;
            // The scope path is res_WmiScopeFormat with the stored address in place of its first
            // placeholder.
            string strScopePath = String.Format(ResourceStrings.res_WmiScopeFormat,
                       strIPAddress);

            //scans the SC manager remotely for the service being added or started
            ManagementEventWatcher req = new ManagementEventWatcher
                (new WqlEventQuery(wmiTargetClass));
            ManagementScope scope = new ManagementScope(strScopePath);
            //query MS management framework for changes
            scope.Connect();

            //scanning scope for changes
            req.Scope = scope;
            // Each event arriving later runs OnThvChanged, which reads the address again instead
            // of reusing strIPAddress.
            req.EventArrived +=
                new EventArrivedEventHandler(this.OnThvChanged);
            // Start begins asynchronous delivery, so OnThvChanged runs on a thread other than this
            // caller's.
            req.Start();
        }

        /// <summary>
        /// Handles WMI service change events. A state other than res_Running adds a new state row;
        /// res_Running updates the existing row for this address.
        /// </summary>
        private void OnThvChanged(Object sender, EventArrivedEventArgs e)
        {
            // Every event opens its own DataAccess and reads the address again, so an address
            // changed in the database takes effect on the next event.
            try
            {
                string strDataSource = unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_CONN);
                PasswordHelper passwordHelper = new PasswordHelper();
                string strConn = passwordHelper.ReadConnectionString(strDataSource);


                DataAccess dataAccess = new DataAccess(strConn);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                SqlDataReader oDataReader = dataAccess.CollectorAddressCommand.ExecuteReader();
                oDataReader.Read();
                string strIPAddress = oDataReader[ResourceStrings.colnm_aThvIpAddress].ToString();

                //prevent scanning for services with ip value as empty and therefore causing wild service errors.
                if (strIPAddress == String.Empty)
                    return;
                // From here on the address is the DnsQuery result, and both the inserted row and
                // the update use that string.
                strIPAddress = unit_aspnetFunctions.DnsQuery(strIPAddress);
                // Only the TargetInstance property that holds an object of the service class
                // counts; every other property of the event is skipped.
                foreach (PropertyData oLoop in e.NewEvent.Properties)
                {
                    ManagementBaseObject oInst = null;
                    if ((oLoop.Value is ManagementBaseObject) &&
                       (oLoop.Name == ResourceStrings.propnm_TargetInstance) && ((oInst = oLoop.Value as ManagementBaseObject).ClassPath.ClassName == ResourceStrings.res_ServiceClass))
                    {
                        //sieze/start/stop/pause
                        string sServiceState = oInst.Properties[ResourceStrings.propnm_State].Value.ToString();
                        // The state is lowercased and trimmed before comparing, so " Running "
                        // becomes "running"; res_Running must be lowercase text for the update
                        // branch ever to run.
                        if (sServiceState.ToLower().Trim() != ResourceStrings.res_Running)
                        {
                            //insert a row
                            dataAccess.Connection.Close();
                            dataAccess.Connection.Open();
                            dataAccess.Connection.Close();
                            dataAccess.Connection.Open();
                            dataAccess.CollectorStateCommand.CommandText = ResourceStrings.res_InsertCollectorState;

                            // int.Parse followed by ToString turns resource text such as " 07"
                            // into "7". Text that is not a number throws and is logged below as
                            // warning 233.
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_NTyp,
                                    int.Parse(ThvWB.Properties.Resources.thvNotifyNewState).ToString());
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_DEle, DateTime.Now);
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_XTyp,
                                    int.Parse(ThvWB.Properties.Resources.thvNotifyNewState).ToString());
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_IAdr, strIPAddress);
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_ETyp,
                                    int.Parse(ThvWB.Properties.Resources.thvNotifyNewState).ToString());
                            // The message text and both last-display values all get par_sSZero;
                            // only the notify, type, status and condition parameters come from
                            // numeric resources.
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_MText, ResourceStrings.par_sSZero);
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_Stat, int.Parse(ThvWB.Properties.Resources.thvConditionalZeroed).ToString());
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.col_LDis, ResourceStrings.par_sSZero);
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.col_LDTm, ResourceStrings.par_sSZero);
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_Cond, int.Parse(ThvWB.Properties.Resources.thvConditionalZeroed).ToString());
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_cDis, int.Parse(ThvWB.Properties.Resources.thvConditionalZeroed).ToString());
                            dataAccess.CollectorStateCommand.ExecuteNonQuery();
                            dataAccess.Connection.Close();
                        }
                        else
                        {
                            //update a row
                            dataAccess.Connection.Close();
                            dataAccess.Connection.Open();
                            // Each single quote in the address is doubled, so a'b becomes a''b, as
                            // SQL string literals require.
                            dataAccess.CollectorStateCommand.CommandText = String.Format(ResourceStrings.res_UpdateCollectorState,
                                strIPAddress.Replace("'", "''"));
                            dataAccess.CollectorStateCommand.ExecuteNonQuery();
                            dataAccess.Connection.Close();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure drops this event and logs warning 233, so nothing is thrown back
                // into the WMI delivery thread.
                unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                     ResourceStrings._aEventLog_Source,
                     ResourceStrings.msg_StateNotStored + exc.Message,
                     EventLogEntryType.Warning,
                     233);
            }
        }

        /// <summary>
        /// Check the running state of the collector service and insert state info.
        /// </summary>
        public static void CheckHitCollector()
        {
            // Polls the collector address with a WMI query. For each returned object whose state
            // flag parses as false, it inserts a state row only when the state query finds no
            // matching row.
            try
            {
                string strDataSource = unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_CONN);
                PasswordHelper passwordHelper = new PasswordHelper();
                string strConn = passwordHelper.ReadConnectionString(strDataSource);


                DataAccess dataAccess = new DataAccess(strConn);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                SqlDataReader oDataReader = dataAccess.CollectorAddressCommand.ExecuteReader();
                oDataReader.Read();
                string strIPAddress = oDataReader[ResourceStrings.colnm_aThvIpAddress].ToString();

                //prevent scanning for services with ip value as empty and therefore causing wild service errors.
                if (strIPAddress == String.Empty)
                    return;
                ManagementScope oManagementScope = new System.Management.ManagementScope();
                // The scope uses the stored address, set before it is replaced by its DnsQuery
                // name for the rows and log text.
                oManagementScope.Path.Server = strIPAddress;

                strIPAddress = unit_aspnetFunctions.DnsQuery(strIPAddress);

                ObjectQuery oObjectQuery = new ObjectQuery
                (ResourceStrings.res_CollectorStartedQuery);
                ManagementObjectSearcher oSearcher =
                    new ManagementObjectSearcher(oManagementScope, oObjectQuery);
                // Starts true and turns false on the first object, so after the loop it is true
                // only when the query returned no objects.
                Boolean bThereWasAMonitorableServiceInstance = true;
                foreach (ManagementObject oManagementObject in oSearcher.Get())
                {
                    try
                    {
                        bThereWasAMonitorableServiceInstance = false;
                        // Boolean.Parse accepts "True" or "False" in any case; any other text
                        // throws, is logged for that object alone, and the loop goes on.
                        bool bStarted = Boolean.Parse(oManagementObject[ResourceStrings.propnm_vState].ToString());
                        if (!bStarted)
                        {
                            //insert a row
                            dataAccess.Connection.Close();
                            dataAccess.Connection.Open();
                            dataAccess.CollectorStateCommand.CommandText = ResourceStrings.res_CollectorStateQuery;
                            dataAccess.CollectorStateCommand.Parameters.Clear();

                            // The search text is res_StateTextFormat filled with the state,
                            // running and state resources in that order.
                            dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_rwVa,
                                    String.Format(ResourceStrings.res_StateTextFormat,
                                        ThvWB.Properties.Resources.thvState,
                                        ThvWB.Properties.Resources.thvRunning,
                                        ThvWB.Properties.Resources.thvState));

                            SqlDataReader oSDR = dataAccess.CollectorStateCommand.ExecuteReader(CommandBehavior.Default);
                            // The insert runs only while no row matches, so later cycles with the
                            // service still stopped add no more rows once one matches.
                            if (!oSDR.HasRows)
                            {
                                dataAccess.Connection.Close();
                                dataAccess.Connection.Open();
                                dataAccess.CollectorStateCommand.CommandText = ResourceStrings.res_InsertCollectorState;
                                dataAccess.CollectorStateCommand.Parameters.Clear();

                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_NTyp,
                                        int.Parse(ThvWB.Properties.Resources.thvNotifyNewState).ToString());
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_DEle, DateTime.Now);
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_XTyp,
                                        int.Parse(ThvWB.Properties.Resources.thvNotifyNewState).ToString());
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_IAdr, strIPAddress);
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_ETyp,
                                        int.Parse(ThvWB.Properties.Resources.thvNotifyNewState).ToString());
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_MText, ResourceStrings.par_sSZero);
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_Stat, int.Parse(ThvWB.Properties.Resources.thvConditionalZeroed).ToString());
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.col_LDis, ResourceStrings.par_sSZero);
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.col_LDTm, ResourceStrings.par_sSZero);
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_Cond, int.Parse(ThvWB.Properties.Resources.thvConditionalZeroed).ToString());
                                dataAccess.CollectorStateCommand.Parameters.AddWithValue(ResourceStrings.par_cDis, int.Parse(ThvWB.Properties.Resources.thvConditionalZeroed).ToString());
                                dataAccess.CollectorStateCommand.ExecuteNonQuery();
                            }
                            dataAccess.Connection.Close();

                        }
                    }
                    catch (Exception exState)
                    {
                        unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                             ResourceStrings._aEventLog_Source,
                             ResourceStrings.msg_ServiceStateNotRead + exState.Message,
                             EventLogEntryType.Warning,
                             233);
                    }
                }
                // Warns that the host returned no service object, naming the resolved address.
                if (bThereWasAMonitorableServiceInstance)
                {
                    unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                          ResourceStrings._aEventLog_Source,
                          ResourceStrings.msg_NoCollectorService + strIPAddress,
                          EventLogEntryType.Warning,
                          233);
                }
            }
            catch (Exception ex)
            {
                // Failures before or around the loop, such as a missing address row or a WMI
                // connect error, are logged here as warning 233.
                unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                     ResourceStrings._aEventLog_Source,
                     ResourceStrings.msg_ServiceNotChecked + ex.Message,
                     EventLogEntryType.Warning,
                     233);
            }
        }

        /// <summary>
        /// Purges messages older than the configured age, then checks the collector and waits 180
        /// seconds, cycle after cycle until stopping. A cycle that fails is logged as a warning and
        /// the next one runs after the wait.
        /// </summary>
        public static void CleanupTMessages() {
            // Only a Stopping flag or a dead thread ends the loop; an exception ends only the
            // current cycle.
            while (true)
            {
                try
                {
                    string strDataSource = unit_aspnetFunctions.GetApplicationSetting(ResourceStrings.APPCONFIG_CONN);
                    PasswordHelper passwordHelper = new PasswordHelper();
                    string strConn = passwordHelper.ReadConnectionString(strDataSource);


                    DataAccess dataAccess = new DataAccess(strConn);
                    dataAccess.Connection.Open();
                    // The setting is negated to go back in time. For example, "30" gives -30, a
                    // cutoff 30 days before now, and the log shows -30. A setting that is not a
                    // number throws, and the cycle fails into the catch.
                    int iAgeDays = int.Parse(unit_aspnetFunctions.GetApplicationSetting
                        (ResourceStrings.APPCONFIG_MAX_TMESSAGE_AGEDAY)) * -1;
                    DateTime TDAge;

                    TDAge = DateTime.Now.AddDays(iAgeDays);
                    // The purge command must define a parameter named drvo_TDAge, which this
                    // assignment fills by name.
                    dataAccess.PurgeMessagesCommand.Parameters[ResourceStrings.drvo_TDAge].Value = TDAge;
                    int iPurged = dataAccess.PurgeMessagesCommand.ExecuteNonQuery();
                    unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                            ResourceStrings._aEventLog_Source,
                           ResourceStrings.msg_MessagesPurged + iPurged.ToString() +
                                    ResourceStrings.msg_MessageAgeLimit + iAgeDays.ToString(),
                            EventLogEntryType.Information,
                            0);
                    // The connection is closed and reopened between the two purges, so the history
                    // purge gets a fresh open.
                    dataAccess.Connection.Close();
                    dataAccess.Connection.Open();
                    iAgeDays = int.Parse(unit_aspnetFunctions.GetApplicationSetting
                        (ResourceStrings.APPCONFIG_MAX_LTMESSAGE_AGEDAY)) * -1;
                    TDAge = DateTime.Now.AddDays(iAgeDays);
                    // The message history is purged with the second age setting.
                    dataAccess.PurgeHistoryCommand.Parameters[ResourceStrings.drvo_TDAge].Value = TDAge;
                    iPurged = dataAccess.PurgeHistoryCommand.ExecuteNonQuery();
                    unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                            ResourceStrings._aEventLog_Source,
                           ResourceStrings.msg_MessagesPurged + iPurged.ToString() +
                                    ResourceStrings.msg_HistoryAgeLimit + iAgeDays.ToString(),
                            EventLogEntryType.Information,
                            0);
                    dataAccess.Connection.Close();
                    // Runs only when both purges succeeded, since any throw above jumps straight
                    // to the catch.
                    CheckHitCollector();
                }
                catch (Exception ex)
                {
                    unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
                         ResourceStrings._aEventLog_Source,
                         ResourceStrings.msg_CleanupCycleFailed + ex.Message,
                         EventLogEntryType.Warning,
                         233);
                }
                // PerformWaitCycle returns early once Stopping is set, and the check below then
                // leaves the loop without another cycle.
                PerformWaitCycle(180);
                if (!Thread.CurrentThread.IsAlive || THostingController.Stopping)
                {
                    break;
                }
            }
            // Written once, after the loop has exited.
            unit_aspnetFunctions.LogEvent(ResourceStrings._aEventLog_Source,
              ResourceStrings._aEventLog_Source,
             ResourceStrings.msg_CleanupEnded,
              EventLogEntryType.Information,
              0);
        }
    }
}
