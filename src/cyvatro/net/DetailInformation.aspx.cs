/*
 * ASP.NET page that shows inventory data and live load figures for one computer whose name is held
 * in session. The first load fills the inventory and network-port fields from SQL Server. Later
 * postbacks, from buttons or an AJAX timer, gather CPU, memory, disk and network figures.
 * CollectDetails picks a route from the operating-system text: remote commands run under a service
 * account read from the database, a separate legacy query class behind a ping, or WS-Management
 * when the target answers it and otherwise performance counters and WMI under impersonation of the
 * session user. Figures are drawn as two-cell percentage bars that turn red past fixed limits. A
 * session flag marks a running collection so that refreshes cannot overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;
namespace cyvatro.net
{
    /// <summary>
    /// Its fields hold only per-request state, because ASP.NET builds a new page instance for each
    /// request. Anything that must outlive one timer tick lives in Session, in Application or in
    /// control view state, such as the logical-processor text box and the auto-refresh check box.
    /// </summary>
    public class TWebFormDetailInformation : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET fills these protected control fields from the markup controls that have the same
        /// ID, before any event handler of this class runs.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelMemoryUsage;
        protected System.Web.UI.WebControls.Panel PanelCPUUsage;
        protected System.Web.UI.WebControls.Panel PanelNetworkUsage;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.Panel Panel4;
        /// <summary>
        /// The five counters are created, sampled and closed within a single CollectDetails run on
        /// the performance-counter route. Because the page instance lives for only one request,
        /// they carry nothing from one timer tick to the next.
        /// </summary>
        private PerformanceCounter LocalPerformanceCounter;
        private PerformanceCounter LocalPerformanceCounter1;
        private PerformanceCounter LocalPerformanceCounter2;
        private PerformanceCounter LocalPerformanceCounter3;
        private PerformanceCounter LocalPerformanceCounter4;
        protected System.Web.UI.HtmlControls.HtmlForm formSystemdetails;
        protected System.Web.UI.ScriptManager ScriptManager;
        protected System.Web.UI.UpdatePanel HitUpdatePanel;
        protected System.Web.UI.WebControls.Panel Panel;
        protected System.Web.UI.WebControls.Label LabelSystem;
        protected System.Web.UI.WebControls.Label LabelDescription;
        protected System.Web.UI.WebControls.Label LabelOS;
        protected System.Web.UI.WebControls.Label LabelSP;
        protected System.Web.UI.WebControls.TextBox TextBoxSystem;
        protected System.Web.UI.WebControls.Label LabelHWtype;
        protected System.Web.UI.WebControls.TextBox TextBoxHWType;
        /// <summary>
        /// Its text survives postbacks through view state. Timer_Tick treats an empty value as a
        /// sign that processor data has not been gathered yet. CollectDetails divides the averaged
        /// CPU queue by this number when it parses to more than one.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TextBoxNrOfLogicalProcessors;
        protected System.Web.UI.WebControls.TextBox TextBoxNrOfPhysicalProcessors;
        /// <summary>
        /// Besides showing the description, its BackColor and ForeColor are copied onto table cells
        /// and text boxes as the normal colours. This resets a cell that an earlier red alarm would
        /// otherwise leave behind.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TextBoxDescription;
        protected System.Web.UI.WebControls.Label LabelSerialNumber;
        protected System.Web.UI.WebControls.TextBox TextBoxSerialNumber;
        protected System.Web.UI.WebControls.Label LabelMemory;
        protected System.Web.UI.WebControls.Label LabelNrProcesses;
        protected System.Web.UI.WebControls.TextBox TextBoxOS;
        protected System.Web.UI.WebControls.TextBox TextBoxSP;
        protected System.Web.UI.WebControls.Label LabelNetworkUtil;
        protected System.Web.UI.WebControls.TextBox TextBoxCPUQLength;
        protected System.Web.UI.WebControls.TextBox TextBoxNetworkSpeed;
        protected System.Web.UI.WebControls.Label LabelError;
        protected System.Web.UI.WebControls.Image ImageError;
        protected System.Web.UI.WebControls.Label LabelVTpDomain;
        /// <summary>
        /// Each usage table needs a row 0 with two cells. Cell 0 is the filled bar, whose Width is
        /// the percentage, and cell 1 holds the rest. The value text goes into cell 0 when usage is
        /// above 50 and into cell 1 otherwise.
        /// </summary>
        protected System.Web.UI.WebControls.Table TableMemoryUsage;
        protected System.Web.UI.WebControls.Table TableCPUUsage;
        /// <summary>
        /// Gets one row per network adapter shown. Rows beyond those in the markup are added on
        /// demand and copy the colours of row 0's bar cell.
        /// </summary>
        protected System.Web.UI.WebControls.Table TableNetworkUsage;
        protected System.Web.UI.WebControls.TextBox TextBoxTotalMemory;
        /// <summary>
        /// Gates collection. ButtonRefresh_Click collects only while it is checked, CollectWMIInfo
        /// stops its queries as soon as it is cleared, and every error path clears it.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox CheckBoxAutoRefresh;
        protected System.Web.UI.WebControls.Label LabelAvgDiskQLength;
        protected System.Web.UI.WebControls.Panel PanelDiskQLength;
        /// <summary>
        /// One row is appended per volume during CollectDetails, with the volume name in cell 0 and
        /// the averaged queue length in cell 1.
        /// </summary>
        protected System.Web.UI.WebControls.Table TableDiskQLength;
        protected System.Web.UI.WebControls.Label LabelDiskSpace;
        protected System.Web.UI.WebControls.Panel PanelDiskSpace;
        /// <summary>
        /// One row is appended per volume: the name in cell 0, and in cell 1 the free space in MB
        /// or GB, coloured red under 500 MB.
        /// </summary>
        protected System.Web.UI.WebControls.Table TableDiskSpace;
        protected System.Web.UI.WebControls.TextBox TextBoxNWVLAN;
        protected System.Web.UI.WebControls.Label LabelUpTime;
        protected System.Web.UI.WebControls.TextBox TextBoxSystemStarted;
        protected System.Web.UI.WebControls.Label LabelDevicename;
        protected System.Web.UI.WebControls.TextBox TextBoxNWDevice;
        protected System.Web.UI.WebControls.Label LabelVLan;
        protected System.Web.UI.WebControls.TextBox TextBoxNWvtpDomain;
        protected System.Web.UI.WebControls.TextBox TextBoxNWPort;
        protected System.Web.UI.WebControls.Label LabelPort1;
        /// <summary>
        /// Ticks post back to Timer_Tick, which sets the interval to 15000 ms. DisableAutoRefresh,
        /// ButtonClose_Click and clearing the auto-refresh box all switch it off.
        /// </summary>
        protected System.Web.UI.Timer Timer;
        protected System.Web.UI.WebControls.Label LabelTitle;
        protected System.Web.UI.WebControls.Button ButtonManageComputer;
        protected System.Web.UI.WebControls.Button ButtonClose;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected System.Web.UI.WebControls.Button ButtonRefresh;
        protected System.Web.UI.WebControls.Button ButtonCollectWMIINfo;
        protected System.Web.UI.WebControls.Button ButtonRDP;
        protected System.Web.UI.WebControls.Button ButtonBMC;
        protected System.Web.UI.WebControls.Button ButtonHistory;
        protected HitWaitControl.HitWaitBox HitWaitBox1;

        /// <summary>
        /// Attaches Page_Load to the Load event. OnInit calls it once per page instance, so each
        /// request registers the handler a single time.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            // In design mode the Load handler is not wired, and base.OnInit is not called either,
            // because both calls sit inside this test.
            if (!this.DesignMode)
            {
                InitializeComponent();
                base.OnInit(e);
            }
        }

        /// <summary>
        /// Returns a sorted copy and leaves the caller's array in its original order.
        /// CollectDetails uses it to list disk instances alphabetically.
        /// </summary>
        public static string[] SortArray(string[] array)
        {
            string[] arrayTempSort;

            // Clone makes a shallow copy of the string references. A null array throws
            // NullReferenceException here before any sorting takes place.
            arrayTempSort = (string[])array.Clone();
            // Array.Sort on strings uses the default comparer, which compares by the current
            // culture, so the order of names that differ in case or accents follows the server's
            // culture.
            Array.Sort(arrayTempSort);

            return arrayTempSort;
        }


        /// <summary>
        /// Sends one ICMP echo request and reports whether it succeeded. Page_Load uses it to
        /// decide whether the board-controller button is enabled, and the legacy route uses it to
        /// refuse unreachable hosts.
        /// </summary>
        private bool PingMe(string host)
        {
            // Timeout in milliseconds. A host that answers after more than 200 ms counts as
            // unreachable, just like one that does not answer at all.
            int PingTimeout = 200;
            bool NetworkIsPingAble = false;

            Ping myPing = new Ping();
            try
            {
                PingReply objPingReply = myPing.Send(host, PingTimeout);
                if (objPingReply.Status == IPStatus.Success)
                    NetworkIsPingAble = true;
            }
            catch
            {
                // Ping throws for unknown host names and similar failures. These are folded into
                // false, so callers only ever see reachable or not reachable, never an exception.
                NetworkIsPingAble = false;
            }

            return NetworkIsPingAble;
        }

        /// <summary>
        /// Impersonates the session user in the given domain and, for remote targets only, puts the
        /// same account on the searcher's connection options. It is called before each WMI query
        /// and again when the fallback domain is tried.
        /// </summary>
        private void SetSearcherCredentials(ManagementObjectSearcher objSearcher, string strDomain)
        {
            // A session entry read under a decoded key supplies the user name. A missing entry
            // makes ToString throw NullReferenceException, which the caller's catch then reports.
            string strUser = Session[StringDecoder.DecodeString(-1874475280)].ToString();
            // The session keeps the password encrypted.
            string strPassword = new PasswordHelper().DecryptString(Session[StringDecoder.DecodeString(-1874469398)].ToString());

            // Credentials are attached only when ImpersonateUser returns true. If impersonation
            // fails, the searcher connects with whatever identity the thread already has.
            if (unit_aspnetFunctions.ImpersonateUser(strDomain, strUser, strPassword))
            {
                // This is a case-insensitive substring test. For example, a system text of
                // 'srv01.example' contains the machine name 'srv01' and counts as local. WMI
                // rejects explicit user credentials on local connections, so none are set in that
                // case.
                if (!TextBoxSystem.Text.ToLower().Contains(Environment.MachineName.ToLower()))
                {
                    objSearcher.Scope.Options.Username = strDomain + '\\' + Session[StringDecoder.DecodeString(-1874475280)].ToString();
                    objSearcher.Scope.Options.Password = strPassword;
                }
            }
        }

        /// <summary>
        /// Gathers the hardware type and the processor counts for the target. It returns through
        /// the ref argument the domain that finally worked, and the caller stores it in session.
        /// The route depends on whether the target answers WS-Management; otherwise it uses DCOM
        /// WMI queries after a ServerLogon call.
        /// </summary>
        private void CollectWMIInfo(ref string hardwareVendor)
        {
            string strPassword = new PasswordHelper().DecryptString(Session[StringDecoder.DecodeString(-1874469398)].ToString());
            // Session["hardwareVendor"] is passed where ImpersonateUser takes the domain. The
            // impersonation stays in force until UndoImpersonation runs at the end of this method
            // or in the caller's finally block.
            unit_aspnetFunctions.ImpersonateUser(Session["hardwareVendor"].ToString(), Session[StringDecoder.DecodeString(-1874475280)].ToString(), strPassword);

            // The WS-Management session is built from the system text box as target, an account
            // written as the session domain value, a backslash and the session user, and the
            // decrypted password.
            WsManSession objWsManSession = new WsManSession(TextBoxSystem.Text,
                Session["hardwareVendor"].ToString() + '\\' + Session[StringDecoder.DecodeString(-1874475280)].ToString(),
                strPassword);

            string strIdentity = string.Empty;
            // The boolean result picks the route. False leads to DCOM WMI queries, and true leads
            // to WS-Management enumerations. The identity text that comes back is not used
            // afterwards.
            bool wsManAvailable = objWsManSession.TryIdentify(out strIdentity);

            if (!wsManAvailable)
            {
                // Disposed right away on this branch, because only the WS-Management branch below
                // reads through the session.
                objWsManSession.Dispose();

                try
                {
                    // If the logon throws, the error is shown, auto-refresh is cleared and the
                    // session busy flag is reset before the method returns. No WMI query is made
                    // after that.
                    ServerLogon.Logon(TextBoxSystem.Text, false);
                }
                catch (Exception errP)
                {
                    LabelError.Text = "ERROR : " + errP.Message;
                    LabelError.Attributes.Add("Style", "color:Maroon");

                    LabelError.Visible = true;
                    ImageError.Visible = false;

                    CheckBoxAutoRefresh.Checked = false;
                    // Sets the decoded session flag back to its idle value. ButtonRefresh_Click
                    // compares this flag with the busy value before it starts a new collection.
                    Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                    return;
                }

                // The first decoded query supplies the hardware type. Its searcher must have its
                // authentication level, its server and any credentials set before Get is called.
                ObjectQuery objQuery = new ObjectQuery(StringDecoder.DecodeString(-1874470893));
                ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(objQuery);
                // PacketPrivacy makes DCOM authenticate, sign and encrypt every packet of this WMI
                // connection.
                objSearcher.Scope.Options.Authentication = AuthenticationLevel.PacketPrivacy;
                // The server comes from the session's selected computer name, while the
                // WS-Management session and ServerLogon above used the system text box.
                objSearcher.Scope.Path.Server = Session["SelectedComputerName"].ToString();

                // The session's domain value is copied into the ref argument first. The retry in
                // the catch below may replace it with the domain from application settings.
                hardwareVendor = Session["hardwareVendor"].ToString();
                SetSearcherCredentials(objSearcher, hardwareVendor);

                try
                {
                    // These checks sit around every blocking step. Clearing auto-refresh stops
                    // work quietly, and a disconnected browser also clears the box and ends the
                    // request through Response.End.
                    if (!CheckBoxAutoRefresh.Checked)
                        return;

                    if (!Response.IsClientConnected)
                    {
                        CheckBoxAutoRefresh.Checked = false;
                        Response.End();
                        return;
                    }

                    // Get runs the query against the remote namespace. If several objects come
                    // back, TextBoxHWType ends up with the last one's value.
                    foreach (ManagementObject objSystem in objSearcher.Get())
                    {
                        TextBoxHWType.Text = objSystem[StringDecoder.DecodeString(-1874470429)].ToString();

                        if (!CheckBoxAutoRefresh.Checked)
                            return;

                        if (!Response.IsClientConnected)
                        {
                            CheckBoxAutoRefresh.Checked = false;
                            Response.End();
                            return;
                        }
                    }
                }
                catch (Exception errWmi)
                {
                    // An error is retried only when its upper-cased message contains the decoded
                    // marker text. Every other error is rethrown and reported by
                    // ButtonCollectWMIINfo_Click.
                    if (errWmi.Message.ToUpper(CultureInfo.InvariantCulture).IndexOf(StringDecoder.DecodeString(-1874470764)) == -1)
                        throw;

                    unit_aspnetFunctions.UndoImpersonation();
                    // The retry drops the current impersonation, takes the domain from a decoded
                    // application setting and impersonates again through SetSearcherCredentials.
                    // It then runs the same searcher once more, and a failure here propagates to
                    // the caller.
                    hardwareVendor = unit_aspnetFunctions.GetApplicationSetting(StringDecoder.DecodeString(-1874470781));
                    SetSearcherCredentials(objSearcher, hardwareVendor);

                    foreach (ManagementObject objSystem in objSearcher.Get())
                    {
                        TextBoxHWType.Text = objSystem[StringDecoder.DecodeString(-1874470429)].ToString();
                    }
                }

                int intLogicalProcessors = 0;
                int intPhysicalProcessors = 0;
                // Collects distinct values of the decoded property. Their count becomes the
                // physical processor figure.
                ArrayList arrListSockets = new ArrayList();

                // A new searcher needs its own server, authentication level and credentials,
                // because none of them carry over from the first searcher.
                objQuery = new ObjectQuery(StringDecoder.DecodeString(-1874470442));
                objSearcher = new ManagementObjectSearcher(objQuery);
                objSearcher.Scope.Path.Server = Session["SelectedComputerName"].ToString();
                objSearcher.Scope.Options.Authentication = AuthenticationLevel.PacketPrivacy;
                SetSearcherCredentials(objSearcher, hardwareVendor);

                if (!CheckBoxAutoRefresh.Checked)
                    return;

                if (!Response.IsClientConnected)
                {
                    CheckBoxAutoRefresh.Checked = false;
                    Response.End();
                    return;
                }

                foreach (ManagementObject objProcessor in objSearcher.Get())
                {
                    try
                    {
                        if (!CheckBoxAutoRefresh.Checked)
                            return;

                        if (!Response.IsClientConnected)
                        {
                            CheckBoxAutoRefresh.Checked = false;
                            Response.End();
                            return;
                        }

                        // Each returned object counts as one logical processor, and its decoded
                        // property value, held in strSocket, is added once to the list. For
                        // example, four objects reporting two distinct values give 4 logical and 2
                        // physical. An object whose read throws is skipped without being counted.
                        intLogicalProcessors++;
                        string strSocket = objProcessor[StringDecoder.DecodeString(-1874470478)].ToString();
                        if (!arrListSockets.Contains(strSocket))
                            arrListSockets.Add(strSocket);
                    }
                    catch { }
                }

                intPhysicalProcessors = arrListSockets.Count;
                TextBoxNrOfLogicalProcessors.Text = intLogicalProcessors.ToString();
                TextBoxNrOfPhysicalProcessors.Text = intPhysicalProcessors.ToString();
            }
            else
            {
                // WS-Management route. Each enumeration in the decoded namespace asks for up to 99
                // results, but only the first result string is read.
                List<string> listResults = null;
                string strNamespace = StringDecoder.DecodeString(-1874470620);
                string strQuery = StringDecoder.DecodeString(-1874470893);

                // An empty result list makes listResults[0] throw ArgumentOutOfRangeException,
                // which the caller's catch reports.
                objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());
                string strHardwareType = WsManSession.ExtractValue(listResults[0], StringDecoder.DecodeString(-1874471251)).ToString();
                TextBoxHWType.Text = strHardwareType;
                listResults.Clear();

                strQuery = StringDecoder.DecodeString(-1874470442);
                objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());
                // This route sets only the logical count, so the physical processor box keeps the
                // value loaded from the database.
                string strLogicalProcessors = WsManSession.ExtractValue(listResults[0], StringDecoder.DecodeString(-1874478154)).ToString();
                TextBoxNrOfLogicalProcessors.Text = strLogicalProcessors;
            }

            // Reached only when no early return happened. The caller's finally block also calls
            // UndoImpersonation, so here the call may run twice.
            unit_aspnetFunctions.UndoImpersonation();
        }


        /// <summary>
        /// Gathers live figures for the selected system and writes them into the usage tables and
        /// text boxes. It is called only from ButtonRefresh_Click after the busy flag has been set.
        /// It chooses one of three routes from the OS text, and each route returns or falls through
        /// to the final reset of the busy flag. Errors are shown in LabelError rather than thrown.
        /// </summary>
        private void CollectDetails()
        {
            double dblUsage = 0;

            try
            {
                // First route: the OS text contains the first decoded marker or 'ubuntu'. The
                // single | operator evaluates both Contains calls even when the first already
                // matched.
                if (TextBoxOS.Text.ToLower().Contains(StringDecoder.DecodeString(-1874478695)) | TextBoxOS.Text.ToLower().Contains("ubuntu"))
                {
                    try
                    {
                        // The connection string comes from a decoded Application entry. Calling
                        // Close before Open lets Open succeed even if the connection was left
                        // open, since Open on an open SqlConnection throws.
                        DataAccess objDataAccess = new DataAccess(Application[StringDecoder.DecodeString(-1874466795)].ToString());
                        objDataAccess.Connection.Close();
                        objDataAccess.Connection.Open();

                        // With CloseConnection, closing the reader also closes the connection, so
                        // no explicit Close is needed afterwards.
                        SqlDataReader objSqlDataReader = objDataAccess.ServiceAccountCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read. If there is no row, the column indexer below
                        // throws and the catch at the end of this route shows the error.
                        objSqlDataReader.Read();

                        string strServiceAccount = objSqlDataReader[StringDecoder.DecodeString(-1874475280)].ToString();
                        string strServiceAccountPassword = objSqlDataReader[StringDecoder.DecodeString(-1874469398)].ToString();
                        objSqlDataReader.Close();

                        PasswordHelper objPasswordHelper = new PasswordHelper();
                        string strPassword = objPasswordHelper.DecryptString(strServiceAccountPassword);

                        string strSystemdescription = string.Empty;
                        string strPercentAvailable = string.Empty;
                        string strTotalPhys = string.Empty;

                        // Every RemoteShell.Execute call passes the target, the service account,
                        // the decrypted password, a command argument and 2000, and the text of the
                        // returned builder is parsed. The output of this first call later becomes
                        // the CPU figure.
                        StringBuilder sb = RemoteShell.Execute(TextBoxSystem.Text, strServiceAccount, strPassword, StringDecoder.DecodeString(-1874478715), 2000);

                        // Both markers must be present. Otherwise strSystemdescription stays
                        // empty, and the Double.Parse of it further down throws, so the route ends
                        // in its catch.
                        if (sb.ToString().ToLower().Contains(StringDecoder.DecodeString(-1874478726)) && sb.ToString().ToLower().Contains(StringDecoder.DecodeString(-1874478743)))
                        {
                            strSystemdescription = sb.ToString();
                            // Skips eight characters from the start of the first marker. It then
                            // keeps text starting one character in, up to the index of the second
                            // marker, and removes line breaks and that marker.
                            strSystemdescription = strSystemdescription.Substring(strSystemdescription.IndexOf(StringDecoder.DecodeString(-1874478726)) + 8);
                            strSystemdescription = strSystemdescription.Substring(1, strSystemdescription.IndexOf(StringDecoder.DecodeString(-1874478743)));
                            strSystemdescription = strSystemdescription.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(StringDecoder.DecodeString(-1874478743), string.Empty);
                        }

                        sb.Clear();
                        sb.Clear();

                        // The output must be a plain number. Dividing by 1024 rescales it, so that
                        // 8388608 becomes 8192, which is then formatted with a decoded format and
                        // stripped of line breaks.
                        sb = RemoteShell.Execute(TextBoxSystem.Text, strServiceAccount, strPassword, "1000", 2000);
                        Decimal decTotalPhys = Decimal.Parse(sb.ToString()) / new decimal(1024);
                        strTotalPhys = decTotalPhys.ToString(StringDecoder.DecodeString(-1874470100));
                        strTotalPhys = strTotalPhys.Replace("\r", string.Empty).Replace("\n", string.Empty);

                        sb.Clear();
                        sb = RemoteShell.Execute(TextBoxSystem.Text, strServiceAccount, strPassword, "1040", 2000);

                        Decimal decAvailPhys = Decimal.Parse(sb.ToString()) / new decimal(1024);
                        // Percent available is available divided by total, times 100. For example,
                        // 2048 / 8192 * 100 gives 25. A total of zero throws
                        // DivideByZeroException, which the route's catch reports.
                        Decimal decPercentAvailable = (decAvailPhys / decTotalPhys) * 100;
                        strPercentAvailable = decPercentAvailable.ToString(StringDecoder.DecodeString(-1874470100));

                        sb.Clear();
                        sb = RemoteShell.Execute(TextBoxSystem.Text, strServiceAccount, strPassword, "2008", 2000);

                        // The command output goes into the speed box as it is, with only line
                        // breaks and the decoded marker removed.
                        TextBoxNetworkSpeed.Text = sb.ToString().Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(StringDecoder.DecodeString(-1874478743), string.Empty);

                        sb.Clear();
                        sb = RemoteShell.Execute(TextBoxSystem.Text, strServiceAccount, strPassword, StringDecoder.DecodeString(-1874478715), 2000);

                        // The same command as the first call is run again, and the uptime text is
                        // cut out from between 'running time' and 'php version'.
                        if (sb.ToString().ToLower().Contains("running time") && sb.ToString().ToLower().Contains("php version"))
                        {
                            string LocalSystemStarted = sb.ToString().Replace("\r", string.Empty).Replace("\n", string.Empty);

                            // The cut begins two characters after the start of 'running time' and
                            // ends two characters before 'php version', on the lower-cased text.
                            LocalSystemStarted = LocalSystemStarted.ToLower().Substring(LocalSystemStarted.IndexOf("running time") + 2);
                            LocalSystemStarted = LocalSystemStarted.Substring(0, LocalSystemStarted.IndexOf("php version") - 2);

                            TextBoxSystemStarted.Text = "Percentage of processor activity over last 10 runs: " + LocalSystemStarted;

                        }
                        else
                        {
                            // When either phrase is missing, decoded text is shown instead of an
                            // uptime.
                            TextBoxSystemStarted.Text = StringDecoder.DecodeString(-1874475535);
                        }

                        sb.Clear();
                        sb = RemoteShell.Execute(TextBoxSystem.Text, strServiceAccount, strPassword, "-not_use_spaces;1020", 2000);

                        string strDiskSpaceDetails = sb.ToString();
                        // The output is split into lines on a decoded separator, and empty entries
                        // are dropped. The loop starts at index 1, so the first line is never read
                        // as a volume.
                        List<string> listLinesDiskSpaceDetails = new List<string>(strDiskSpaceDetails.Split(new string[] { StringDecoder.DecodeString(-1874468822) }, StringSplitOptions.RemoveEmptyEntries));

                        List<string> listVolumeNames = new List<string>();
                        for (int i = 1; i <= listLinesDiskSpaceDetails.Count - 1; ++i)
                        {
                            // Each line is split into fields. Field 0 is the volume name, field 3
                            // the free size, and field 5 a path whose text after the last
                            // backslash becomes the label. A line with fewer than six fields
                            // throws ArgumentOutOfRangeException.
                            List<string> localArray = new List<string>(listLinesDiskSpaceDetails[i].Split(new string[] { StringDecoder.DecodeString(-1874466948) }, StringSplitOptions.RemoveEmptyEntries));
                            string strVolumeName = localArray[0].ToString();

                            // When a volume name appears on several lines, only its first line
                            // produces a row.
                            if (!listVolumeNames.Contains(strVolumeName))
                            {
                                string volumeLabel = string.Empty;
                                if (localArray[5].Length > 1)
                                {
                                    volumeLabel = localArray[5].ToString().Substring(localArray[5].ToString().LastIndexOf("\\") + 1);
                                }
                                Decimal decVolumeFreeSize = Decimal.Parse(localArray[3].ToString());

                                TableRow r = new TableRow();

                                TableCell cellVolumeName = new TableCell();
                                TableCell cellVolumeFreeSpace = new TableCell();
                                r.Cells.Add(cellVolumeName);
                                r.Cells.Add(cellVolumeFreeSpace);

                                TableDiskSpace.Rows.Add(r);

                                if (!string.IsNullOrEmpty(volumeLabel))
                                    cellVolumeName.Text = "Volumename: " + strVolumeName + " (" + volumeLabel + ")";
                                else cellVolumeName.Text = "Volumename: " + strVolumeName;
                                // A free size over 1024 is divided by 1024 and shown as GB; for
                                // example, 40960 shows as 40 GB. Smaller values show as MB and
                                // turn red under 500, so 300 shows as 300 MB in red.
                                if (decVolumeFreeSize > 1024)
                                {
                                    decVolumeFreeSize = decVolumeFreeSize / new decimal(1024);
                                    cellVolumeFreeSpace.Text = decVolumeFreeSize.ToString(StringDecoder.DecodeString(-1874479434)) + "GB";

                                    cellVolumeFreeSpace.BackColor = TextBoxDescription.BackColor;
                                    cellVolumeFreeSpace.ForeColor = TextBoxDescription.ForeColor;
                                }
                                else
                                {
                                    cellVolumeFreeSpace.Text = decVolumeFreeSize.ToString(StringDecoder.DecodeString(-1874479434)) + "MB";
                                    if (decVolumeFreeSize < 500)
                                    {
                                        cellVolumeFreeSpace.BackColor = Color.Red;
                                        cellVolumeFreeSpace.ForeColor = Color.White;
                                    }
                                }

                                listVolumeNames.Add(strVolumeName);
                            }
                        }

                        // Get CPU Usage
                        Double dblCPUusage = Double.Parse(strSystemdescription) / 2;


                        // The CPU figure is half the number parsed from the first command's
                        // output. For example, 130 gives 65, which is above 50, so the text goes
                        // in the bar cell, and above 90 the bar would also turn red.
                        if (dblCPUusage > 50)
                        {
                            TableCPUUsage.Rows[0].Cells[1].Text = string.Empty;
                            TableCPUUsage.Rows[0].Cells[0].Text = dblCPUusage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                            if (dblCPUusage > 90)
                            {
                                TableCPUUsage.Rows[0].Cells[0].BackColor = Color.Red;
                                TableCPUUsage.Rows[0].Cells[0].ForeColor = Color.White;
                            }
                        }
                        else
                        {

                            TableCPUUsage.Rows[0].Cells[0].Text = string.Empty;
                            TableCPUUsage.Rows[0].Cells[1].Text = dblCPUusage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                            TableCPUUsage.Rows[0].Cells[1].BackColor = TextBoxDescription.BackColor;
                            TableCPUUsage.Rows[0].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                        }


                        // The 0.5 floor keeps the bar cell a visible width when usage is near
                        // zero. The text set above still shows the true value.
                        if (dblCPUusage <= 0.5)
                            dblCPUusage = 0.5;

                        TableCPUUsage.Rows[0].Cells[0].Width = new Unit(dblCPUusage.ToString(StringDecoder.DecodeString(-1874479472), CultureInfo.CurrentCulture) + '%');
                        // This route has no CPU queue figure, so the queue box gets decoded text.
                        TextBoxCPUQLength.Text = StringDecoder.DecodeString(-1874475535);

                        // Get Memory Usage: the part of the memory that is not available
                        Double dblMemoryUsage = 100 - Double.Parse(strPercentAvailable);
                        // Memory usage is 100 minus the percent available. For example, 25%
                        // available gives 75, which is above 50, so the text goes in the bar cell.
                        // Above 90 the bar cell turns red.
                        if (dblMemoryUsage > 50)
                        {
                            TableMemoryUsage.Rows[0].Cells[1].Text = string.Empty;
                            if (dblMemoryUsage > 90)
                            {
                                TableMemoryUsage.Rows[0].Cells[0].BackColor = Color.Red;
                                TableMemoryUsage.Rows[0].Cells[0].ForeColor = Color.White;
                            }
                            TableMemoryUsage.Rows[0].Cells[0].Text = dblMemoryUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                        }
                        else
                        {
                            TableMemoryUsage.Rows[0].Cells[0].Text = string.Empty;
                            TableMemoryUsage.Rows[0].Cells[1].Text = dblMemoryUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                            TableMemoryUsage.Rows[0].Cells[1].BackColor = TextBoxDescription.BackColor;
                            TableMemoryUsage.Rows[0].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                        }

                        if (dblMemoryUsage <= 0.5)
                            dblMemoryUsage = 0.5;

                        TableMemoryUsage.Rows[0].Cells[0].Width = new Unit(dblMemoryUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%');

                        TextBoxTotalMemory.Text = strTotalPhys;

                        // The managing and remote-session buttons are disabled for systems on this
                        // route.
                        ButtonManageComputer.Enabled = false;
                        ButtonRDP.Enabled = false;

                        // On success the busy flag is reset and the method returns here, so the
                        // other two routes never run.
                        Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                        return;
                    }
                    catch (Exception errP)
                    {
                        // Any failure on this route is shown with its message, and auto-refresh is
                        // cleared. The flag reset keeps ButtonRefresh_Click from treating the
                        // collection as still running.
                        LabelError.Text = "ERROR : " + errP.Message;
                        LabelError.Attributes.Add("Style", "color:Maroon");

                        LabelError.Visible = true;
                        ImageError.Visible = false;

                        CheckBoxAutoRefresh.Checked = false;
                        Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                        return;
                    }
                }

                // Second route: the OS text contains the second decoded marker. Every figure comes
                // from LegacyServerInfoQuery, and the route ends at the return below.
                if (TextBoxOS.Text.ToLower(CultureInfo.InvariantCulture).Contains(StringDecoder.DecodeString(-1874478658)))
                {
                    try
                    {
                        // An unreachable host stops the route with a decoded message before any
                        // database or query work is done.
                        if (!PingMe(TextBoxSystem.Text))
                        {
                            LabelError.Text = StringDecoder.DecodeString(-1874479477);
                            LabelError.Attributes.Add("Style", "color:Maroon");

                            LabelError.Visible = true;
                            ImageError.Visible = false;

                            CheckBoxAutoRefresh.Checked = false;
                            Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                            return;
                        }

                        DataAccess objDataAccess = new DataAccess(Application[StringDecoder.DecodeString(-1874466795)].ToString());
                        objDataAccess.Connection.Close();
                        objDataAccess.Connection.Open();

                        // The reader is opened without CloseConnection, which is why the
                        // connection is closed explicitly right after the reader.
                        SqlDataReader objSqlDataReader = objDataAccess.ServiceAccountCommand.ExecuteReader();

                        objSqlDataReader.Read();
                        string strServiceAccount = objSqlDataReader[StringDecoder.DecodeString(-1874475280)].ToString();
                        string strServiceAccountPassword = objSqlDataReader[StringDecoder.DecodeString(-1874469398)].ToString();
                        objSqlDataReader.Close();
                        objDataAccess.Connection.Close();

                        LegacyServerInfoQuery objLegacyServerInfoQuery = new LegacyServerInfoQuery();
                        ArrayList arrLogicalvolumes = new ArrayList();
                        string strCpuUsage = string.Empty;
                        string strMemoryUsage = string.Empty;
                        string strSystemContact = string.Empty;
                        string strSystemLocation = string.Empty;
                        string strSystemManufacturer = string.Empty;
                        string strTotalMemory = string.Empty;
                        string strSystemOs = string.Empty;
                        string strSystemdescription = string.Empty;
                        int intNetworkSpeed = 0;
                        DateTime dtLastRestarted = DateTime.MinValue;

                        try
                        {
                            // The password is passed as stored, without decrypting it. All the
                            // figures come back through out parameters.
                            objLegacyServerInfoQuery.GetSystemInfo(TextBoxSystem.Text, strServiceAccount, strServiceAccountPassword, out strSystemdescription, out strSystemContact,
                                out strSystemLocation, out strSystemManufacturer, out strTotalMemory, out strSystemOs,
                                out arrLogicalvolumes, out strCpuUsage, out strMemoryUsage, out dtLastRestarted, out intNetworkSpeed);
                        }
                        catch (Exception errQuery)
                        {
                            // A query failure shows the exception Source with a decoded prefix,
                            // and execution then continues with whatever values were set before
                            // the failure.
                            LabelError.Text = StringDecoder.DecodeString(-1874479587) + errQuery.Source;
                            LabelError.Attributes.Add("Style", "color:Maroon");

                            LabelError.Visible = true;
                            ImageError.Visible = false;

                            CheckBoxAutoRefresh.Checked = false;
                            Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                        }

                        // Get CPU Usage
                        dblUsage = double.Parse(strCpuUsage);

                        // The CPU figure is already a percentage. As on the other routes, above 50
                        // the text goes in the bar cell, above 90 the cell turns red, and
                        // otherwise the text sits in cell 1 with normal colours.
                        if (dblUsage > 50)
                        {
                            TableCPUUsage.Rows[0].Cells[1].Text = string.Empty;
                            TableCPUUsage.Rows[0].Cells[0].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                            if (dblUsage > 90)
                            {
                                TableCPUUsage.Rows[0].Cells[0].BackColor = Color.Red;
                                TableCPUUsage.Rows[0].Cells[0].ForeColor = Color.White;
                            }
                        }
                        else
                        {

                            TableCPUUsage.Rows[0].Cells[0].Text = string.Empty;
                            TableCPUUsage.Rows[0].Cells[1].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                            TableCPUUsage.Rows[0].Cells[1].BackColor = TextBoxDescription.BackColor;
                            TableCPUUsage.Rows[0].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                        }


                        if (dblUsage <= 0.5)
                            dblUsage = 0.5;

                        TableCPUUsage.Rows[0].Cells[0].Width = new Unit(dblUsage.ToString(StringDecoder.DecodeString(-1874479472), CultureInfo.CurrentCulture) + '%');
                        TextBoxCPUQLength.Text = StringDecoder.DecodeString(-1874475535);

                        // Get Memory Usage
                        dblUsage = double.Parse(strMemoryUsage);

                        // The memory figure from the query is also used directly as a percentage,
                        // with the same 50 and 90 limits and the same 0.5 width floor.
                        if (dblUsage > 50)
                        {
                            TableMemoryUsage.Rows[0].Cells[1].Text = string.Empty;
                            if (dblUsage > 90)
                            {
                                TableMemoryUsage.Rows[0].Cells[0].BackColor = Color.Red;
                                TableMemoryUsage.Rows[0].Cells[0].ForeColor = Color.White;
                            }
                            TableMemoryUsage.Rows[0].Cells[0].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                        }
                        else
                        {
                            TableMemoryUsage.Rows[0].Cells[0].Text = string.Empty;
                            TableMemoryUsage.Rows[0].Cells[1].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                            TableMemoryUsage.Rows[0].Cells[1].BackColor = TextBoxDescription.BackColor;
                            TableMemoryUsage.Rows[0].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                        }

                        if (dblUsage <= 0.5)
                            dblUsage = 0.5;

                        TableMemoryUsage.Rows[0].Cells[0].Width = new Unit(dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%');

                        // The total memory text is shown as the query returned it, with no
                        // scaling.
                        TextBoxTotalMemory.Text = strTotalMemory;

                        // This route gives no network load. Decoded text goes in cell 1, and the
                        // bar cell is set to 0% width.
                        TableNetworkUsage.Rows[0].Cells[1].Text = StringDecoder.DecodeString(-1874475535);
                        TableNetworkUsage.Rows[0].Cells[0].Width = new Unit("0%");

                        // The speed is the query's integer with 'MB' appended; for example, 100
                        // becomes '100MB'.
                        TextBoxNetworkSpeed.Text = intNetworkSpeed.ToString() + "MB";

                        for (int inttempLogicalVolume = 0; inttempLogicalVolume < arrLogicalvolumes.Count; inttempLogicalVolume++)
                        {
                            TableRow r = new TableRow();

                            TableCell cellVolumeName = new TableCell();
                            TableCell cellVolumeFreeSpace = new TableCell();
                            r.Cells.Add(cellVolumeName);
                            r.Cells.Add(cellVolumeFreeSpace);

                            TableDiskSpace.Rows.Add(r);


                            // Each entry reads as a name, a decoded separator and a free value.
                            // The name ends at the first separator, and removing the name plus
                            // separator leaves the free value.
                            string strVolumeName = arrLogicalvolumes[inttempLogicalVolume].ToString().Substring(0, arrLogicalvolumes[inttempLogicalVolume].ToString().IndexOf(StringDecoder.DecodeString(-1874478743)));
                            string strVolumeFreeSpace = arrLogicalvolumes[inttempLogicalVolume].ToString().Replace(strVolumeName + StringDecoder.DecodeString(-1874478743),
                                string.Empty);

                            // The free value is multiplied by 1024 and divided back when above
                            // 1024, so '40' shows as 40 GB. Only 0 and 1 reach the MB branch: 0
                            // shows as 0 MB in red, and 1 shows as 1024 MB. A non-integer value
                            // throws FormatException.
                            float fltVolumeFreeSpace = int.Parse(strVolumeFreeSpace) * 1024;


                            cellVolumeName.Text = "Volumename: " + strVolumeName;

                            if (fltVolumeFreeSpace > 1024f)
                            {
                                fltVolumeFreeSpace = fltVolumeFreeSpace / 1024f;
                                cellVolumeFreeSpace.Text = fltVolumeFreeSpace.ToString(StringDecoder.DecodeString(-1874479434)) + "GB";

                                cellVolumeFreeSpace.BackColor = TextBoxDescription.BackColor;
                                cellVolumeFreeSpace.ForeColor = TextBoxDescription.ForeColor;
                            }
                            else
                            {
                                cellVolumeFreeSpace.Text = fltVolumeFreeSpace.ToString(StringDecoder.DecodeString(-1874479434)) + "MB";
                                if (fltVolumeFreeSpace < 500f)
                                {
                                    cellVolumeFreeSpace.BackColor = Color.Red;
                                    cellVolumeFreeSpace.ForeColor = Color.White;
                                }

                            }

                        }

                        // Formatted in the server's current culture. The value is
                        // DateTime.MinValue when the query did not set it.
                        TextBoxSystemStarted.Text = dtLastRestarted.ToString();

                        ButtonManageComputer.Enabled = false;
                        ButtonRDP.Enabled = false;
                    }
                    catch (Exception errP)
                    {
                        LabelError.Text = "ERROR : " + errP.Message;
                        LabelError.Attributes.Add("Style", "color:Maroon");

                        LabelError.Visible = true;
                        ImageError.Visible = false;

                        CheckBoxAutoRefresh.Checked = false;
                        Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                    }

                    // The busy flag is reset after both success and error. The return keeps the
                    // third route from running for these systems.
                    Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                    return;
                }

                // Third route, for all other OS text. It first impersonates the session user, with
                // the session's domain value, using the decrypted session password.
                string strUserPassword = new PasswordHelper().DecryptString(Session[StringDecoder.DecodeString(-1874469398)].ToString());
                unit_aspnetFunctions.ImpersonateUser(Session["hardwareVendor"].ToString(), Session[StringDecoder.DecodeString(-1874475280)].ToString(), strUserPassword);

                WsManSession objWsManSession = new WsManSession(TextBoxSystem.Text,
                    Session["hardwareVendor"].ToString() + '\\' + Session[StringDecoder.DecodeString(-1874475280)].ToString(),
                    strUserPassword);

                string strIdentity = string.Empty;
                // The boolean result picks between WS-Management enumerations and the
                // performance-counter plus WMI path.
                bool wsManAvailable = objWsManSession.TryIdentify(out strIdentity);

                if (!wsManAvailable)
                {
                    try
                    {
                        // If the logon throws, the message is shown, auto-refresh is cleared and
                        // the flag is reset before the method returns.
                        ServerLogon.Logon(TextBoxSystem.Text, false);
                    }
                    catch (Exception errLogon)
                    {
                        LabelError.Text = "ERROR : " + errLogon.Message;
                        LabelError.Attributes.Add("Style", "color:Maroon");

                        LabelError.Visible = true;
                        ImageError.Visible = false;

                        CheckBoxAutoRefresh.Checked = false;
                        Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                        return;
                    }

                    float fltCpuTotal = 0f;
                    float fltDiskQueue = 0f;
                    float fltDiskFree = 0f;
                    float fltCpuQueue = 0f;
                    string strInstance = string.Empty;
                    float fltNetworkUsage = 0f;
                    float fltBandwidth = 0f;
                    dblUsage = 0;
                    double dblTotalMemory = 0;
                    double dblFreeMemory = 0;
                    double dblUsedMemory = 0;
                    // Ten samples 100 ms apart are taken for CPU and for each adapter's load, so
                    // each of these loops takes about a second.
                    int intSamples = 10;

                    // The session user is impersonated afresh right before the counters are
                    // opened, so they connect under that identity.
                    CheckTerminate();
                    unit_aspnetFunctions.UndoImpersonation();
                    unit_aspnetFunctions.ImpersonateUser(Session["hardwareVendor"].ToString(), Session[StringDecoder.DecodeString(-1874475280)].ToString(), strUserPassword);

                    try
                    {
                        // Built from a decoded category, counter and instance.
                        // LocalPerformanceCounter2 has a category and counter only. Both point at
                        // the target machine through MachineName.
                        LocalPerformanceCounter = new PerformanceCounter(StringDecoder.DecodeString(-1874479160), StringDecoder.DecodeString(-1874479176), StringDecoder.DecodeString(-1874479193));
                        LocalPerformanceCounter.MachineName = TextBoxSystem.Text;

                        LocalPerformanceCounter2 = new PerformanceCounter(StringDecoder.DecodeString(-1874469681), StringDecoder.DecodeString(-1874479212));
                        LocalPerformanceCounter2.MachineName = TextBoxSystem.Text;

                        // These first reads give the box and bar an early value. For calculated
                        // counters, the first NextValue returns 0 until a second sample exists, so
                        // the averaged loop further down sets the real figures.
                        TextBoxCPUQLength.Text = LocalPerformanceCounter2.NextValue().ToString();
                        TableCPUUsage.Rows[0].Cells[0].Width = new Unit(LocalPerformanceCounter.NextValue().ToString(StringDecoder.DecodeString(-1874479239)));
                        TableCPUUsage.Rows[0].Cells[0].Text = LocalPerformanceCounter.ToString() + '%';

                        CheckTerminate();

                        // The instances of this decoded category are the per-adapter entries that
                        // the loop below walks through.
                        PerformanceCounterCategory objCategory = new PerformanceCounterCategory();
                        objCategory.MachineName = TextBoxSystem.Text;
                        objCategory.CategoryName = StringDecoder.DecodeString(-1874479245);
                        string[] instanceNames = objCategory.GetInstanceNames();

                        // The 1-based row of the next adapter in TableNetworkUsage. It advances
                        // only for adapters that are actually shown.
                        int intNetworkRow = 1;
                        TextBoxNetworkSpeed.Text = string.Empty;

                        //Get Network Quality per LAN Card
                        foreach (string strNetworkInstance in instanceNames)
                        {
                            CheckTerminate();

                            // One instance name is skipped when its upper-cased form equals the
                            // decoded text.
                            if (strNetworkInstance.ToUpper(CultureInfo.InvariantCulture) != StringDecoder.DecodeString(-1874479269))
                            {
                                strInstance = strNetworkInstance;
                                try
                                {
                                    // One counter object is reused for every adapter by changing
                                    // its names. Any exception inside this block skips just this
                                    // adapter, through the empty catch.
                                    LocalPerformanceCounter1 = new PerformanceCounter();
                                    LocalPerformanceCounter1.MachineName = TextBoxSystem.Text;
                                    LocalPerformanceCounter1.CategoryName = StringDecoder.DecodeString(-1874479245);
                                    LocalPerformanceCounter1.CounterName = StringDecoder.DecodeString(-1874479301);
                                    LocalPerformanceCounter1.InstanceName = strInstance;

                                    // Two reads 100 ms apart, of which only the second is kept.
                                    // That reading becomes the divisor that turns the next
                                    // counter's values into a fraction of capacity.
                                    for (int intSample = 1; intSample <= 2; intSample++)
                                    {
                                        CheckTerminate();
                                        fltBandwidth = LocalPerformanceCounter1.NextValue();
                                        Thread.Sleep(100);
                                    }

                                    LocalPerformanceCounter1.CounterName = StringDecoder.DecodeString(-1874479325);
                                    fltNetworkUsage = 0f;

                                    for (int intSample = 1; intSample <= intSamples; intSample++)
                                    {
                                        CheckTerminate();
                                        // Each sample adds 8 times the counter value divided by
                                        // the bandwidth reading. For example, 1,250,000 over
                                        // 100,000,000 adds 0.1, so ten such samples average 0.1
                                        // and dblUsage becomes 10. A zero bandwidth gives infinity
                                        // or NaN in float division rather than an exception.
                                        fltNetworkUsage += 8f * LocalPerformanceCounter1.NextValue() / fltBandwidth;
                                        Thread.Sleep(100);
                                    }

                                    fltNetworkUsage /= intSamples;
                                    dblUsage = fltNetworkUsage * 100f;
                                    // The bandwidth is rescaled by dividing by 1,000,000
                                    // twice-over, so 100,000,000 becomes 100. Adapters that fall
                                    // below 0.9 after scaling get no row and no line in the speed
                                    // box.
                                    fltBandwidth = fltBandwidth / 1000f / 1000f;

                                    if (fltBandwidth < 0.9)
                                        continue;

                                    // Each shown adapter adds one line: the scaled bandwidth in a
                                    // decoded format, decoded unit text and a newline.
                                    TextBoxNetworkSpeed.Text = TextBoxNetworkSpeed.Text + fltBandwidth.ToString(StringDecoder.DecodeString(-1874479351)) + StringDecoder.DecodeString(-1874479874) + Environment.NewLine;

                                    // A row is added only when the table has fewer rows than
                                    // intNetworkRow. Row 0 from the markup serves the first
                                    // adapter, and the next ones are created here.
                                    if (TableNetworkUsage.Rows.Count < intNetworkRow)
                                    {
                                        TableRow r = new TableRow();
                                        TableCell cellUsage = new TableCell();
                                        TableCell cellFree = new TableCell();
                                        cellUsage.ForeColor = TableNetworkUsage.Rows[0].Cells[0].ForeColor;
                                        cellUsage.BackColor = TableNetworkUsage.Rows[0].Cells[0].BackColor;
                                        r.Cells.Add(cellUsage);
                                        r.Cells.Add(cellFree);
                                        TableNetworkUsage.Rows.Add(r);
                                    }

                                    TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].Width = new Unit(dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%');
                                    CheckTerminate();

                                    // Network uses a lower alarm limit than CPU and memory. Above
                                    // 50 the text goes in the bar cell, and above 70 it turns red.
                                    if (dblUsage > 50)
                                    {
                                        TableNetworkUsage.Rows[intNetworkRow - 1].Cells[1].Text = string.Empty;
                                        TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479434)) + '%';
                                        if (dblUsage > 70)
                                        {
                                            TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].BackColor = Color.Red;
                                            TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].ForeColor = Color.White;
                                        }
                                    }
                                    else
                                    {
                                        TableNetworkUsage.Rows[intNetworkRow - 1].Cells[1].BackColor = TextBoxDescription.BackColor;
                                        TableNetworkUsage.Rows[intNetworkRow - 1].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                                        TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].Text = string.Empty;
                                        TableNetworkUsage.Rows[intNetworkRow - 1].Cells[1].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479434)) + '%';
                                    }

                                    // The speed box shows as many text lines as adapters have been
                                    // shown so far.
                                    TextBoxNetworkSpeed.Rows = intNetworkRow;
                                    intNetworkRow++;
                                }
                                catch { }
                            }
                        }

                        // Get CPU Usage
                        fltCpuTotal = 0f;
                        // Both CPU counters are read ten times, 100 ms apart. Their sums are
                        // averaged below.
                        for (int intSample = 1; intSample <= intSamples; intSample++)
                        {
                            CheckTerminate();
                            fltCpuTotal += LocalPerformanceCounter.NextValue();
                            fltCpuQueue += LocalPerformanceCounter2.NextValue();
                            Thread.Sleep(100);
                        }

                        // Dividing by the sample count and by 100, then multiplying by 100, leaves
                        // the plain mean. For example, samples summing to 450 give 45.
                        fltCpuTotal = fltCpuTotal / intSamples / 100f;
                        dblUsage = fltCpuTotal * 100f;

                        if (dblUsage > 50)
                        {
                            TableCPUUsage.Rows[0].Cells[1].Text = string.Empty;
                            TableCPUUsage.Rows[0].Cells[0].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                            if (dblUsage > 90)
                            {
                                TableCPUUsage.Rows[0].Cells[0].BackColor = Color.Red;
                                TableCPUUsage.Rows[0].Cells[0].ForeColor = Color.White;
                            }
                        }
                        else
                        {
                            TableCPUUsage.Rows[0].Cells[0].Text = string.Empty;
                            TableCPUUsage.Rows[0].Cells[1].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                            TableCPUUsage.Rows[0].Cells[1].BackColor = TextBoxDescription.BackColor;
                            TableCPUUsage.Rows[0].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                        }

                        if (dblUsage <= 0.5)
                            dblUsage = 0.5;

                        CheckTerminate();
                        TableCPUUsage.Rows[0].Cells[0].Width = new Unit(dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%');

                        // The queue is averaged over the samples and then divided by the logical
                        // processor count when that count is above one. For example, a mean of 12
                        // on 4 processors shows 3 with normal colours, while a value over 4 turns
                        // red.
                        fltCpuQueue /= intSamples;
                        if (TextBoxNrOfLogicalProcessors.Text != string.Empty && int.Parse(TextBoxNrOfLogicalProcessors.Text) > 1)
                            fltCpuQueue /= int.Parse(TextBoxNrOfLogicalProcessors.Text);

                        TextBoxCPUQLength.Text = fltCpuQueue.ToString(StringDecoder.DecodeString(-1874479472));
                        if (fltCpuQueue > 4f)
                        {
                            TextBoxCPUQLength.BackColor = Color.Red;
                            TextBoxCPUQLength.ForeColor = Color.White;
                        }
                        else
                        {
                            TextBoxCPUQLength.BackColor = TextBoxDescription.BackColor;
                            TextBoxCPUQLength.ForeColor = TextBoxDescription.ForeColor;
                        }

                        CheckTerminate();

                        // Counters 3 and 4 use the same decoded category. The loop sets each one's
                        // instance per volume, reading the queue from counter 3 and the free space
                        // from counter 4.
                        LocalPerformanceCounter3 = new PerformanceCounter();
                        LocalPerformanceCounter3.MachineName = TextBoxSystem.Text;
                        LocalPerformanceCounter3.CategoryName = StringDecoder.DecodeString(-1874479886);
                        LocalPerformanceCounter3.CounterName = StringDecoder.DecodeString(-1874479908);

                        objCategory.MachineName = TextBoxSystem.Text;
                        objCategory.CategoryName = StringDecoder.DecodeString(-1874479886);

                        CheckTerminate();

                        LocalPerformanceCounter4 = new PerformanceCounter();
                        LocalPerformanceCounter4.MachineName = TextBoxSystem.Text;
                        LocalPerformanceCounter4.CategoryName = StringDecoder.DecodeString(-1874479886);
                        LocalPerformanceCounter4.CounterName = StringDecoder.DecodeString(-1874479940);

                        // If reading the first category's instances throws, a second decoded
                        // category is used. Counter 3 moves to that category, but counter 4 keeps
                        // the first one.
                        try
                        {
                            CheckTerminate();
                            instanceNames = objCategory.GetInstanceNames();
                        }
                        catch
                        {
                            objCategory.CategoryName = StringDecoder.DecodeString(-1874479959);
                            LocalPerformanceCounter3.CategoryName = objCategory.CategoryName;
                            instanceNames = objCategory.GetInstanceNames();
                        }

                        // A sorted copy of the names is used, so the disk rows appear in
                        // alphabetical order.
                        instanceNames = SortArray(instanceNames);

                        foreach (string strDiskInstance in instanceNames)
                        {
                            CheckTerminate();

                            // The instance whose upper-cased name equals the decoded text is
                            // skipped and gets no rows.
                            if (strDiskInstance.ToUpper(CultureInfo.InvariantCulture) != StringDecoder.DecodeString(-1874479980))
                            {
                                LocalPerformanceCounter3.InstanceName = strDiskInstance;
                                LocalPerformanceCounter4.InstanceName = strDiskInstance;

                                fltDiskQueue = 0f;
                                // Three samples 50 ms apart are taken. The queue is their mean,
                                // while the free space is the last reading, and it is read only
                                // when the category is not the decoded one.
                                for (int intSample = 1; intSample <= 3; intSample++)
                                {
                                    fltDiskQueue += LocalPerformanceCounter3.NextValue();
                                    if (objCategory.CategoryName.ToLower(CultureInfo.InvariantCulture) != StringDecoder.DecodeString(-1874479991))
                                        fltDiskFree = LocalPerformanceCounter4.NextValue();
                                    Thread.Sleep(50);
                                }

                                fltDiskQueue /= 3f;

                                TableRow rowQueue = new TableRow();
                                TableCell cellQueueName = new TableCell();
                                TableCell cellQueueLength = new TableCell();
                                rowQueue.Cells.Add(cellQueueName);
                                rowQueue.Cells.Add(cellQueueLength);
                                TableDiskQLength.Rows.Add(rowQueue);

                                cellQueueName.Text = "Volumename: " + strDiskInstance.Trim();
                                cellQueueLength.Text = fltDiskQueue.ToString(StringDecoder.DecodeString(-1874479434));
                                // A queue above 5 turns the cell red, and anything lower resets it
                                // to the normal colours.
                                if (fltDiskQueue > 5f)
                                {
                                    cellQueueLength.BackColor = Color.Red;
                                    cellQueueLength.ForeColor = Color.White;
                                }
                                else
                                {
                                    cellQueueLength.BackColor = TextBoxDescription.BackColor;
                                    cellQueueLength.ForeColor = TextBoxDescription.ForeColor;
                                }

                                TableRow r = new TableRow();
                                TableCell cellVolumeName = new TableCell();
                                TableCell cellVolumeFreeSpace = new TableCell();
                                r.Cells.Add(cellVolumeName);
                                r.Cells.Add(cellVolumeFreeSpace);
                                TableDiskSpace.Rows.Add(r);

                                cellVolumeName.Text = "Volumename: " + strDiskInstance.Trim();

                                // Free space follows the MB/GB rule, so 20480 shows as 20 GB and
                                // 300 shows as 300 MB in red. In the decoded category, decoded
                                // text is shown instead.
                                if (objCategory.CategoryName.ToLower(CultureInfo.InvariantCulture) != StringDecoder.DecodeString(-1874479991))
                                {
                                    if (fltDiskFree > 1024f)
                                    {
                                        fltDiskFree /= 1024f;
                                        cellVolumeFreeSpace.Text = fltDiskFree.ToString(StringDecoder.DecodeString(-1874479434)) + "GB";
                                        cellVolumeFreeSpace.BackColor = TextBoxDescription.BackColor;
                                        cellVolumeFreeSpace.ForeColor = TextBoxDescription.ForeColor;
                                    }
                                    else
                                    {
                                        cellVolumeFreeSpace.Text = fltDiskFree.ToString(StringDecoder.DecodeString(-1874479434)) + "MB";
                                        if (fltDiskFree < 500f)
                                        {
                                            cellVolumeFreeSpace.BackColor = Color.Red;
                                            cellVolumeFreeSpace.ForeColor = Color.White;
                                        }
                                    }
                                }
                                else
                                {
                                    cellVolumeFreeSpace.Text = StringDecoder.DecodeString(-1874475535);
                                    cellVolumeFreeSpace.BackColor = TextBoxDescription.BackColor;
                                    cellVolumeFreeSpace.ForeColor = TextBoxDescription.ForeColor;
                                }
                            }
                        }

                        // The counters are closed here, after every step above has finished.
                        LocalPerformanceCounter.Close();
                        LocalPerformanceCounter1.Close();
                        LocalPerformanceCounter2.Close();
                        LocalPerformanceCounter3.Close();
                        LocalPerformanceCounter4.Close();

                        unit_aspnetFunctions.UndoImpersonation();
                    }
                    catch (Exception errCounter)
                    {
                        // A counter failure is shown with a decoded prefix. The WMI memory block
                        // below still runs afterwards.
                        LabelError.Text = StringDecoder.DecodeString(-1874480012) + errCounter.Message;
                        LabelError.Attributes.Add("Style", "color:Maroon");

                        LabelError.Visible = true;
                        ImageError.Visible = false;

                        unit_aspnetFunctions.UndoImpersonation();
                    }

                    try
                    {
                        // Memory and boot time come from a WMI query. It runs against the local
                        // machine unless the selected name differs from this server's name.
                        ObjectQuery objQuery = new ObjectQuery(StringDecoder.DecodeString(-1874470502));
                        ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(objQuery);

                        string strSelectedComputer = Session["SelectedComputerName"].ToString().ToLower().Trim();
                        // The session name is lower-cased, trimmed and cut at the first occurrence
                        // of a decoded separator before it is compared with the machine name. Only
                        // a different name gets a remote server and credentials.
                        if (strSelectedComputer.Contains(StringDecoder.DecodeString(-1874470735)))
                            strSelectedComputer = strSelectedComputer.Substring(0, strSelectedComputer.IndexOf(StringDecoder.DecodeString(-1874470735)));

                        if (strSelectedComputer != Environment.MachineName.ToLower())
                        {
                            objSearcher.Scope.Path.Server = Session["SelectedComputerName"].ToString();
                            SetSearcherCredentials(objSearcher, Session["hardwareVendor"].ToString());
                        }

                        CheckTerminate();

                        // Get Memory Usage
                        foreach (ManagementObject objOperatingSystem in objSearcher.Get())
                        {
                            CheckTerminate();

                            // The property is DMTF datetime text, and ManagementDateTimeConverter
                            // turns it into a DateTime shown in the server's culture.
                            TextBoxSystemStarted.Text = ManagementDateTimeConverter.ToDateTime(objOperatingSystem[StringDecoder.DecodeString(-1874480077)].ToString()).ToString();

                            // Both values are int-parsed and integer-divided by 1024 before being
                            // stored as doubles. For example, 2,097,152 becomes 2048 free and
                            // 8,388,608 becomes 8192 total, leaving 6144 used for 75%. Values
                            // beyond the int range throw OverflowException.
                            dblFreeMemory = int.Parse(objOperatingSystem[StringDecoder.DecodeString(-1874480104)].ToString()) / 1024;
                            dblTotalMemory = int.Parse(objOperatingSystem[StringDecoder.DecodeString(-1874470548)].ToString()) / 1024;
                            dblUsedMemory = dblTotalMemory - dblFreeMemory;

                            try
                            {
                                dblUsage = dblUsedMemory / dblTotalMemory * 100d;
                            }
                            catch
                            {
                                dblUsage = 0;
                            }

                            // A negative usage, with free above total, is clamped to 0.
                            if (dblUsage < 0)
                                dblUsage = 0;

                            if (dblUsage > 50)
                            {
                                TableMemoryUsage.Rows[0].Cells[1].Text = string.Empty;
                                if (dblUsage > 90)
                                {
                                    TableMemoryUsage.Rows[0].Cells[0].BackColor = Color.Red;
                                    TableMemoryUsage.Rows[0].Cells[0].ForeColor = Color.White;
                                }
                                TableMemoryUsage.Rows[0].Cells[0].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                            }
                            else
                            {
                                TableMemoryUsage.Rows[0].Cells[0].Text = string.Empty;
                                TableMemoryUsage.Rows[0].Cells[1].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                                TableMemoryUsage.Rows[0].Cells[1].BackColor = TextBoxDescription.BackColor;
                                TableMemoryUsage.Rows[0].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                            }

                            if (dblUsage <= 0.5)
                                dblUsage = 0.5;

                            TableMemoryUsage.Rows[0].Cells[0].Width = new Unit(dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%');

                            // The total is shown in MB with a decoded format.
                            TextBoxTotalMemory.Text = dblTotalMemory.ToString(StringDecoder.DecodeString(-1874479472)) + "MB";
                        }

                        unit_aspnetFunctions.UndoImpersonation();
                    }
                    catch (Exception errMemory)
                    {
                        // Memory query failures show a decoded prefix and drop the impersonation.
                        LabelError.Text = StringDecoder.DecodeString(-1874480127) + errMemory.Message;
                        LabelError.Attributes.Add("Style", "color:Maroon");

                        LabelError.Visible = true;
                        ImageError.Visible = false;

                        unit_aspnetFunctions.UndoImpersonation();
                    }
                }
                else
                {
                    // WS-Management route. It reads the same figures through enumerations in the
                    // decoded namespace instead of counters and DCOM.
                    List<string> listResults = null;
                    string strNamespace = StringDecoder.DecodeString(-1874470620);
                    string strQuery = StringDecoder.DecodeString(-1874479677);

                    // Get CPU Usage
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());
                    // Each query is enumerated twice, 50 ms apart, and only the second result list
                    // is read.
                    Thread.Sleep(50);
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());

                    // The CPU value is read from the first result. The bar is sized and labelled
                    // here first, then set again by the 50 and 90 rules below.
                    double dblCPUusage = double.Parse(WsManSession.ExtractValue(listResults[0], StringDecoder.DecodeString(-1874479777)).ToString());
                    TableCPUUsage.Rows[0].Cells[0].Width = new Unit(dblCPUusage.ToString(StringDecoder.DecodeString(-1874479239)));
                    Thread.Sleep(50);
                    TableCPUUsage.Rows[0].Cells[0].Text = dblCPUusage.ToString() + '%';

                    listResults.Clear();
                    CheckTerminate();

                    strQuery = StringDecoder.DecodeString(-1874479812);
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());
                    Thread.Sleep(50);
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());

                    // The queue is parsed as an int and later divided by the logical processor
                    // count using integer division. For example, 9 on 4 processors gives 2.
                    int intCpuQueue = int.Parse(WsManSession.ExtractValue(listResults[0], StringDecoder.DecodeString(-1874480399)).ToString());
                    TextBoxCPUQLength.Text = intCpuQueue.ToString();

                    listResults.Clear();
                    CheckTerminate();

                    if (dblCPUusage > 50)
                    {
                        TableCPUUsage.Rows[0].Cells[1].Text = string.Empty;
                        TableCPUUsage.Rows[0].Cells[0].Text = dblCPUusage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                        if (dblCPUusage > 90)
                        {
                            TableCPUUsage.Rows[0].Cells[0].BackColor = Color.Red;
                            TableCPUUsage.Rows[0].Cells[0].ForeColor = Color.White;
                        }
                    }
                    else
                    {
                        TableCPUUsage.Rows[0].Cells[0].Text = string.Empty;
                        TableCPUUsage.Rows[0].Cells[1].Text = dblCPUusage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                        TableCPUUsage.Rows[0].Cells[1].BackColor = TextBoxDescription.BackColor;
                        TableCPUUsage.Rows[0].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                    }

                    if (dblCPUusage <= 0.5)
                        dblCPUusage = 0.5;

                    CheckTerminate();
                    TableCPUUsage.Rows[0].Cells[0].Width = new Unit(dblCPUusage.ToString(StringDecoder.DecodeString(-1874479472)) + '%');

                    if (TextBoxNrOfLogicalProcessors.Text != string.Empty && int.Parse(TextBoxNrOfLogicalProcessors.Text) > 1)
                        intCpuQueue /= int.Parse(TextBoxNrOfLogicalProcessors.Text);

                    TextBoxCPUQLength.Text = intCpuQueue.ToString(StringDecoder.DecodeString(-1874479472));
                    if (intCpuQueue > 4)
                    {
                        TextBoxCPUQLength.BackColor = Color.Red;
                        TextBoxCPUQLength.ForeColor = Color.White;
                    }
                    else
                    {
                        TextBoxCPUQLength.BackColor = TextBoxDescription.BackColor;
                        TextBoxCPUQLength.ForeColor = TextBoxDescription.ForeColor;
                    }

                    strQuery = StringDecoder.DecodeString(-1874480426);
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());
                    Thread.Sleep(50);
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());

                    // Each result is one disk, and the one with a decoded name is skipped. Free
                    // space and queue are int-parsed. A queue above 5 and free space under 500 MB
                    // turn red, while free space over 1024 is shown in GB by integer division, so
                    // 1536 shows as 1.
                    foreach (string strDisk in listResults)
                    {
                        string strDiskName = WsManSession.ExtractValue(strDisk, StringDecoder.DecodeString(-1874471251)).ToString();

                        if (strDiskName.ToLower() != StringDecoder.DecodeString(-1874480529))
                        {
                            int intDiskFree = int.Parse(WsManSession.ExtractValue(strDisk, StringDecoder.DecodeString(-1874480548)).ToString());
                            int intDiskQueue = int.Parse(WsManSession.ExtractValue(strDisk, StringDecoder.DecodeString(-1874480566)).ToString());

                            TableRow rowQueue = new TableRow();
                            TableCell cellQueueName = new TableCell();
                            TableCell cellQueueLength = new TableCell();
                            rowQueue.Cells.Add(cellQueueName);
                            rowQueue.Cells.Add(cellQueueLength);
                            TableDiskQLength.Rows.Add(rowQueue);

                            cellQueueName.Text = "Volumename: " + strDiskName.Trim();
                            cellQueueLength.Text = intDiskQueue.ToString(StringDecoder.DecodeString(-1874479434));
                            if (intDiskQueue > 5)
                            {
                                cellQueueLength.BackColor = Color.Red;
                                cellQueueLength.ForeColor = Color.White;
                            }
                            else
                            {
                                cellQueueLength.BackColor = TextBoxDescription.BackColor;
                                cellQueueLength.ForeColor = TextBoxDescription.ForeColor;
                            }

                            TableRow r = new TableRow();
                            TableCell cellVolumeName = new TableCell();
                            TableCell cellVolumeFreeSpace = new TableCell();
                            r.Cells.Add(cellVolumeName);
                            r.Cells.Add(cellVolumeFreeSpace);
                            TableDiskSpace.Rows.Add(r);

                            cellVolumeName.Text = "Volumename: " + strDiskName.Trim();

                            if (intDiskFree > 1024)
                            {
                                intDiskFree /= 1024;
                                cellVolumeFreeSpace.Text = intDiskFree.ToString(StringDecoder.DecodeString(-1874479434)) + "GB";
                                cellVolumeFreeSpace.BackColor = TextBoxDescription.BackColor;
                                cellVolumeFreeSpace.ForeColor = TextBoxDescription.ForeColor;
                            }
                            else
                            {
                                cellVolumeFreeSpace.Text = intDiskFree.ToString(StringDecoder.DecodeString(-1874479434)) + "MB";
                                if (intDiskFree < 500)
                                {
                                    cellVolumeFreeSpace.BackColor = Color.Red;
                                    cellVolumeFreeSpace.ForeColor = Color.White;
                                }
                            }

                            CheckTerminate();
                        }
                    }

                    listResults.Clear();
                    CheckTerminate();

                    // Get Memory Usage
                    strQuery = StringDecoder.DecodeString(-1874470502);
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());
                    Thread.Sleep(50);
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());

                    // DateTime.Parse reads the boot time in the server's current culture.
                    DateTime dtLastBoot = DateTime.Parse(WsManSession.ExtractValue(listResults[0], StringDecoder.DecodeString(-1874480599)).ToString());
                    TextBoxSystemStarted.Text = dtLastBoot.ToString();

                    // Integer arithmetic in MB. A total of 8192 gives a divisor of 81, and 6144
                    // used divided by 81 gives 75. A total under 100 makes the divisor 0, and the
                    // DivideByZeroException is caught, setting usage to 0.
                    int intFreeMemory = int.Parse(WsManSession.ExtractValue(listResults[0], StringDecoder.DecodeString(-1874480624)).ToString()) / 1024;
                    int intTotalMemory = int.Parse(WsManSession.ExtractValue(listResults[0], StringDecoder.DecodeString(-1874471262)).ToString()) / 1024;
                    int intUsedMemory = intTotalMemory - intFreeMemory;

                    try
                    {
                        dblUsage = intUsedMemory / (intTotalMemory / 100);
                    }
                    catch
                    {
                        dblUsage = 0;
                    }

                    if (dblUsage < 0)
                        dblUsage = 0;

                    if (dblUsage > 50)
                    {
                        TableMemoryUsage.Rows[0].Cells[1].Text = string.Empty;
                        if (dblUsage > 90)
                        {
                            TableMemoryUsage.Rows[0].Cells[0].BackColor = Color.Red;
                            TableMemoryUsage.Rows[0].Cells[0].ForeColor = Color.White;
                        }
                        TableMemoryUsage.Rows[0].Cells[0].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                    }
                    else
                    {
                        TableMemoryUsage.Rows[0].Cells[0].Text = string.Empty;
                        TableMemoryUsage.Rows[0].Cells[1].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%';
                        TableMemoryUsage.Rows[0].Cells[1].BackColor = TextBoxDescription.BackColor;
                        TableMemoryUsage.Rows[0].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                    }

                    if (dblUsage <= 0.5)
                        dblUsage = 0.5;

                    TableMemoryUsage.Rows[0].Cells[0].Width = new Unit(dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%');

                    TextBoxTotalMemory.Text = intTotalMemory.ToString(StringDecoder.DecodeString(-1874479472)) + "MB";

                    listResults.Clear();
                    CheckTerminate();

                    //Get Network Quality per LAN Card
                    strQuery = StringDecoder.DecodeString(-1874480133);
                    // Enumerated twice with no pause between, and the second list is used.
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());
                    objWsManSession.EnumerateStrings(99, out listResults, strQuery, strNamespace, TextBoxSystem.Text.Trim());

                    double dblNetworkUsage = 0;
                    TextBoxNetworkSpeed.Text = string.Empty;
                    int intNetworkRow = 1;

                    foreach (string strAdapter in listResults)
                    {
                        // An adapter is skipped when its raw bandwidth value is below 0.9. Shown
                        // adapters list their bandwidth divided by 1,000,000.
                        double dblBandwidth = double.Parse(WsManSession.ExtractValue(strAdapter, StringDecoder.DecodeString(-1874480241)).ToString());
                        double dblBandwidthMbit = dblBandwidth / 1000d / 1000d;

                        if (!(dblBandwidth < 0.9))
                        {
                            double dblBytesTotal = double.Parse(WsManSession.ExtractValue(strAdapter, StringDecoder.DecodeString(-1874480272)).ToString());
                            // Usage is 8 times the second value, divided by the bandwidth, times
                            // 100. For example, 2,500,000 over 100,000,000 gives 20.
                            dblNetworkUsage = 8d * dblBytesTotal / dblBandwidth;
                            dblUsage = dblNetworkUsage * 100d;

                            TextBoxNetworkSpeed.Text = TextBoxNetworkSpeed.Text + dblBandwidthMbit.ToString(StringDecoder.DecodeString(-1874479351)) + StringDecoder.DecodeString(-1874479874) + Environment.NewLine;

                            if (TableNetworkUsage.Rows.Count < intNetworkRow)
                            {
                                TableRow r = new TableRow();
                                TableCell cellUsage = new TableCell();
                                TableCell cellFree = new TableCell();
                                cellUsage.ForeColor = TableNetworkUsage.Rows[0].Cells[0].ForeColor;
                                cellUsage.BackColor = TableNetworkUsage.Rows[0].Cells[0].BackColor;
                                r.Cells.Add(cellUsage);
                                r.Cells.Add(cellFree);
                                TableNetworkUsage.Rows.Add(r);
                            }

                            TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].Width = new Unit(dblUsage.ToString(StringDecoder.DecodeString(-1874479472)) + '%');
                            CheckTerminate();

                            if (dblUsage > 50)
                            {
                                TableNetworkUsage.Rows[intNetworkRow - 1].Cells[1].Text = string.Empty;
                                TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479434)) + '%';
                                if (dblUsage > 70)
                                {
                                    TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].BackColor = Color.Red;
                                    TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].ForeColor = Color.White;
                                }
                            }
                            else
                            {
                                TableNetworkUsage.Rows[intNetworkRow - 1].Cells[1].BackColor = TextBoxDescription.BackColor;
                                TableNetworkUsage.Rows[intNetworkRow - 1].Cells[1].ForeColor = TextBoxDescription.ForeColor;
                                TableNetworkUsage.Rows[intNetworkRow - 1].Cells[0].Text = string.Empty;
                                TableNetworkUsage.Rows[intNetworkRow - 1].Cells[1].Text = dblUsage.ToString(StringDecoder.DecodeString(-1874479434)) + '%';
                            }

                            TextBoxNetworkSpeed.Rows = intNetworkRow;
                            intNetworkRow++;
                            CheckTerminate();
                        }
                    }

                    listResults.Clear();
                    CheckTerminate();
                }
            }
            catch (Exception errP)
            {
                // Errors not handled inside a route end up here with a decoded prefix. After an
                // ordinary exception the flag reset below still runs.
                LabelError.Text = StringDecoder.DecodeString(-1874480295) + errP.Message;
                LabelError.Attributes.Add("Style", "color:Maroon");

                LabelError.Visible = true;
                ImageError.Visible = false;
            }

            // Resets the busy flag when the third route falls through, or when an error was caught
            // above.
            Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
        }


        /// <summary>
        /// Button handler, also called by Timer_Tick, that gathers hardware type and processor
        /// counts. It stores the domain that worked in session, stops auto-refresh on any error and
        /// undoes impersonation however the call ends.
        /// </summary>
        protected void ButtonCollectWMIINfo_Click(object sender, EventArgs e)
        {
            string hardwareVendor = string.Empty;

            try
            {
                // The label and wait image stay visible while the queries run.
                LabelError.Visible = true;
                ImageError.Visible = true;

                CollectWMIInfo(ref hardwareVendor);

                // The domain value handed back by CollectWMIInfo is written to session, where
                // later impersonation calls read it.
                Session.Add("hardwareVendor", hardwareVendor);
            }

            catch (Exception errP)
            {
                LabelError.Text = "ERROR : " + errP.Message;
                LabelError.Attributes.Add("Style", "color:Maroon");

                LabelError.Visible = true;
                ImageError.Visible = false;

                CheckBoxAutoRefresh.Checked = false;
                // Unlike the bare Checked assignment, DisableAutoRefresh also switches the timer
                // off.
                DisableAutoRefresh();
            }
            finally
            {
                // CollectWMIInfo returns early on several paths with the impersonation in force.
                unit_aspnetFunctions.UndoImpersonation();
            }
        }

        /// <summary>
        /// Runs on every request. It refuses guest sessions, registers the client scripts and sets
        /// the board-controller button. Only on the first load does it fill the inventory and
        /// network fields from the database.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A session value read under a decoded key that equals 'GUEST', ignoring case, is sent
            // to AccessDenied.aspx. Response.Redirect ends the request there.
            if (Session[StringDecoder.DecodeString(-1874466702)].ToString().ToUpper(CultureInfo.InvariantCulture) == "GUEST")
                Response.Redirect("AccessDenied.aspx");

            StringBuilder strLoadScript = new StringBuilder();

            // The style-sheet script is built from the 'StylesheetName' setting and registered on
            // every load, postbacks included.
            unit_aspnetFunctions.ChangeStyleSheet(ref strLoadScript,
                        unit_aspnetFunctions.GetApplicationSetting("StylesheetName"));


            ClientScript.RegisterStartupScript(this.GetType(), "tt", strLoadScript.ToString());

            // The wait-box script comes from an embedded resource and is registered only when the
            // 'JSScript' key is not already registered.
            if (!ClientScript.IsStartupScriptRegistered("JSScript"))
            {
                string strScript = unit_aspnetFunctions.GetEmbeddedResource("hitWebBox.cyvatro.net.Code.HitWaitBoxScript.js");

                ClientScript.RegisterStartupScript(this.GetType(), "JSScript", strScript);
            }

            // The host pinged is the Application 'bmcipaddress' text followed directly by the
            // selected computer name, the same host ButtonBMC_Click opens. This check adds up to
            // 200 ms to each request.
            if (!PingMe(Application["bmcipaddress"].ToString() + Session["SelectedComputerName"].ToString()))
            {
                ButtonBMC.Enabled = false;
                ButtonBMC.ToolTip = "Board Management Controller is not available";
            }
            else
            {
                ButtonBMC.Enabled = true;
                ButtonBMC.ToolTip = "Open link to specific Board Management Controller";
            }


            // First load only: turn off caching, set a session entry and fill the fields from the
            // database.
            if (!IsPostBack)
            {
                Response.ExpiresAbsolute = DateTime.Now.AddDays(-1d);
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.AppendHeader("Pragma", "no-cache");

                // Stores the boolean parsed from the same decoded text that ButtonRefresh_Click
                // uses as the busy value of its flag.
                Session.Add(StringDecoder.DecodeString(-1874478858), bool.Parse(StringDecoder.DecodeString(-1874478891)));

                try
                {
                    LabelTitle.Text = "DETAIL INFORMATION : " + Session["SelectedComputerName"].ToString();


                    DataAccess objDataAccess = new DataAccess(Application[StringDecoder.DecodeString(-1874466795)].ToString());
                    SqlDataReader objSqlDataReader;

                    objDataAccess.Connection.Close();
                    objDataAccess.Connection.Open();
                    // The command's decoded parameter gets the selected computer name, and only
                    // the first row is read. If no row exists, the first column read throws, and
                    // the catch shows the error and clears auto-refresh.
                    objDataAccess.ComputerInfoCommand.Parameters[StringDecoder.DecodeString(-1874476003)].Value = Session["SelectedComputerName"].ToString();
                    objSqlDataReader = objDataAccess.ComputerInfoCommand.ExecuteReader();

                    objSqlDataReader.Read();

                    TextBoxSystem.Text = objSqlDataReader[StringDecoder.DecodeString(-1874469681)].ToString();
                    TextBoxDescription.Text = objSqlDataReader["DESCRIPTION"].ToString();
                    TextBoxOS.Text = objSqlDataReader["OSTYPE"].ToString();

                    // OS text that lacks the Application 'winnt' value but contains 'Windows'
                    // turns the system name red and adds a tooltip saying that version is not
                    // supported.
                    if (!TextBoxOS.Text.Contains(Application["winnt"].ToString()))
                    {
                        if (TextBoxOS.Text.Contains("Windows"))
                        {
                            TextBoxSystem.ForeColor = Color.Red;
                            TextBoxSystem.ToolTip = string.Format("These software components are for {0}, {1} is not supported", Application["winnt"].ToString(), TextBoxOS.Text);
                        }

                    }


                    TextBoxSP.Text = objSqlDataReader["NTSPACK"].ToString();
                    TextBoxSerialNumber.Text = objSqlDataReader["SERIALNUMBER"].ToString();
                    TextBoxTotalMemory.Text = objSqlDataReader["TOTALPHYS"].ToString();
                    TextBoxNrOfPhysicalProcessors.Text = objSqlDataReader["NRPHYSPROCS"].ToString();
                    TextBoxHWType.Text = objSqlDataReader["HARDWARETYPE"].ToString();
                    objSqlDataReader.Close();

                    // Get Network Info
                    objDataAccess.Connection.Close();

                    // Port details come from another database. Any failure in this block is
                    // swallowed, and the network fields stay blank.
                    try
                    {
                        objDataAccess.Connection.Open();

                        objDataAccess.NetworkInfoCommand.Parameters["@computername"].Value = Session["SelectedComputerName"].ToString();

                        // ChangeDatabase switches the open connection to a decoded database before
                        // the network query runs.
                        objDataAccess.NetworkInfoCommand.Connection.ChangeDatabase(StringDecoder.DecodeString(-1874479091));
                        objSqlDataReader = objDataAccess.NetworkInfoCommand.ExecuteReader();

                        objSqlDataReader.Read();

                        TextBoxNWDevice.Text = objSqlDataReader["devicename"].ToString().Trim();
                        TextBoxNWPort.Text = objSqlDataReader["port"].ToString().Trim();
                        TextBoxNWvtpDomain.Text = objSqlDataReader["VTPDomain"].ToString().Trim();
                        TextBoxNWVLAN.Text = objSqlDataReader["vlan"].ToString().Trim();

                        objSqlDataReader.Close();

                        objDataAccess.Connection.Close();

                        // Restore again for misc usage
                        objDataAccess.Connection.Open();
                        objDataAccess.NetworkInfoCommand.Connection.ChangeDatabase(StringDecoder.DecodeString(-1874478646));
                        objDataAccess.Connection.Close();
                    }
                    catch { }


                    // If any of three decoded markers appears in the OS text, the managing and
                    // remote-session buttons are disabled.
                    if (TextBoxOS.Text.ToLower(CultureInfo.InvariantCulture).Contains(StringDecoder.DecodeString(-1874478658)) | TextBoxOS.Text.ToLower(CultureInfo.InvariantCulture).Contains(StringDecoder.DecodeString(-1874478669)) | TextBoxOS.Text.ToLower(CultureInfo.InvariantCulture).Contains(StringDecoder.DecodeString(-1874478683)))
                    {
                        ButtonManageComputer.Enabled = false;
                        ButtonRDP.Enabled = false;
                    }


                    ImageError.Visible = false;
                }
                catch (Exception errP)
                {
                    // On a load failure the error is shown and auto-refresh is cleared. The return
                    // skips the rest of Page_Load.
                    LabelError.Text = "ERROR : " + errP.Message;
                    LabelError.Attributes.Add("Style", "color:Maroon");

                    LabelError.Visible = true;
                    ImageError.Visible = false;
                    CheckBoxAutoRefresh.Checked = false;

                    return;
                }
            }
        }

        /// <summary>
        /// Stops automatic collection by clearing the check box and disabling the timer. Both are
        /// needed, because the timer alone keeps posting back while the box only gates
        /// ButtonRefresh_Click.
        /// </summary>
        private void DisableAutoRefresh()
        {
            CheckBoxAutoRefresh.Checked = false;
            Timer.Enabled = false;
        }

        /// <summary>
        /// Refresh handler, also called by every timer tick. It runs CollectDetails only when
        /// auto-refresh is on and no collection is marked busy.
        /// </summary>
        protected void ButtonRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                LabelError.Text = "Collecting data ... Please be so kind as to wait a few minutes...";
                LabelError.Attributes.Add("Style", StringDecoder.DecodeString(-1874480382));

                LabelError.Visible = true;
                ImageError.Visible = true;

                // Collection starts only when auto-refresh is checked and the flag is not already
                // the busy value. The flag is set before CollectDetails runs, so an overlapping
                // tick or click takes the else branch. A missing flag entry throws at ToString and
                // lands in the catch.
                if (CheckBoxAutoRefresh.Checked & Session[StringDecoder.DecodeString(-1874478123)].ToString() != StringDecoder.DecodeString(-1874478891))
                {
                    Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874478891));
                    CollectDetails();
                }
                else
                {
                    LabelError.Text = "You must check the auto refresh field to start collecting data continuesly...";
                    LabelError.Attributes.Add("Style", "color:Maroon");

                    LabelError.Visible = true;
                    ImageError.Visible = true;

                    CheckBoxAutoRefresh.Checked = false;
                    Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                }
            }
            catch (Exception)
            {
                // Any exception that reaches here shows the browser-refresh warning, keeps
                // auto-refresh checked and resets the flag.
                LabelError.Text = @"<B>Do not press <U>BROWSER</U> REFRESH button !!!</B> Use <U>CLOSE</U> button";
                LabelError.Attributes.Add("Style", StringDecoder.DecodeString(-1874480999));

                LabelError.Visible = true;
                ImageError.Visible = true;

                CheckBoxAutoRefresh.Checked = true;
                Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
            }
        }

        /// <summary>
        /// Called between steps of a long collection. It stops collecting once the browser has
        /// disconnected.
        /// </summary>
        protected void CheckTerminate()
        {
            if (!Response.IsClientConnected)
            {
                DisableAutoRefresh();
                Session.Add(StringDecoder.DecodeString(-1874478123), StringDecoder.DecodeString(-1874474544));
                // Response.End ends the request by throwing ThreadAbortException. Callers' catch
                // blocks run, but the exception is raised again at the end of each, so no later
                // collection code executes.
                Response.End();
            }
        }

        /// <summary>
        /// Stops auto-refresh and registers a startup script that opens a window for managing the
        /// selected computer. Its text is built from decoded pieces and session values.
        /// </summary>
        protected void ButtonManageComputer_Click(object sender, EventArgs e)
        {

            DisableAutoRefresh();

            // The password stays on the server: the script that opens the window gets an empty
            // one in its place.
            StringBuilder openTermWindow = new StringBuilder();

            // The browser name is taken from Request.Browser and upper-cased. Only an exact match
            // with the tested name gets the inline-only variant.
            string strBrowserVersion = Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture);

            if (strBrowserVersion == ("INTERNET EXPLORER"))
            {
                openTermWindow.Append(Environment.NewLine + @"<script type='text/javascript'>" + Environment.NewLine);
                openTermWindow.Append("<!--" + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874481092) + Environment.NewLine);
                // The script joins decoded pieces with the selected computer, the session domain
                // value, the session user and the Application 'appname' value, separated by
                // decoded text.
                openTermWindow.Append(StringDecoder.DecodeString(-1874480659) + Session["SelectedComputerName"].ToString() +
                    StringDecoder.DecodeString(-1874480703) + Session["hardwareVendor"].ToString() +
                    StringDecoder.DecodeString(-1874480703) + Session[StringDecoder.DecodeString(-1874475280)].ToString() +
                    StringDecoder.DecodeString(-1874480703) +
                    StringDecoder.DecodeString(-1874480709) + Application["appname"].ToString() +
                    StringDecoder.DecodeString(-1874480724) + Environment.NewLine);

                openTermWindow.Append(StringDecoder.DecodeString(-1874480731) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480739) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480759) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480863) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480888) + Environment.NewLine);
            }
            else
            {
                // Other browsers also get an external popup script tag written straight into the
                // response, which places it ahead of the page's own output.
                Response.Write(Environment.NewLine + "<script type='text/javascript' src='../cyvatro.net/Code/MozillaPopup.js'>" + Environment.NewLine);
                openTermWindow.Append(Environment.NewLine + @"<script type='text/javascript'>" + Environment.NewLine);
                openTermWindow.Append("<!--" + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874489741) + Session["SelectedComputerName"].ToString() +
                    StringDecoder.DecodeString(-1874480703) + Session["hardwareVendor"].ToString() +
                    StringDecoder.DecodeString(-1874480703) + Session[StringDecoder.DecodeString(-1874475280)].ToString() +
                    StringDecoder.DecodeString(-1874480703) +
                    StringDecoder.DecodeString(-1874480709) + Application["appname"].ToString() +
                    StringDecoder.DecodeString(-1874480724) + Environment.NewLine);

                openTermWindow.Append(StringDecoder.DecodeString(-1874480731) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480739) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480759) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480863) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480888) + Environment.NewLine);
            }

            ClientScript.RegisterStartupScript(this.GetType(), StringDecoder.DecodeString(-1874489814), openTermWindow.ToString());

            // The decoded session entry is removed if it is present.
            if (Session[StringDecoder.DecodeString(-1874489833)] != null)
                Session.Remove(StringDecoder.DecodeString(-1874489833));
        }

        /// <summary>
        /// Keeps the timer and the status message in step with the auto-refresh box. Clearing the
        /// box stops collection, and checking it warns against using the browser's refresh button.
        /// </summary>
        protected void CheckBoxAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckBoxAutoRefresh.Checked == false)
            {
                DisableAutoRefresh();

                LabelError.Visible = true;
                LabelError.Text = "Deselected auto refresh";
                ImageError.Visible = false;
            }
            else
            {
                LabelError.Visible = true;
                LabelError.Text = "Selected Auto Refresh - <B>Do not press BROWSER REFRESH NO MATTER WHAT !</B> Use CLOSE button for closing the window";
                LabelError.Attributes.Add("Style", StringDecoder.DecodeString(-1874480382));
                ImageError.Visible = true;
            }
            // The timer follows the box in both cases, so checking it starts ticks and clearing it
            // stops them.
            this.Timer.Enabled = CheckBoxAutoRefresh.Checked;
        }


        /// <summary>
        /// Each tick gathers processor data first when it is still missing, then runs a refresh
        /// through ButtonRefresh_Click.
        /// </summary>
        protected void Timer_Tick(object sender, EventArgs e)
        {
            // Sets the interval to 15000 ms on every tick. Whatever the markup set applies only
            // until the first tick.
            Timer.Interval = 15000;

            // Processor data is gathered when the logical count is still empty and the OS text
            // matches none of the three names. The & operator evaluates every test.
            if (TextBoxNrOfLogicalProcessors.Text == string.Empty
                & !this.TextBoxOS.Text.ToLower(CultureInfo.InvariantCulture).Contains(StringDecoder.DecodeString(-1874478658))
                & !TextBoxOS.Text.ToLower(CultureInfo.InvariantCulture).Contains("ubuntu")
                & !TextBoxOS.Text.ToLower(CultureInfo.InvariantCulture).Contains("red hat"))
            {
                ButtonCollectWMIINfo_Click(sender, e);
            }
            ButtonRefresh_Click(sender, e);
        }

        /// <summary>
        /// Stops the timer, mirrors that state into the check box and registers a script that asks
        /// the browser to close the window.
        /// </summary>
        protected void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Timer.Enabled = false;
            this.CheckBoxAutoRefresh.Checked = this.Timer.Enabled;

            ClientScript.RegisterStartupScript(this.GetType(), "closescript", @"<script type='text/javascript'><!--window.close();--></script>");
        }

        /// <summary>
        /// Same pattern as ButtonManageComputer_Click, with its own decoded pieces and script key,
        /// and without the application name.
        /// </summary>
        protected void ButtonRDP_Click(object sender, EventArgs e)
        {
            DisableAutoRefresh();

            // The password stays on the server: the script that opens the window gets an empty
            // one in its place.
            StringBuilder openTermWindow = new StringBuilder();

            string strBrowserVersion = Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture);

            if (strBrowserVersion == ("INTERNET EXPLORER"))
            {
                openTermWindow.Append(Environment.NewLine + @"<script type='text/javascript'>" + Environment.NewLine);
                openTermWindow.Append("<!--" + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874481092) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874489500) + Session["SelectedComputerName"].ToString() +
                    StringDecoder.DecodeString(-1874480703) + Session["hardwareVendor"].ToString() +
                    StringDecoder.DecodeString(-1874480703) + Session[StringDecoder.DecodeString(-1874475280)].ToString() +
                    StringDecoder.DecodeString(-1874480703) +
                    StringDecoder.DecodeString(-1874489527) + Environment.NewLine);

                openTermWindow.Append(StringDecoder.DecodeString(-1874480731) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480739) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480759) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480863) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480888) + Environment.NewLine);
            }
            else
            {
                Response.Write(Environment.NewLine + "<script type='text/javascript' src='../cyvatro.net/Code/MozillaPopup.js'>" + Environment.NewLine);
                openTermWindow.Append(Environment.NewLine + @"<script type='text/javascript'>" + Environment.NewLine);
                openTermWindow.Append("<!--" + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874489533) + Session["SelectedComputerName"].ToString() +
                    StringDecoder.DecodeString(-1874480703) + Session["hardwareVendor"].ToString() +
                    StringDecoder.DecodeString(-1874480703) + Session[StringDecoder.DecodeString(-1874475280)].ToString() +
                    StringDecoder.DecodeString(-1874480703) +
                    StringDecoder.DecodeString(-1874489527) + Environment.NewLine);

                openTermWindow.Append(StringDecoder.DecodeString(-1874480731) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480739) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480759) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480863) + Environment.NewLine);
                openTermWindow.Append(StringDecoder.DecodeString(-1874480888) + Environment.NewLine);
            }

            ClientScript.RegisterStartupScript(this.GetType(), StringDecoder.DecodeString(-1874489589), openTermWindow.ToString());

            if (Session[StringDecoder.DecodeString(-1874489833)] != null)
                Session.Remove(StringDecoder.DecodeString(-1874489833));
        }

        /// <summary>
        /// Opens the board-controller address for the selected computer in a browser window named
        /// 'bmc', through a registered startup script.
        /// </summary>
        protected void ButtonBMC_Click(object sender, EventArgs e)
        {
            string BMCurl = "http://" + Application["bmcipaddress"].ToString() + Session["SelectedComputerName"].ToString();

            if (Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture) == "INTERNET EXPLORER")
            {
                // Both branches register the same script text under the same key. The return keeps
                // this branch to a single registration.
                ClientScript.RegisterStartupScript(this.GetType(), StringDecoder.DecodeString(-1874468101), @"<script type='text/javascript'> window.open('" + BMCurl + @"','bmc') </script>");
                return;
            }

            ClientScript.RegisterStartupScript(this.GetType(), StringDecoder.DecodeString(-1874468101), @"<script type='text/javascript'> window.open('" + BMCurl + @"','bmc') </script>");
        }

        /// <summary>
        /// Hands the selected system to history viewing through session entries, then registers a
        /// decoded startup script.
        /// </summary>
        protected void ButtonHistory_Click(object sender, EventArgs e)
        {
            // The system name and the string 'False' are stored in session before the script is
            // registered.
            Session.Add("HistorySelectedComputerName", TextBoxSystem.Text);
            Session.Add("UserInvokeComputerSelect", bool.FalseString);

            if (Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture) == "INTERNET EXPLORER")
            {
                // Both browser branches register the same decoded script under the same decoded
                // key.
                ClientScript.RegisterStartupScript(this.GetType(), StringDecoder.DecodeString(-1874468101), StringDecoder.DecodeString(-1874490293));
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), StringDecoder.DecodeString(-1874468101), StringDecoder.DecodeString(-1874490293));
            }
        }

    }
}
