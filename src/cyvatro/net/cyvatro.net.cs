/*
 * Renders an availability report page. It checks the servers for active problems and writes outage
 * rows that end at or after the last scan into history tables. It then draws one pie chart per
 * server, showing an up share and two outage shares for a chosen month, quarter, half year or
 * year. Page_Load drives the first request: it calls BuildAvailabilityTable only when no server
 * has an active problem, then picks a period and reaches DrawCharts through the dropdown handlers.
 * Almost all database work shares the one connection in Db, which some methods close and others
 * reopen on demand. The chosen period and the per-server outage views travel between requests in
 * session state.
 */
namespace cyvatro.net {
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Collections;
    using System.Web.UI.WebControls;
    using System.Data.SqlClient;
    using System.Web.Security;
    using Microsoft.Win32;
    using System.Management;
    using System.DirectoryServices;
    using System.Web.UI.DataVisualization.Charting;
    using System.Diagnostics;
    using System.Data.Sql;
    using System.Web.Script.Serialization;
    using System.Security.Cryptography;
    using System.Globalization;
    using System.Configuration.Install;
    
    
    /// <summary>
    /// Each request gets a new page instance, so AlternateChartStyle, ChartLeftOffset and Db start
    /// from their defaults every time. The period, the outage views and the chart markers that must
    /// outlive a request are kept in Session instead.
    /// </summary>
    public class TWebformAvailability : System.Web.UI.Page {
        
        protected System.Web.UI.HtmlControls.HtmlLink stylesheet;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl BodyTag;
        
        protected System.Web.UI.HtmlControls.HtmlForm formAvailabilityChart;
        
        protected HitWaitControl.HitWaitBox HitWaitBox;
        
        protected System.Web.UI.WebControls.DropDownList DropDownListSelector;
        
        protected System.Web.UI.WebControls.DropDownList DropDownListSelectedYear;
        
        protected System.Web.UI.WebControls.DropDownList DropDownListMonth;
        
        protected System.Web.UI.WebControls.DropDownList DropDownListQuarter;
        
        protected System.Web.UI.WebControls.DropDownList DropDownListYear;
        
        protected System.Web.UI.WebControls.Button ButtonBack;
        
        protected System.Web.UI.WebControls.Label LabelActiveProblems;
        
        protected System.Web.UI.WebControls.Panel ChartPanel;
        /// <summary>
        /// These static fragments are computed once for the type and shared by every request. They
        /// are the prefixes, joiners and row filters that the Build methods and the DataView
        /// filters concatenate into SQL text and filter expressions.
        /// </summary>
        internal static string JoinOperator = StringDecoder.DecodeString(-1874472265);
        internal static string BaseCommandText = StringDecoder.DecodeString(-1874472409);
        internal static string ActiveRowFilter = StringDecoder.DecodeString(-1874472020);
        internal static string ClearRowFilter = StringDecoder.DecodeString(-1874466948);
        internal static string SelectPrefix = StringDecoder.DecodeString(-1874472044);
        internal static string FilterPrefix = StringDecoder.DecodeString(-1874472745);
        /// <summary>
        /// Flipped after every chart DrawCharts produces, so consecutive charts alternate between
        /// the two layout branches.
        /// </summary>
        internal bool AlternateChartStyle;
        /// <summary>
        /// Horizontal offset written into each chart's style. It starts at zero and grows by 400
        /// only in the alternating branch, so it advances once per pair of charts: the first five
        /// charts get offsets 0, 0, 400, 400 and 800.
        /// </summary>
        internal int ChartLeftOffset;
        /// <summary>
        /// Created in Page_Load from the connection string held in application state, and its
        /// Connection is shared by nearly every query here. Methods close it at different points,
        /// so callers open it again whenever its State is not Open before running a command.
        /// </summary>
        internal DataAccess Db;
        /// <summary>
        /// Tests whether an hour lies in an inclusive range that may wrap past midnight. When
        /// fromHour is not greater than toHour, the hour must lie between them, so 8 to 17 accepts
        /// 8 and 17 but not 18. When fromHour is greater, the range wraps, so 22 to 6 accepts 23
        /// and 3 but rejects 12. Because &amp; binds tighter than |, the expression reads as (plain
        /// case) | (wrapped case).
        /// </summary>
        internal bool IsHourInRange(int fromHour, int toHour, int hour) {
            bool result = (fromHour <= toHour) & (fromHour <= hour) & (!(hour > toHour)) | (fromHour > toHour) & ((fromHour <= hour) | (!(hour > toHour)));
            return result;
        }
        
        /// <summary>
        /// Returns the last day of the date's month and keeps the time of day. Adding a month and
        /// then subtracting the new day number lands on the end of the original month. For example,
        /// 15 Jan 10:00 becomes 15 Feb, and minus 15 days gives 31 Jan 10:00. For 31 Jan, AddMonths
        /// clamps to 28 Feb in a common year, and minus 28 days again gives 31 Jan.
        /// </summary>
        private System.DateTime GetLastDayOfMonth(System.DateTime date) {
            System.DateTime currentDate = date;
            currentDate = currentDate.AddMonths(1);
            currentDate = currentDate.AddDays(-currentDate.Day);
            return currentDate;
        }
        
        /// <summary>
        /// Steps back Day - 1 days to the first of the month and keeps the time, so 17 Mar 14:30
        /// becomes 1 Mar 14:30. Callers that need midnight strip the time themselves.
        /// </summary>
        private System.DateTime GetFirstDayOfMonth(System.DateTime date) {
            System.DateTime currentDate = date;
            currentDate = currentDate.AddDays(-(currentDate.Day - 1));
            return currentDate;
        }
        
        /// <summary>
        /// Doubles every single quote, so a'b becomes a''b. This lets the value sit inside the
        /// single-quoted literals that the Build methods assemble with string.Format.
        /// </summary>
        private static string EscapeSqlValue(string value) {
            return value.Replace("'", "''");
        }
        
        /// <summary>
        /// Runs on every request. On the first request it fills the year list and checks every
        /// server for an active problem. It rebuilds the history tables only when no problem is
        /// found, then draws either the period stored in session or the current month. On postbacks
        /// it only reacts to a chart entry named in the request parameters. Dropdown change events
        /// reach their own handlers after Page_Load has run.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            // A session without the entry, such as an expired one, is sent away as well.
            if ((Session[StringDecoder.DecodeString(-1874466702)] == null) || (Session[StringDecoder.DecodeString(-1874466702)].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == StringDecoder.DecodeString(-1874466728))) {
                // Response.Redirect with only a URL ends the response, so nothing below runs for a
                // session that fails this check.
                Response.Redirect(StringDecoder.DecodeString(-1874466740));
            }
            BodyTag.Attributes.Add(StringDecoder.DecodeString(-1874466755), StringDecoder.DecodeString(-1874466775));
            // The connection is closed and reopened so the rest of the method starts from an open
            // connection, whatever state DataAccess left it in. Closing an already closed
            // SqlConnection does nothing.
            this.Db = new DataAccess(Application[StringDecoder.DecodeString(-1874466795)].ToString());
            this.Db.Connection.Close();
            this.Db.Connection.Open();
            if ((this.Page.IsPostBack == false)) {
                DropDownListSelectedYear.Items.Clear();
                if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                    this.Db.Connection.Open();
                }
                // The first column of the first row is taken as the earliest date on record, and
                // its year becomes the first year the list offers.
                System.Data.SqlClient.SqlCommand getMinDateAvailabilityCommand = new System.Data.SqlClient.SqlCommand(StringDecoder.DecodeString(-1874472945));
                getMinDateAvailabilityCommand.Connection = this.Db.Connection;
                System.Data.SqlClient.SqlDataReader getMinDateAvailabilityReader = getMinDateAvailabilityCommand.ExecuteReader();
                int fromYear = 0;
                int toYear = 0;
                try {
                    getMinDateAvailabilityReader.Read();
                    // The fallback date is parsed from a fixed pattern filled with the current
                    // year. If the query returns no row, or a value that is not a DateTime,
                    // reading or casting column 0 throws. The empty catch then keeps the fallback,
                    // and the list starts at the fallback's year.
                    System.DateTime minDate = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874472491), System.DateTime.Now.Year));
                    try {
                        minDate = ((System.DateTime)(getMinDateAvailabilityReader[0]));
                    }
                    catch {
                    }
                    fromYear = minDate.Year;
                    toYear = System.DateTime.Now.Year;
                }
                finally {
                    // The finally block closes the reader and the shared connection even when the
                    // read fails, so later steps must reopen the connection before using it.
                    getMinDateAvailabilityReader.Close();
                    getMinDateAvailabilityReader.Dispose();
                    getMinDateAvailabilityCommand.Dispose();
                    this.Db.Connection.Close();
                }
                // One item is added for each year from fromYear to toYear inclusive, and itemIndex
                // ends on the last one, so the newest year is preselected. With an earliest date
                // in 2019 and a current year of 2024, the list holds six items and index 5 is
                // selected.
                int itemIndex = -1;
                for (int curYear = fromYear; (curYear <= toYear); curYear = (curYear + 1)) {
                    DropDownListSelectedYear.Items.Add(curYear.ToString());
                    itemIndex = (itemIndex + 1);
                }
                DropDownListSelectedYear.Items[itemIndex].Selected = true;
                // Stays DateTime.MinValue when the setting cannot be read or cast to DateTime.
                // GetTSoftwareSetting closes the shared connection in its finally block either
                // way.
                System.DateTime LastScanningTime = System.DateTime.MinValue;
                try {
                    LastScanningTime = ((System.DateTime)(this.GetTSoftwareSetting(StringDecoder.DecodeString(-1874472509))));
                }
                catch {
                }
                bool problemServer = false;
                // GetServers leaves the connection as it found it, and GetTSoftwareSetting has
                // just closed it, so it is opened here before the per-server readers run.
                System.Data.DataSet activeProblemsDataSet = this.GetServers();
                if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                    this.Db.Connection.Open();
                }
                // Each server is checked in turn. The reader over current operations stays open on
                // Db.Connection for the whole inner loop, so the queries inside it run on
                // connections of their own.
                foreach (System.Data.DataRow activeProblemsDataRow in activeProblemsDataSet.Tables[0].Rows) {
                    string checkServerName = activeProblemsDataRow[StringDecoder.DecodeString(-1874472529)].ToString().Trim();
                    System.Data.SqlClient.SqlCommand currentOperationsCommand = new System.Data.SqlClient.SqlCommand(StringDecoder.DecodeString(-1874472551));
                    currentOperationsCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874472646), checkServerName);
                    currentOperationsCommand.Connection = this.Db.Connection;
                    System.Data.SqlClient.SqlDataReader currentOperationsReader = currentOperationsCommand.ExecuteReader();
                    if (currentOperationsReader.HasRows) {
                        while (currentOperationsReader.Read()) {
                            string dbCheckServer = currentOperationsReader[StringDecoder.DecodeString(-1874472667)].ToString().Trim();
                            string dbCheckMode = currentOperationsReader[StringDecoder.DecodeString(-1874472682)].ToString();
                            string dbCheckProcess = currentOperationsReader[StringDecoder.DecodeString(-1874481409)].ToString();
                            string[] process = dbCheckProcess.Split(new char[] {
                                        ','});
                            // BuildCheckCommand turns this row's server and process lists into
                            // complete query text, which the adapter below runs.
                            string checkProblemCommand = this.BuildCheckCommand(dbCheckServer, dbCheckProcess);
                            System.Data.SqlClient.SqlCommand processOperationsCommand = new System.Data.SqlClient.SqlCommand(checkProblemCommand);
                            System.Data.DataTable processTable = null;
                            try {
                                // The adapter has a connection of its own: the server's reader is still
                                // open on ConnectToDB.
                                System.Data.SqlClient.SqlDataAdapter proDataAdapter = new System.Data.SqlClient.SqlDataAdapter(checkProblemCommand, Application[StringDecoder.DecodeString(-1874466795)].ToString());
                                System.Data.DataSet proDataset = new System.Data.DataSet();
                                proDataAdapter.Fill(proDataset);
                                System.Data.DataView processView = proDataset.Tables[0].DefaultView;
                                // The view first gets the fixed active-row filter, and the
                                // per-process conditions are appended to it. Blank pieces of the
                                // comma list are skipped, so "a,,b" yields two conditions. The
                                // first condition uses one format and the rest use another, and
                                // the closing text is added once at the end when any condition
                                // exists.
                                processView.RowFilter = ActiveRowFilter;
                                string processRowFilter = string.Empty;
                                bool firstProcess = true;
                                string[] sArray = process;
                                foreach (string checkProcess in sArray) {
                                    if ((checkProcess.Trim().Length >= 1)) {
                                        if (firstProcess) {
                                            processRowFilter = (processRowFilter + string.Format(StringDecoder.DecodeString(-1874481427), checkProcess.Trim()));
                                        }
                                        else {
                                            processRowFilter = (processRowFilter + string.Format(StringDecoder.DecodeString(-1874481450), checkProcess.Trim()));
                                        }
                                        firstProcess = false;
                                    }
                                }
                                if ((processRowFilter.EndsWith(StringDecoder.DecodeString(-1874481475)) == false)
                                            & (processRowFilter != string.Empty)) {
                                    processRowFilter = (processRowFilter + StringDecoder.DecodeString(-1874481475));
                                }
                                if ((processRowFilter != string.Empty)) {
                                    processView.RowFilter = (processView.RowFilter + processRowFilter);
                                }
                                processTable = processView.ToTable();
                                // Any remaining row means this server has an active problem. The
                                // break leaves only the while loop over this server's operations.
                                // The foreach goes on to the next server, and the flag stays set
                                // unless a later failing check clears it.
                                if ((processTable.Rows.Count > 0)) {
                                    problemServer = true;
                                    break;
                                }
                            }
                            catch (System.Exception exc) {
                                // A failing check clears the flag and shows the last scan time in
                                // the label. It also logs a warning with event id 55 that includes
                                // the exception text, then moves on to the next operation row.
                                problemServer = false;
                                LabelActiveProblems.Text = (StringDecoder.DecodeString(-1874481483) + LastScanningTime.ToString());
                                cyvatro.net.unit_aspnetFunctions.LogEvent(StringDecoder.DecodeString(-1874474143), StringDecoder.DecodeString(-1874474216), (StringDecoder.DecodeString(-1874481562) + (System.Environment.NewLine + exc.ToString())), System.Diagnostics.EventLogEntryType.Warning, 55);
                            }
                        }
                    }
                    // The reader is closed before the next server so the next command can use the
                    // same connection. SqlConnection allows only one open reader at a time unless
                    // multiple active result sets are enabled.
                    currentOperationsReader.Close();
                    currentOperationsCommand.Dispose();
                }
                this.Db.Connection.Close();
                // When any server has an active problem, the history is left untouched and the
                // label shows when it was last scanned. Otherwise BuildAvailabilityTable handles
                // rows ending at or after the previous scan time. Only after that is the current
                // time saved, so the next run starts from this one.
                if (problemServer) {
                    LabelActiveProblems.Text = (StringDecoder.DecodeString(-1874481609) + LastScanningTime.ToString());
                }
                else {
                    LabelActiveProblems.Text = string.Empty;
                    this.BuildAvailabilityTable(LastScanningTime);
                    LastScanningTime = DateTime.Now;
                    this.SaveLastScanningTime(LastScanningTime);
                }
                // The name of the first request parameter decides how the period is chosen. When
                // it contains a fixed marker and the session holds dates from an earlier
                // DrawCharts call, that period is restored. When the marker is present but no
                // dates are stored, nothing is drawn here. Without the marker, the current month
                // is shown.
                if ((Request.Params.Keys[0].ToLower().Contains(StringDecoder.DecodeString(-1874481169)) == true)) {
                    if ((Session[StringDecoder.DecodeString(-1874481182)] != null)) {
                        System.DateTime fromDate = System.DateTime.Parse(Session[StringDecoder.DecodeString(-1874481182)].ToString());
                        System.DateTime toDate = System.DateTime.Parse(Session[StringDecoder.DecodeString(-1874481203)].ToString());
                        System.DateTime tmpToDate = this.GetLastDayOfMonth(toDate);
                        tmpToDate = tmpToDate.AddDays(1);
                        // The span runs from the stored start to the day after the last day of the
                        // end month. With starts on the 1st: March alone gives 31 days, April to
                        // June 91, January to June 181, July to December 184, and a full year 365
                        // or 366. Under 40 days selects the month view. Between 40 and 100, both
                        // exclusive, selects the quarter view. Over 100 selects the half-year or
                        // year view.
                        System.TimeSpan substractResult = tmpToDate.Subtract(fromDate);
                        double daysAmount = substractResult.TotalDays;
                        if ((daysAmount < 40)) {
                            // Each branch selects its view type, reselects the stored end year in
                            // the year list, and then runs
                            // DropDownListSelector_SelectedIndexChanged. That handler shows the
                            // right list and redraws through that list's own handler.
                            DropDownListSelector.SelectedIndex = 0;
                            DropDownListSelectedYear.ClearSelection();
                            foreach (System.Web.UI.WebControls.ListItem item in DropDownListSelectedYear.Items) {
                                if ((item.Value.ToString() == toDate.Year.ToString())) {
                                    item.Selected = true;
                                    break;
                                }
                            }
                            DropDownListMonth.ClearSelection();
                            // Month m is selected at index m - 1, which matches the list only when
                            // its items run from January to December.
                            DropDownListMonth.SelectedIndex = (toDate.Month - 1);
                            this.DropDownListSelector_SelectedIndexChanged(sender, e);
                        }
                        if (((daysAmount > 40)
                                    & (daysAmount < 100))) {
                            DropDownListSelector.SelectedIndex = 1;
                            DropDownListSelectedYear.ClearSelection();
                            foreach (System.Web.UI.WebControls.ListItem item in DropDownListSelectedYear.Items) {
                                if ((item.Value.ToString() == toDate.Year.ToString())) {
                                    item.Selected = true;
                                    break;
                                }
                            }
                            DropDownListQuarter.ClearSelection();
                            // The start month picks the quarter: before April is the first, April
                            // the second, July the third, and October or later the fourth.
                            if ((fromDate.Month < 4)) {
                                DropDownListQuarter.SelectedIndex = 0;
                            }
                            if ((fromDate.Month == 4)) {
                                DropDownListQuarter.SelectedIndex = 1;
                            }
                            if ((fromDate.Month == 7)) {
                                DropDownListQuarter.SelectedIndex = 2;
                            }
                            if ((fromDate.Month >= 10)) {
                                DropDownListQuarter.SelectedIndex = 3;
                            }
                            this.DropDownListSelector_SelectedIndexChanged(sender, e);
                        }
                        if ((daysAmount > 100)) {
                            DropDownListSelector.SelectedIndex = 2;
                            DropDownListSelectedYear.ClearSelection();
                            foreach (System.Web.UI.WebControls.ListItem item in DropDownListSelectedYear.Items) {
                                if ((item.Value.ToString() == toDate.Year.ToString())) {
                                    item.Selected = true;
                                    break;
                                }
                            }
                            DropDownListYear.ClearSelection();
                            // Index 0 is January to June (start in January, end before December).
                            // Index 2 is the whole year (January to December), and index 1 is the
                            // half starting in July. These are the same three ranges that
                            // DropDownListYear_SelectedIndexChanged builds.
                            if (((fromDate.Month == 1)
                                        & (toDate.Month < 12))) {
                                DropDownListYear.SelectedIndex = 0;
                            }
                            if (((fromDate.Month == 1)
                                        & (toDate.Month == 12))) {
                                DropDownListYear.SelectedIndex = 2;
                            }
                            if ((fromDate.Month == 7)) {
                                DropDownListYear.SelectedIndex = 1;
                            }
                            this.DropDownListSelector_SelectedIndexChanged(sender, e);
                            return;
                        }
                    }
                }
                else {
                    // Without the marker in the first parameter name, the current calendar month
                    // is selected and drawn for the preselected year. On a first request that is
                    // the last year in the list.
                    DropDownListMonth.ClearSelection();
                    DropDownListMonth.SelectedIndex = (System.DateTime.Now.Month - 1);
                    this.DropDownListMonth_SelectedIndexChanged(sender, e);
                    return;
                }
            }
            else {
                // On a postback, a request parameter containing a fixed marker names a session
                // entry that holds an outage DataView stored by DrawCharts. That view is copied
                // under a shared key, which PreserveSessionSettings later reads, and
                // Chart1_PreRender redirects the browser. Parameters are read by position.
                if (Request.Params[1].ToLower().Contains(StringDecoder.DecodeString(-1874481218))) {
                    string viewName = Request.Params[1].Trim();
                    System.Data.DataView validAccordDataView = ((System.Data.DataView)(Session[viewName]));
                    Session.Add(StringDecoder.DecodeString(-1874481235), validAccordDataView);
                    this.Chart1_PreRender(sender, new System.Web.UI.WebControls.ImageMapEventArgs(Request.Params[1]));
                    if ((this.DropDownListSelector.SelectedIndex == 0)) {
                        this.DropDownListMonth_SelectedIndexChanged(sender, e);
                    }
                    if ((this.DropDownListSelector.SelectedIndex == 1)) {
                        this.DropDownListQuarter_SelectedIndexChanged(sender, e);
                    }
                    if ((this.DropDownListSelector.SelectedIndex == 2)) {
                        this.DropDownListYear_SelectedIndexChanged(sender, e);
                    }
                }
                // Same handling for the parameter at index 2, followed by a redraw of the stored
                // session period through DrawCharts.
                if (Request.Params[2].ToLower().Contains(StringDecoder.DecodeString(-1874481218))) {
                    string viewName = Request.Params[2].Trim();
                    System.Data.DataView validAccordDataView = ((System.Data.DataView)(Session[viewName]));
                    Session.Add(StringDecoder.DecodeString(-1874481235), validAccordDataView);
                    this.Chart1_PreRender(sender, new System.Web.UI.WebControls.ImageMapEventArgs(Request.Params[1]));
                    if ((Session[StringDecoder.DecodeString(-1874481182)] != null)) {
                        System.DateTime fromDate = System.DateTime.Parse(Session[StringDecoder.DecodeString(-1874481182)].ToString());
                        System.DateTime toDate = System.DateTime.Parse(Session[StringDecoder.DecodeString(-1874481203)].ToString());
                        System.TimeSpan substractResult = (toDate - fromDate);
                        double daysAmount = substractResult.TotalDays;
                        this.DrawCharts(fromDate, toDate, new object());
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs commandText on the shared connection with scanningTime bound to a single named
        /// parameter, and returns everything it read. SqlDataAdapter.Fill opens a closed connection
        /// and closes it again afterwards, but leaves an open one open, so this call does not
        /// change the connection's state.
        /// </summary>
        private System.Data.DataSet FillDataSet(string commandText, System.DateTime scanningTime) {
            System.Data.DataSet result = new System.Data.DataSet();
            System.Data.SqlClient.SqlDataAdapter dataAdapter = new System.Data.SqlClient.SqlDataAdapter(commandText, this.Db.Connection);
            dataAdapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874481250), scanningTime);
            dataAdapter.Fill(result);
            dataAdapter.Dispose();
            return result;
        }
        
        /// <summary>
        /// Builds a query from FilterPrefix followed by one clause per comma-separated server name,
        /// each trimmed and quote-escaped. The first clause uses one format and the rest use
        /// another, and the closing text is appended once. Empty pieces are not skipped here, so
        /// "a,,b" yields three clauses, the middle one with an empty name.
        /// </summary>
        private string BuildFilterCommand(string servers, string processes) {
            char[] charSeparators = new char[] {
                    ','};
            string[] procList = servers.Split(charSeparators);
            string checkTopCommand = TWebformAvailability.FilterPrefix;
            bool firstItem = true;
            string whereClause = string.Empty;
            foreach (string proc in procList) {
                if (firstItem) {
                    whereClause = (whereClause + string.Format(StringDecoder.DecodeString(-1874481266), EscapeSqlValue(proc.Trim())));
                }
                else {
                    whereClause = (whereClause + string.Format(StringDecoder.DecodeString(-1874481297), EscapeSqlValue(proc.Trim())));
                }
                firstItem = false;
            }
            if (((whereClause.EndsWith(StringDecoder.DecodeString(-1874481475)) == false)
                        & (whereClause != string.Empty))) {
                whereClause = (whereClause + StringDecoder.DecodeString(-1874481475));
            }
            checkTopCommand = (checkTopCommand + whereClause);
            return checkTopCommand;
        }
        
        /// <summary>
        /// Builds the same server clause as BuildFilterCommand, but starts from SelectPrefix. When
        /// a process list is given and the text lacks a fixed marker, JoinOperator is inserted just
        /// before the last occurrence of the closing text. Split always returns at least one piece,
        /// so the clause and its closing text are always present and LastIndexOf finds a position.
        /// </summary>
        private string BuildSelectCommand(string servers, string processes) {
            char[] charSeparators = new char[] {
                    ','};
            string[] procList = servers.Split(charSeparators);
            string checkProcessCommand = TWebformAvailability.SelectPrefix;
            bool firstItem = true;
            string whereClause = string.Empty;
            foreach (string proc in procList) {
                if (firstItem) {
                    whereClause = (whereClause + string.Format(StringDecoder.DecodeString(-1874481266), EscapeSqlValue(proc.Trim())));
                }
                else {
                    whereClause = (whereClause + string.Format(StringDecoder.DecodeString(-1874481297), EscapeSqlValue(proc.Trim())));
                }
                firstItem = false;
            }
            if (((whereClause.EndsWith(StringDecoder.DecodeString(-1874481475)) == false)
                        & (whereClause != string.Empty))) {
                whereClause = (whereClause + StringDecoder.DecodeString(-1874481475));
            }
            checkProcessCommand = (checkProcessCommand + whereClause);
            if (((processes.Trim().Length > 0) && (checkProcessCommand.Contains(StringDecoder.DecodeString(-1874481334)) == false))) {
                checkProcessCommand = checkProcessCommand.Insert(checkProcessCommand.LastIndexOf(StringDecoder.DecodeString(-1874481475)), TWebformAvailability.JoinOperator);
            }
            return checkProcessCommand;
        }
        
        /// <summary>
        /// Processes each server's outage rows that end at or after scanningTime and writes them to
        /// the history tables. For each server it reads two result sets, filters them to the
        /// server's processes, and splits rows that cross a month boundary. It then marks each row
        /// against the configured days and hours, bulk inserts the distinct rows, and groups nested
        /// time ranges into header and detail records. A final pass updates rows whose looked-up
        /// value is empty.
        /// </summary>
        internal void BuildAvailabilityTable(System.DateTime scanningTime) {
            try {
                System.Data.DataSet serversDataSet = this.GetServers();
                foreach (System.Data.DataRow serversDataRow in serversDataSet.Tables[0].Rows) {
                    string sqlCheckServer = serversDataRow[StringDecoder.DecodeString(-1874472667)].ToString().Trim();
                    string sqlCheckProcess = serversDataRow[StringDecoder.DecodeString(-1874481409)].ToString();
                    string[] process = sqlCheckProcess.Split(new char[] {
                                ','});
                    string checkDays = serversDataRow[StringDecoder.DecodeString(-1874481406)].ToString();
                    string checkHours = serversDataRow[StringDecoder.DecodeString(-1874481946)].ToString();
                    // Both queries get a fixed suffix and take scanningTime as their only
                    // parameter, through FillDataSet.
                    string currentValidationCommand = this.BuildSelectCommand(sqlCheckServer, sqlCheckProcess);
                    currentValidationCommand = (currentValidationCommand + StringDecoder.DecodeString(-1874481996));
                    System.Data.DataSet checkTopDataSet = this.FillDataSet(currentValidationCommand, scanningTime);
                    System.Data.DataView dataView1 = checkTopDataSet.Tables[0].DefaultView;
                    dataView1.RowFilter = ClearRowFilter;
                    string rowFilter1 = string.Empty;
                    bool firstItem = true;
                    string[] checkTopArray = process;
                    foreach (string checkTopProcess in checkTopArray) {
                        if ((checkTopProcess.Trim().Length >= 1)) {
                            if (firstItem) {
                                rowFilter1 = (rowFilter1 + string.Format(StringDecoder.DecodeString(-1874481427), checkTopProcess.Trim()));
                            }
                            else {
                                rowFilter1 = (rowFilter1 + string.Format(StringDecoder.DecodeString(-1874481450), checkTopProcess.Trim()));
                            }
                            firstItem = false;
                        }
                    }
                    if (((rowFilter1.EndsWith(StringDecoder.DecodeString(-1874481475)) == false)
                                & (rowFilter1 != string.Empty))) {
                        rowFilter1 = (rowFilter1 + StringDecoder.DecodeString(-1874481475));
                    }
                    if ((rowFilter1 != string.Empty)) {
                        // When the view's filter is still empty after trimming, the process
                        // conditions must stand alone. Five characters are therefore cut at the
                        // first occurrence of the joining text that BuildCheckCommand also places
                        // before its server clause. When the view already has a filter, the
                        // conditions are appended unchanged.
                        if ((dataView1.RowFilter.Trim() == string.Empty)) {
                            dataView1.RowFilter = (dataView1.RowFilter + rowFilter1.Remove(rowFilter1.IndexOf(StringDecoder.DecodeString(-1874482022)), 5));
                        }
                        else {
                            dataView1.RowFilter = (dataView1.RowFilter + rowFilter1);
                        }
                    }
                    System.Data.DataTable dataTable1 = dataView1.ToTable();
                    string currentCheckProcessCommand = this.BuildFilterCommand(sqlCheckServer, sqlCheckProcess);
                    currentCheckProcessCommand = (currentCheckProcessCommand + StringDecoder.DecodeString(-1874481996));
                    System.Data.DataSet checkProcessDataSet = this.FillDataSet(currentCheckProcessCommand, scanningTime);
                    System.Data.DataView dataView2 = checkProcessDataSet.Tables[0].DefaultView;
                    dataView2.RowFilter = ClearRowFilter;
                    string rowFilter2 = string.Empty;
                    bool firstProcessItem = true;
                    checkTopArray = process;
                    for (int index = 0; (index < checkTopArray.Length); index = (index + 1)) {
                        string checkProcessProcess = checkTopArray[index];
                        if ((checkProcessProcess.Trim().Length >= 1)) {
                            if (firstProcessItem) {
                                rowFilter2 = (rowFilter2 + string.Format(StringDecoder.DecodeString(-1874481427), checkProcessProcess.Trim()));
                            }
                            else {
                                rowFilter2 = (rowFilter2 + string.Format(StringDecoder.DecodeString(-1874481450), checkProcessProcess.Trim()));
                            }
                            firstProcessItem = false;
                        }
                    }
                    if ((rowFilter2.EndsWith(StringDecoder.DecodeString(-1874481475)) == false)
                                & (rowFilter2 != string.Empty)) {
                        rowFilter2 = (rowFilter2 + StringDecoder.DecodeString(-1874481475));
                    }
                    if ((rowFilter2 != string.Empty)) {
                        if ((dataView2.RowFilter.Trim() == string.Empty)) {
                            dataView2.RowFilter = (dataView2.RowFilter + rowFilter2.Remove(rowFilter2.IndexOf(StringDecoder.DecodeString(-1874482022)), 5));
                        }
                        else {
                            dataView2.RowFilter = (dataView2.RowFilter + rowFilter2);
                        }
                    }
                    System.Data.DataTable dataTable2 = dataView2.ToTable();
                    // Rows from the second query lose one column and are then appended to the
                    // first table. ImportRow matches columns by name.
                    if ((dataTable2.Rows.Count > 0)) {
                        dataTable2.Columns.Remove(StringDecoder.DecodeString(-1874482034));
                        foreach (System.Data.DataRow row in dataTable2.Rows) {
                            dataTable1.ImportRow(row);
                        }
                    }
                    // Three working columns are added: two integers, and a flag set later by the
                    // day and hour check. tempDataTable copies this schema with no rows. It
                    // receives every row that survives the checks below, including the extra rows
                    // created when a row is split across months.
                    if ((dataTable1.Rows.Count > 0)) {
                        System.Collections.Generic.List<System.Data.DataRow> rowsExistsInRange = new System.Collections.Generic.List<System.Data.DataRow>();
                        dataTable1.Columns.Add(StringDecoder.DecodeString(-1874482055), typeof(int));
                        dataTable1.Columns.Add(StringDecoder.DecodeString(-1874482070), typeof(int));
                        dataTable1.Columns.Add(StringDecoder.DecodeString(-1874482082), typeof(bool));
                        System.Data.DataTable tempDataTable = dataTable1.Copy();
                        tempDataTable.Rows.Clear();
                        foreach (System.Data.DataRow row in dataTable1.Rows) {
                            string checkRow = row[StringDecoder.DecodeString(-1874466966)].ToString();
                            // Rows whose description column contains any of four fixed texts are
                            // left out entirely. Of the rest, only rows ending at or after
                            // scanningTime go on, so each run handles the rows that end since the
                            // previously saved scan time.
                            if ((row[StringDecoder.DecodeString(-1874466966)].ToString().Contains(StringDecoder.DecodeString(-1874482105)) == false)
                                        && (row[StringDecoder.DecodeString(-1874466966)].ToString().Contains(StringDecoder.DecodeString(-1874481682)) == false)
                                        && (row[StringDecoder.DecodeString(-1874466966)].ToString().Contains(StringDecoder.DecodeString(-1874481740)) == false)
                                        && (row[StringDecoder.DecodeString(-1874466966)].ToString().Contains(StringDecoder.DecodeString(-1874481843)) == false)) {
                                System.DateTime fromTime = System.DateTime.Parse(row[StringDecoder.DecodeString(-1874481862)].ToString());
                                System.DateTime toTime = System.DateTime.Parse(row[StringDecoder.DecodeString(-1874481878)].ToString());
                                if ((toTime >= scanningTime)) {
                                    rowsExistsInRange.Add(row);
                                    int fromMonth = fromTime.Month;
                                    int toMonth = toTime.Month;
                                    // An outage that crosses into another month is cut at the
                                    // boundary, so each month's totals see only their own part.
                                    // The code works by position: column 0 holds the duration in
                                    // minutes, column 3 the start and column 4 the end.
                                    if ((fromMonth != toMonth)) {
                                        // day23 is the last second of the start month, and day1 is
                                        // midnight on the first of the end month. For a row from
                                        // 30 Jan 22:00 to 2 Feb 06:00, day23 is 31 Jan 23:59:59
                                        // and day1 is 1 Feb 00:00:00.
                                        System.DateTime day23 = this.GetLastDayOfMonth(fromTime);
                                        day23 = day23.AddHours((23 - day23.Hour));
                                        day23 = day23.AddMinutes((59 - day23.Minute));
                                        day23 = day23.AddSeconds((59 - day23.Second));
                                        System.DateTime day1 = this.GetFirstDayOfMonth(toTime);
                                        day1 = day1.AddHours((-1 * day1.Hour));
                                        day1 = day1.AddMinutes((-1 * day1.Minute));
                                        day1 = day1.AddSeconds((-1 * day1.Second));
                                        System.DateTime lastRowTime = ((System.DateTime)(rowsExistsInRange[(rowsExistsInRange.Count - 1)][4]));
                                        // The server id is set before ItemArray is copied, so the
                                        // extra row carries it as well.
                                        row[StringDecoder.DecodeString(-1874482055)] = int.Parse(serversDataRow[StringDecoder.DecodeString(-1874482055)].ToString());
                                        // The extra row copies every value except two. The start
                                        // becomes day1, and the duration is recomputed as minutes
                                        // from day1 to the original end. In the example, 1 Feb
                                        // 00:00 to 2 Feb 06:00 is 1800 minutes.
                                        System.Data.DataRow day1FakeRow = tempDataTable.NewRow();
                                        object[] day1FakeRowItemArray = row.ItemArray;
                                        int day1FakeItemArrayIndex = 0;
                                        foreach (object day1FakeRowItem in day1FakeRowItemArray) {
                                            if ((day1FakeItemArrayIndex == 3)) {
                                                day1FakeRow[day1FakeItemArrayIndex] = day1;
                                                day1FakeItemArrayIndex = (day1FakeItemArrayIndex + 1);
                                                continue;
                                            }
                                            if ((day1FakeItemArrayIndex == 0)) {
                                                System.DateTime origTime = System.DateTime.Parse(day1FakeRowItemArray[4].ToString());
                                                System.TimeSpan durTo1 = (origTime - day1);
                                                day1FakeRow[day1FakeItemArrayIndex] = durTo1.TotalMinutes;
                                                day1FakeItemArrayIndex = (day1FakeItemArrayIndex + 1);
                                                continue;
                                            }
                                            day1FakeRow[day1FakeItemArrayIndex] = day1FakeRowItem;
                                            day1FakeItemArrayIndex = (day1FakeItemArrayIndex + 1);
                                        }
                                        tempDataTable.Rows.Add(day1FakeRow);
                                        // The original row is then cut at day23. Its end becomes
                                        // 31 Jan 23:59:59, and its duration becomes the time from
                                        // 30 Jan 22:00 to that point, about 1559.98 minutes.
                                        System.TimeSpan durationTo23 = (day23 - fromTime);
                                        row[4] = day23;
                                        row[0] = durationTo23.TotalMinutes;
                                    }
                                    // Every qualifying row, split or not, gets the server id and
                                    // is copied field by field into tempDataTable.
                                    row[StringDecoder.DecodeString(-1874482055)] = int.Parse(serversDataRow[StringDecoder.DecodeString(-1874482055)].ToString());
                                    System.Data.DataRow day23FakeRow = tempDataTable.NewRow();
                                    object[] day23XFakeRowItemArray = row.ItemArray;
                                    int day23FakeItemArrayIndex = 0;
                                    foreach (object day23FakeRowItem in day23XFakeRowItemArray) {
                                        day23FakeRow[day23FakeItemArrayIndex] = day23FakeRowItem;
                                        day23FakeItemArrayIndex = (day23FakeItemArrayIndex + 1);
                                    }
                                    tempDataTable.Rows.Add(day23FakeRow);
                                }
                            }
                        }
                        // Two columns are renamed so the day check, the grouping loop, the
                        // distinct projection and the bulk copy can all refer to them by their new
                        // names.
                        tempDataTable.Columns[StringDecoder.DecodeString(-1874481904)].ColumnName = StringDecoder.DecodeString(-1874481920);
                        tempDataTable.Columns[StringDecoder.DecodeString(-1874482452)].ColumnName = StringDecoder.DecodeString(-1874482470);
                        // Unless the days setting equals a fixed value, it is reduced to a day
                        // list. A setting containing the range separator is replaced by one of two
                        // preset lists, depending on a further marker. A setting containing
                        // another marker is replaced by a third preset.
                        if ((checkDays.ToLower().Trim() != StringDecoder.DecodeString(-1874475535))) {
                            string checkProc = checkDays.Trim();
                            if ((checkDays.Contains(StringDecoder.DecodeString(-1874464849)) == true)) {
                                if ((checkDays.ToLower().Trim().Contains(StringDecoder.DecodeString(-1874482489)) == true)) {
                                    checkProc = StringDecoder.DecodeString(-1874482504);
                                }
                                else {
                                    checkProc = StringDecoder.DecodeString(-1874482545);
                                }
                            }
                            if ((checkProc.ToLower().Contains(StringDecoder.DecodeString(-1874482571)) == true)) {
                                checkProc = StringDecoder.DecodeString(-1874482588);
                            }
                            // A row is checked only when the English DayOfWeek name of its start
                            // or end appears anywhere in the day list (ignoring case) and the
                            // hours setting lacks a fixed marker. Rows on unlisted days keep an
                            // empty flag.
                            foreach (System.Data.DataRow row in tempDataTable.Rows) {
                                System.DateTime prDT1 = ((System.DateTime)(row[StringDecoder.DecodeString(-1874481920)]));
                                System.DateTime prDT2 = ((System.DateTime)(row[StringDecoder.DecodeString(-1874482470)]));
                                string dayOfWeek1 = prDT1.DayOfWeek.ToString();
                                string dayOfWeek2 = prDT2.DayOfWeek.ToString();
                                if ((((checkProc.ToLower().Contains(dayOfWeek1.ToLower()) == true)
                                            | (checkProc.ToLower().Contains(dayOfWeek2.ToLower()) == true))
                                            && (checkHours.ToLower().Trim().Contains(StringDecoder.DecodeString(-1874475535)) == false))) {
                                    // A blank hours setting stops the marking loop, so this row
                                    // and every remaining row keep no flag value.
                                    if ((string.IsNullOrEmpty(checkHours.Trim()) == true)) {
                                        break;
                                    }
                                    // Hours are two integers around the separator, such as 8 and
                                    // 17. A row is flagged true only when both its start hour and
                                    // its end hour pass IsHourInRange. An end whose hour equals
                                    // the upper limit but has minutes past zero forces false. So
                                    // 09:15 to 16:40 is true, while 09:15 to 17:30 is false.
                                    int fromProcTime = int.Parse(checkHours.Substring(0, checkHours.IndexOf(StringDecoder.DecodeString(-1874464849))));
                                    int toProcTime = int.Parse(checkHours.Substring((checkHours.IndexOf(StringDecoder.DecodeString(-1874464849)) + 1)));
                                    bool firstCheckTime = this.IsHourInRange(fromProcTime, toProcTime, prDT1.Hour);
                                    bool secondCheckTime = this.IsHourInRange(fromProcTime, toProcTime, prDT2.Hour);
                                    if (((prDT2.Hour == toProcTime)
                                                & (prDT2.Minute > 0))) {
                                        firstCheckTime = false;
                                    }
                                    if ((firstCheckTime & secondCheckTime)) {
                                        row[StringDecoder.DecodeString(-1874482082)] = true;
                                    }
                                    else {
                                        row[StringDecoder.DecodeString(-1874482082)] = false;
                                    }
                                    continue;
                                }
                            }
                        }
                        System.Data.DataView dataView3 = tempDataTable.DefaultView;
                        dataView3.RowFilter = ClearRowFilter;
                        // ToTable with distinct set to true keeps one row per unique combination
                        // of the seven listed columns, so duplicate rows are dropped before the
                        // insert.
                        System.Data.DataTable newTable = dataView3.ToTable(true, new string[] {
                                    StringDecoder.DecodeString(-1874481973),
                                    StringDecoder.DecodeString(-1874481920),
                                    StringDecoder.DecodeString(-1874482470),
                                    StringDecoder.DecodeString(-1874466966),
                                    StringDecoder.DecodeString(-1874482645),
                                    StringDecoder.DecodeString(-1874469681),
                                    StringDecoder.DecodeString(-1874482082)});
                        this.BulkInsertHistory(newTable);
                        // New group ids continue after the highest id already stored. When the
                        // table is empty, the value read is DBNull, the cast throws, and numbering
                        // starts at 1.
                        int chartIntId = 1;
                        System.Data.SqlClient.SqlCommand chartMaxHisGraphIdCommand = new System.Data.SqlClient.SqlCommand(StringDecoder.DecodeString(-1874482676));
                        chartMaxHisGraphIdCommand.Connection = this.Db.Connection;
                        if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                            this.Db.Connection.Open();
                        }
                        System.Data.SqlClient.SqlDataReader chartMaxHisGraphIdReader = chartMaxHisGraphIdCommand.ExecuteReader();
                        try {
                            chartMaxHisGraphIdReader.Read();
                            try {
                                chartIntId = ((int)(chartMaxHisGraphIdReader[0])) + 1;
                            }
                            catch (System.Exception exc) {
                                // The Sqlserver table was empty 
                            }
                        }
                        finally {
                            chartMaxHisGraphIdReader.Close();
                            chartMaxHisGraphIdReader.Dispose();
                        }
                        int currentServerID = int.Parse(serversDataRow[StringDecoder.DecodeString(-1874482055)].ToString());
                        System.Data.DataView dataView4 = newTable.DefaultView;
                        // Rows are sorted with a fixed sort expression before grouping, because
                        // the grouping loop compares each row with the rows that follow it.
                        dataView4.Sort = StringDecoder.DecodeString(-1874482214);
                        System.Data.DataTable updatedTable = dataView4.ToTable();
                        dataView4.Dispose();
                        // Groups rows whose ranges nest, starting at rowIndex. Each following row
                        // that lies inside the current range joins the group, and headerToTime
                        // tracks the latest end seen. The first row that does not fit, or the end
                        // of the table, closes the group. A header record and then a detail record
                        // with the duration in minutes and the flag are inserted under chartIntId,
                        // and rowIndex moves to the first ungrouped row.
                        for (int rowIndex = 0; (rowIndex < updatedTable.Rows.Count); rowIndex = (rowIndex + 1)) {
                            System.DateTime headerFromTime = System.DateTime.MinValue;
                            System.DateTime headerToTime = System.DateTime.MinValue;
                            System.DateTime curFromTime = ((System.DateTime)(updatedTable.Rows[rowIndex][StringDecoder.DecodeString(-1874481920)]));
                            System.DateTime curToTime = ((System.DateTime)(updatedTable.Rows[rowIndex][StringDecoder.DecodeString(-1874482470)]));
                            int rangeIndex = 0;
                            for (int rangeSubIndex = rowIndex; (rangeSubIndex <= updatedTable.Rows.Count); rangeSubIndex = (rangeSubIndex + 1)) {
                                bool impactingState = false;
                                try {
                                    if (updatedTable.Columns.Contains(StringDecoder.DecodeString(-1874482082))) {
                                        // The flag always comes from the group's first row. It
                                        // stays false when the column holds no value that
                                        // bool.TryParse accepts.
                                        bool.TryParse(updatedTable.Rows[rowIndex][StringDecoder.DecodeString(-1874482082)].ToString(), out impactingState);
                                    }
                                }
                                catch {
                                }
                                // Reaching rangeSubIndex == Count means the table ran out while a
                                // group was still open, so the group is written here.
                                if ((rangeSubIndex == updatedTable.Rows.Count)) {
                                    System.Data.SqlClient.SqlCommand chartInsertHistoryGraphCommand = new System.Data.SqlClient.SqlCommand(StringDecoder.DecodeString(-1874482238), this.Db.Connection);
                                    chartInsertHistoryGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482404), chartIntId);
                                    chartInsertHistoryGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482423), headerFromTime);
                                    chartInsertHistoryGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482954), headerToTime);
                                    chartInsertHistoryGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482980), currentServerID);
                                    if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                                        this.Db.Connection.Open();
                                    }
                                    // The detail insert runs only when the header insert affected
                                    // at least one row.
                                    int chartFullHistoryGraphExecRet = chartInsertHistoryGraphCommand.ExecuteNonQuery();
                                    chartInsertHistoryGraphCommand.Dispose();
                                    if ((chartFullHistoryGraphExecRet > 0)) {
                                        System.Data.SqlClient.SqlCommand chartInsertHGraphCommand = new System.Data.SqlClient.SqlCommand(StringDecoder.DecodeString(-1874482994), this.Db.Connection);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482404), chartIntId);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482980), currentServerID);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482423), headerFromTime);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482708), headerToTime);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482727), headerToTime.Subtract(headerFromTime).TotalMinutes);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482742), impactingState);
                                        if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                                            this.Db.Connection.Open();
                                        }
                                        chartFullHistoryGraphExecRet = chartInsertHGraphCommand.ExecuteNonQuery();
                                        chartInsertHGraphCommand.Dispose();
                                        // rangeIndex counts the rows grouped so far. Take rows A,
                                        // then B inside A, then C outside both. Starting at
                                        // rowIndex 0, the loop gathers A and B, and rangeIndex is
                                        // 2 when C is reached. rowIndex becomes 1, and the loop's
                                        // increment moves it to C.
                                        rowIndex = ((rowIndex + rangeIndex) - 1);
                                        break;
                                    }
                                }
                                System.DateTime rangeCurFromTime = ((System.DateTime)(updatedTable.Rows[rangeSubIndex][StringDecoder.DecodeString(-1874481920)]));
                                System.DateTime rangeCurToTime = ((System.DateTime)(updatedTable.Rows[rangeSubIndex][StringDecoder.DecodeString(-1874482470)]));
                                // A row joins the group only when it lies inside the current
                                // range. The range then shrinks to that row, so a later row must
                                // fit inside the latest member, not the first one.
                                if ((rangeCurFromTime >= curFromTime)
                                            && (rangeCurToTime <= curToTime)) {
                                    curFromTime = rangeCurFromTime;
                                    curToTime = rangeCurToTime;
                                    headerFromTime = ((System.DateTime)(updatedTable.Rows[rowIndex][StringDecoder.DecodeString(-1874481920)]));
                                    if ((((System.DateTime)(updatedTable.Rows[rangeSubIndex][StringDecoder.DecodeString(-1874482470)])) > headerToTime)) {
                                        headerToTime = ((System.DateTime)(updatedTable.Rows[rangeSubIndex][StringDecoder.DecodeString(-1874482470)]));
                                    }
                                }
                                else {
                                    // Same header and detail inserts as in the end-of-table case,
                                    // written when a row falls outside the range.
                                    System.Data.SqlClient.SqlCommand chartInsertHistoryGraphCommand = new System.Data.SqlClient.SqlCommand(StringDecoder.DecodeString(-1874482238), this.Db.Connection);
                                    chartInsertHistoryGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482404), chartIntId);
                                    chartInsertHistoryGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482423), headerFromTime);
                                    chartInsertHistoryGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482954), headerToTime);
                                    chartInsertHistoryGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482980), currentServerID);
                                    if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                                        this.Db.Connection.Open();
                                    }
                                    int chartFullHistoryGraphExecRet = chartInsertHistoryGraphCommand.ExecuteNonQuery();
                                    chartInsertHistoryGraphCommand.Dispose();
                                    if ((chartFullHistoryGraphExecRet > 0)) {
                                        System.Data.SqlClient.SqlCommand chartInsertHGraphCommand = new System.Data.SqlClient.SqlCommand(StringDecoder.DecodeString(-1874482994), this.Db.Connection);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482404), chartIntId);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482980), currentServerID);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482423), headerFromTime);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482708), headerToTime);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482727), headerToTime.Subtract(headerFromTime).TotalMinutes);
                                        chartInsertHGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482742), impactingState);
                                        if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                                            this.Db.Connection.Open();
                                        }
                                        chartFullHistoryGraphExecRet = chartInsertHGraphCommand.ExecuteNonQuery();
                                        chartInsertHGraphCommand.Dispose();
                                        rowIndex = ((rowIndex + rangeIndex) - 1);
                                        break;
                                    }
                                }
                                rangeIndex = (rangeIndex + 1);
                            }
                            // Each group uses one id, so the next group gets the following number.
                            chartIntId = (chartIntId + 1);
                        }
                    }
                }
                // After all servers are done, the rows since scanningTime are read back. For each
                // one, the last record with that id is looked up. When a fixed column of that
                // record is empty (DBNull gives an empty string), a third command updates it. A
                // failure on one row is ignored, so the others still run.
                string prepareForDisplayCommand = StringDecoder.DecodeString(-1874482772);
                string prepareForDisplayReadLastCommand = StringDecoder.DecodeString(-1874482852);
                string setCurrentForLastCommand = StringDecoder.DecodeString(-1874483534);
                if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                    this.Db.Connection.Open();
                }
                System.Data.SqlClient.SqlDataAdapter prepareForDisplayAdapter = new System.Data.SqlClient.SqlDataAdapter(prepareForDisplayCommand, this.Db.Connection);
                prepareForDisplayAdapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874483597), scanningTime);
                System.Data.DataSet prepareForDisplayDataSet = new System.Data.DataSet();
                prepareForDisplayAdapter.Fill(prepareForDisplayDataSet);
                foreach (System.Data.DataRow prepareForDisplayDataRow in prepareForDisplayDataSet.Tables[0].Rows) {
                    try {
                        int hisId = int.Parse(prepareForDisplayDataRow[StringDecoder.DecodeString(-1874483624)].ToString());
                        System.Data.SqlClient.SqlCommand readLastRecordCommand = new System.Data.SqlClient.SqlCommand(prepareForDisplayReadLastCommand, this.Db.Connection);
                        readLastRecordCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482404), hisId);
                        if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                            this.Db.Connection.Open();
                        }
                        System.Data.SqlClient.SqlDataReader readLastRecordReader = readLastRecordCommand.ExecuteReader();
                        readLastRecordReader.Read();
                        object nullVal = readLastRecordReader[StringDecoder.DecodeString(-1874483644)];
                        readLastRecordReader.Close();
                        if (string.IsNullOrEmpty(nullVal.ToString())) {
                            System.Data.SqlClient.SqlCommand chartSetCurrentHistoryGraphCommand = new System.Data.SqlClient.SqlCommand(setCurrentForLastCommand, this.Db.Connection);
                            chartSetCurrentHistoryGraphCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874482404), hisId);
                            if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                                this.Db.Connection.Open();
                            }
                            chartSetCurrentHistoryGraphCommand.ExecuteNonQuery();
                            chartSetCurrentHistoryGraphCommand.Dispose();
                        }
                        readLastRecordCommand.Dispose();
                    }
                    catch (System.Exception exc) {
                        // Something went wrong with one of the servers. 
                    }
                }
            }
            catch (System.Exception exc) {
                // Any failure stops processing of the remaining servers. It is logged as an error
                // with event id 112 and the exception message, and shown to the user as an alert.
                cyvatro.net.unit_aspnetFunctions.LogEvent(StringDecoder.DecodeString(-1874474143), StringDecoder.DecodeString(-1874474216), (StringDecoder.DecodeString(-1874483656) + exc.Message), System.Diagnostics.EventLogEntryType.Error, 112);
                Alerts.Show(StringDecoder.DecodeString(-1874483701));
            }
        }
        
        /// <summary>
        /// Copies the rows of historyTable into a fixed destination table in one bulk operation,
        /// mapping each listed column to the destination column of the same name. TableLock locks
        /// the table for the copy, FireTriggers lets insert triggers run, and
        /// UseInternalTransaction commits or rolls back the batch on its own. The external
        /// transaction argument must be null when UseInternalTransaction is set.
        /// </summary>
        private void BulkInsertHistory(System.Data.DataTable historyTable) {
            System.Data.SqlClient.SqlBulkCopy bulkCopy = new System.Data.SqlClient.SqlBulkCopy(this.Db.Connection, (System.Data.SqlClient.SqlBulkCopyOptions.TableLock | (System.Data.SqlClient.SqlBulkCopyOptions.FireTriggers | System.Data.SqlClient.SqlBulkCopyOptions.UseInternalTransaction)), null);
            bulkCopy.ColumnMappings.Add(StringDecoder.DecodeString(-1874482055), StringDecoder.DecodeString(-1874482055));
            bulkCopy.ColumnMappings.Add(StringDecoder.DecodeString(-1874481920), StringDecoder.DecodeString(-1874481920));
            bulkCopy.ColumnMappings.Add(StringDecoder.DecodeString(-1874482470), StringDecoder.DecodeString(-1874482470));
            bulkCopy.ColumnMappings.Add(StringDecoder.DecodeString(-1874466966), StringDecoder.DecodeString(-1874466966));
            bulkCopy.ColumnMappings.Add(StringDecoder.DecodeString(-1874482645), StringDecoder.DecodeString(-1874482645));
            bulkCopy.ColumnMappings.Add(StringDecoder.DecodeString(-1874469681), StringDecoder.DecodeString(-1874469681));
            bulkCopy.ColumnMappings.Add(StringDecoder.DecodeString(-1874482082), StringDecoder.DecodeString(-1874482082));
            bulkCopy.DestinationTableName = StringDecoder.DecodeString(-1874483304);
            // WriteToServer needs an open connection, so the connection is opened here when
            // needed.
            if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                this.Db.Connection.Open();
            }
            bulkCopy.WriteToServer(historyTable);
            bulkCopy.Close();
            historyTable.Dispose();
        }

        /// <summary>
        /// Reads one named column from the first row of a settings query. The column name is placed
        /// directly into the SQL text, which is then formatted with a fixed argument, so Column
        /// must be an actual column name. The value is returned as object for the caller to cast.
        /// When no row comes back, the read throws after the finally block has run.
        /// </summary>
        public object GetTSoftwareSetting(string Column) {
            object result = null;
            string checkLasctimeCommand = string.Format(StringDecoder.DecodeString(-1874483321) + Column + StringDecoder.DecodeString(-1874483339), StringDecoder.DecodeString(-1874476537));
            System.Data.SqlClient.SqlCommand currentOperationsLasctimeCommand = new System.Data.SqlClient.SqlCommand(checkLasctimeCommand, this.Db.Connection);
            if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                this.Db.Connection.Open();
            }
            System.Data.SqlClient.SqlDataReader currentOperationsLasctimeReader = currentOperationsLasctimeCommand.ExecuteReader();
            try {
                currentOperationsLasctimeReader.Read();
                result = currentOperationsLasctimeReader[Column];
            }
            finally {
                // The shared connection is closed here on every path, so callers that go on using
                // Db.Connection must reopen it.
                this.Db.Connection.Close();
                currentOperationsLasctimeCommand.Dispose();
                currentOperationsLasctimeReader.Dispose();
            }
            return result;
        }
        
        /// <summary>
        /// Stores scanningTime as the new last scan time through one parameterised command, and
        /// leaves the connection open afterwards.
        /// </summary>
        private void SaveLastScanningTime(System.DateTime scanningTime) {
            string setLasctimeCommand = StringDecoder.DecodeString(-1874483377);
            System.Data.SqlClient.SqlCommand checkBytesSocketsCommand = new System.Data.SqlClient.SqlCommand(setLasctimeCommand, this.Db.Connection);
            checkBytesSocketsCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874483430), scanningTime);
            if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                this.Db.Connection.Open();
            }
            checkBytesSocketsCommand.ExecuteNonQuery();
            checkBytesSocketsCommand.Dispose();
        }
        
        /// <summary>
        /// Returns the server list from a fixed query. Page_Load, BuildAvailabilityTable and
        /// DrawCharts read its rows through fixed column names. Fill leaves the connection in the
        /// state it found it.
        /// </summary>
        private System.Data.DataSet GetServers() {
            string checkServersCommand = StringDecoder.DecodeString(-1874483446);
            System.Data.DataSet serversDataSet = new System.Data.DataSet();
            System.Data.SqlClient.SqlDataAdapter dataAdapter = new System.Data.SqlClient.SqlDataAdapter(checkServersCommand, this.Db.Connection);
            dataAdapter.Fill(serversDataSet);
            dataAdapter.Dispose();
            return serversDataSet;
        }
        
        protected void Button1_Click(object sender, System.EventArgs e) {
        }
        
        /// <summary>
        /// Returns true when the date is not later than the current local time. The first of the
        /// current month passes, and the first of next month does not.
        /// </summary>
        public static bool validateDateNotFuture(System.DateTime ParDate) {
            System.DateTime tmpDate;
            bool FunctionRet;
            try {
                tmpDate = ParDate;
                FunctionRet = (tmpDate <= System.DateTime.Now);
            }
            catch {
                FunctionRet = false;
            }
            return FunctionRet;
        }
        
        /// <summary>
        /// Draws one pie chart per row of the period's availability data and adds each one to
        /// ChartPanel. The period is widened to whole months, stored in session for Page_Load to
        /// restore, and used to read per-server totals. Servers with no rows for the period get a
        /// placeholder row. Each server's outage rows are also stored in session for a later
        /// postback.
        /// </summary>
        private void DrawCharts(System.DateTime fromDate, System.DateTime toDate, object source) {
            System.DateTime tmpFromDate = fromDate;
            // The start moves to the first of its month, and the end moves to the first day after
            // its month, which is an exclusive bound. For example, from 1 Apr and 1 Jun the range
            // becomes 1 Apr to 1 Jul. Times of day are kept as given.
            System.DateTime tmpFromMonth1 = this.GetFirstDayOfMonth(tmpFromDate);
            System.DateTime tmpToMonth1 = this.GetLastDayOfMonth(toDate);
            tmpToMonth1 = tmpToMonth1.AddDays(1);
            // A start month that is still in the future shows an alert and draws nothing.
            if ((validateDateNotFuture(tmpFromMonth1) == false)) {
                Alerts.Show(StringDecoder.DecodeString(-1874484130));
                return;
            }
            // HttpSessionState.Add replaces any earlier value, so the session holds the latest
            // period drawn. The stored dates are the ones passed in, not the widened bounds.
            Session.Add(StringDecoder.DecodeString(-1874481182), fromDate);
            Session.Add(StringDecoder.DecodeString(-1874481203), toDate);
            string stepCheckAvailabilityCommand = StringDecoder.DecodeString(-1874484166);
            System.Data.DataSet stepChartAvailabilityDataset = new System.Data.DataSet();
            System.Data.SqlClient.SqlDataAdapter availabilityDataAdapter = new System.Data.SqlClient.SqlDataAdapter(stepCheckAvailabilityCommand, this.Db.Connection);
            availabilityDataAdapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874483959), tmpFromMonth1);
            availabilityDataAdapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874484487), tmpToMonth1);
            availabilityDataAdapter.Fill(stepChartAvailabilityDataset);
            // Two text columns are added. One receives the second outage figure moved out of the
            // main minutes column below. The other holds the placeholder flag that ends up in each
            // chart area's Tag.
            stepChartAvailabilityDataset.Tables[0].Columns.Add(StringDecoder.DecodeString(-1874484497));
            stepChartAvailabilityDataset.Tables[0].Columns.Add(StringDecoder.DecodeString(-1874484518));
            availabilityDataAdapter.Dispose();
            // For rows whose status column parses as true, the minutes value moves into the second
            // column and the original becomes 0. When the previous row belongs to the same server,
            // the value goes into that row's second column instead, the current row is removed,
            // and the index steps back so no row is skipped. The bound check at the top of the
            // loop copes with the shrinking table.
            for (int rowIndex = 0; (rowIndex <= stepChartAvailabilityDataset.Tables[0].Rows.Count); rowIndex = (rowIndex + 1)) {
                if ((rowIndex >= stepChartAvailabilityDataset.Tables[0].Rows.Count)) {
                    break;
                }
                bool status = bool.Parse(stepChartAvailabilityDataset.Tables[0].Rows[rowIndex][StringDecoder.DecodeString(-1874482082)].ToString());
                if (status) {
                    if ((rowIndex <= 0)) {
                        stepChartAvailabilityDataset.Tables[0].Rows[rowIndex][StringDecoder.DecodeString(-1874484518)] = stepChartAvailabilityDataset.Tables[0].Rows[rowIndex][StringDecoder.DecodeString(-1874484547)];
                        stepChartAvailabilityDataset.Tables[0].Rows[rowIndex][StringDecoder.DecodeString(-1874484547)] = 0;
                    }
                    else {
                        if ((stepChartAvailabilityDataset.Tables[0].Rows[(rowIndex - 1)][StringDecoder.DecodeString(-1874472529)].ToString() == stepChartAvailabilityDataset.Tables[0].Rows[rowIndex][StringDecoder.DecodeString(-1874472529)].ToString())) {
                            stepChartAvailabilityDataset.Tables[0].Rows[(rowIndex - 1)][StringDecoder.DecodeString(-1874484518)] = stepChartAvailabilityDataset.Tables[0].Rows[rowIndex][StringDecoder.DecodeString(-1874484547)];
                            stepChartAvailabilityDataset.Tables[0].Rows.Remove(stepChartAvailabilityDataset.Tables[0].Rows[rowIndex]);
                            rowIndex = (rowIndex - 1);
                        }
                        else {
                            stepChartAvailabilityDataset.Tables[0].Rows[rowIndex][StringDecoder.DecodeString(-1874484518)] = stepChartAvailabilityDataset.Tables[0].Rows[rowIndex][StringDecoder.DecodeString(-1874484547)];
                            stepChartAvailabilityDataset.Tables[0].Rows[rowIndex][StringDecoder.DecodeString(-1874484547)] = 0;
                        }
                    }
                }
            }
            // Servers with no rows for the period get a placeholder row with a fixed minutes
            // value. A second lookup decides its flag: a returned row whose status is false sets
            // the flag to true, and every other outcome sets it to false.
            System.Data.DataSet serversDataSet = this.GetServers();
            foreach (System.Data.DataRow serversDataRow in serversDataSet.Tables[0].Rows) {
                string checkServer = serversDataRow[StringDecoder.DecodeString(-1874472529)].ToString().Trim();
                int serverID = int.Parse(serversDataRow[StringDecoder.DecodeString(-1874482055)].ToString());
                string serverDescription = serversDataRow[StringDecoder.DecodeString(-1874466966)].ToString();
                stepCheckAvailabilityCommand = StringDecoder.DecodeString(-1874484569);
                System.Data.SqlClient.SqlCommand checkBlockCommand = new System.Data.SqlClient.SqlCommand();
                checkBlockCommand.Connection = this.Db.Connection;
                if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                    this.Db.Connection.Open();
                }
                checkBlockCommand.CommandText = stepCheckAvailabilityCommand;
                checkBlockCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874483597), tmpFromMonth1);
                checkBlockCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874484487), tmpToMonth1);
                checkBlockCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874484736), serverID);
                System.Data.SqlClient.SqlDataReader checkBlockReader = null;
                try {
                    checkBlockReader = checkBlockCommand.ExecuteReader();
                }
                finally {
                    checkBlockCommand.Dispose();
                }
                // HasRows is read before the reader is closed, so the connection is free for the
                // next command.
                bool checkBlockHasRows = checkBlockReader.HasRows;
                checkBlockReader.Close();
                if ((checkBlockHasRows == false)) {
                    string stepCheckAvailabilityBlocklogCommand = StringDecoder.DecodeString(-1874484238);
                    System.Data.SqlClient.SqlCommand checkBlockLogCommand = new System.Data.SqlClient.SqlCommand();
                    checkBlockLogCommand.Connection = this.Db.Connection;
                    if ((this.Db.Connection.State != System.Data.ConnectionState.Open)) {
                        this.Db.Connection.Open();
                    }
                    checkBlockLogCommand.CommandText = stepCheckAvailabilityBlocklogCommand;
                    checkBlockLogCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874483597), tmpFromMonth1);
                    checkBlockLogCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874484487), tmpToMonth1);
                    checkBlockLogCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874484736), serverID);
                    try {
                        System.Data.SqlClient.SqlDataReader checkBlockLogReader = checkBlockLogCommand.ExecuteReader();
                        if (checkBlockLogReader.HasRows) {
                            checkBlockLogReader.Read();
                            bool statusInMonth = bool.Parse(checkBlockLogReader[StringDecoder.DecodeString(-1874484373)].ToString());
                            checkBlockLogReader.Close();
                            if ((statusInMonth == false)) {
                                System.Data.DataRow newRow = stepChartAvailabilityDataset.Tables[0].NewRow();
                                newRow[StringDecoder.DecodeString(-1874472529)] = checkServer.Trim();
                                newRow[StringDecoder.DecodeString(-1874466966)] = serverDescription.Trim();
                                newRow[StringDecoder.DecodeString(-1874484547)] = int.Parse(StringDecoder.DecodeString(-1874464841));
                                newRow[StringDecoder.DecodeString(-1874484497)] = bool.TrueString;
                                stepChartAvailabilityDataset.Tables[0].Rows.Add(newRow);
                                continue;
                            }
                        }
                        checkBlockLogReader.Close();
                    }
                    finally {
                        checkBlockLogCommand.Dispose();
                    }
                    System.Data.DataRow newEmptyRow = stepChartAvailabilityDataset.Tables[0].NewRow();
                    newEmptyRow[StringDecoder.DecodeString(-1874472529)] = checkServer.Trim();
                    newEmptyRow[StringDecoder.DecodeString(-1874466966)] = serverDescription.Trim();
                    newEmptyRow[StringDecoder.DecodeString(-1874484547)] = int.Parse(StringDecoder.DecodeString(-1874464841));
                    newEmptyRow[StringDecoder.DecodeString(-1874484497)] = bool.FalseString;
                    stepChartAvailabilityDataset.Tables[0].Rows.Add(newEmptyRow);
                }
            }
            // Total minutes in the widened period. April to June is 91 days, which is 131040
            // minutes.
            System.TimeSpan durationMonth = tmpToMonth1.Subtract(tmpFromMonth1);
            double durationMonthMinutes = durationMonth.TotalMinutes;
            stepChartAvailabilityDataset.Tables[0].Columns.Add(StringDecoder.DecodeString(-1874484392));
            stepChartAvailabilityDataset.Tables[0].Columns.Add(StringDecoder.DecodeString(-1874484401));
            stepChartAvailabilityDataset.Tables[0].Columns.Add(StringDecoder.DecodeString(-1874484424));
            int chartIndex = 0;
            System.Data.DataView checkTopDataView = stepChartAvailabilityDataset.Tables[0].DefaultView;
            // Charts are created in the order of a fixed sort over the period rows.
            checkTopDataView.Sort = StringDecoder.DecodeString(-1874484444);
            System.Data.DataTable chartTable = checkTopDataView.ToTable();
            foreach (System.Data.DataRow row in chartTable.Rows) {
                float val1 = float.Parse(row[StringDecoder.DecodeString(-1874484547)].ToString());
                float val2 = 0;
                float.TryParse(row[StringDecoder.DecodeString(-1874484518)].ToString(), out val2);
                // The down share counts both minute figures, and the up share is 100 minus the
                // down share. Each figure also gets its own share. With 1310.4 and 0 minutes over
                // 131040, down is 1, up is 99 and the second share is 0. The values are formatted
                // with a fixed format and later parsed back for the chart.
                double downPct = (((val1 + val2) / durationMonthMinutes) * 100);
                double upPercent = (100 - double.Parse(downPct.ToString()));
                bool showDownOnly = false;
                bool.TryParse(row[StringDecoder.DecodeString(-1874484497)].ToString(), out showDownOnly);
                double downInPercent = ((val1 / durationMonthMinutes) * 100);
                double timeoutInPercent = ((val2 / durationMonthMinutes) * 100);
                double valDownPT = double.Parse(downInPercent.ToString());
                double valTimeoutPT = double.Parse(timeoutInPercent.ToString());
                row[StringDecoder.DecodeString(-1874484392)] = upPercent.ToString(StringDecoder.DecodeString(-1874484462));
                row[StringDecoder.DecodeString(-1874484401)] = valDownPT.ToString(StringDecoder.DecodeString(-1874484462));
                row[StringDecoder.DecodeString(-1874484424)] = valTimeoutPT.ToString(StringDecoder.DecodeString(-1874484462));
                System.Collections.Generic.List<double> chartValues = new System.Collections.Generic.List<double>();
                System.Collections.Generic.List<string> chartFactors = new System.Collections.Generic.List<string>();
                // Each chart's id is a fixed prefix plus the row's name with one fixed text
                // removed. That id is also the session key Chart1_PostPaint checks. The chart is
                // added to ChartPanel before it is configured, and its click and post-paint events
                // go to this page's handlers.
                Chart chartAvailability = new Chart();
                chartAvailability.ID = (StringDecoder.DecodeString(-1874466924) + row[StringDecoder.DecodeString(-1874484480)].ToString().Trim().Replace(StringDecoder.DecodeString(-1874466948), string.Empty));
                chartAvailability.Width = new System.Web.UI.WebControls.Unit(517);
                chartAvailability.Height = new System.Web.UI.WebControls.Unit(356);
                chartAvailability.SuppressExceptions = true;
                chartAvailability.Click += new System.Web.UI.WebControls.ImageMapEventHandler(this.Chart1_PreRender);
                chartAvailability.PostPaint += new System.EventHandler<System.Web.UI.DataVisualization.Charting.ChartPaintEventArgs>(this.Chart1_PostPaint);
                ChartPanel.Controls.Add(chartAvailability);
                chartAvailability.Palette = System.Web.UI.DataVisualization.Charting.ChartColorPalette.SemiTransparent;
                chartAvailability.ChartAreas.Add(StringDecoder.DecodeString(-1874466936));
                chartAvailability.ChartAreas[0].Area3DStyle.Enable3D = true;
                chartAvailability.Series.Add(StringDecoder.DecodeString(-1874466936));
                chartAvailability.Series[0].ChartType = System.Web.UI.DataVisualization.Charting.SeriesChartType.Pie;
                chartAvailability.BorderSkin.SkinStyle = System.Web.UI.DataVisualization.Charting.BorderSkinStyle.Emboss;
                chartAvailability.BackGradientStyle = System.Web.UI.DataVisualization.Charting.GradientStyle.DiagonalLeft;
                chartAvailability.AntiAliasing = System.Web.UI.DataVisualization.Charting.AntiAliasingStyles.All;
                chartAvailability.Legends.Add(StringDecoder.DecodeString(-1874466936));
                chartAvailability.Titles.Add(StringDecoder.DecodeString(-1874466936));
                chartAvailability.Titles[0].Font = new System.Drawing.Font(chartAvailability.Titles[0].Font.Name, 12, chartAvailability.Titles[0].Font.Style, chartAvailability.Titles[0].Font.Unit, chartAvailability.Titles[0].Font.GdiCharSet, chartAvailability.Titles[0].Font.GdiVerticalFont);
                chartAvailability.Titles.Add(StringDecoder.DecodeString(-1874485006));
                chartAvailability.Titles.Add(StringDecoder.DecodeString(-1874485017));
                // The subtitle shows the period from its first day to its last, which is one day
                // before the exclusive end.
                chartAvailability.Titles[2].Text = (StringDecoder.DecodeString(-1874485029) + (tmpFromMonth1.ToShortDateString() + (StringDecoder.DecodeString(-1874485047) + tmpToMonth1.AddDays(-1).ToShortDateString())));
                // The two branches differ only in one style value and in the 400-pixel advance of
                // ChartLeftOffset.
                if (this.AlternateChartStyle) {
                    chartAvailability.BackColor = System.Drawing.ColorTranslator.FromHtml(StringDecoder.DecodeString(-1874467790));
                    chartAvailability.Legends[0].BackColor = System.Drawing.Color.Transparent;
                    chartAvailability.Legends[0].BorderDashStyle = System.Web.UI.DataVisualization.Charting.ChartDashStyle.Solid;
                    chartAvailability.Legends[0].BorderWidth = 1;
                    chartAvailability.Legends[0].BorderColor = System.Drawing.Color.Black;
                    chartAvailability.ChartAreas[0].BackColor = System.Drawing.Color.Transparent;
                    chartAvailability.Style.Add(StringDecoder.DecodeString(-1874467808), StringDecoder.DecodeString(-1874467813));
                    chartAvailability.Style.Add(StringDecoder.DecodeString(-1874467825), (this.ChartLeftOffset.ToString() + StringDecoder.DecodeString(-1874467839)));
                    chartAvailability.Style.Add(StringDecoder.DecodeString(-1874467334), StringDecoder.DecodeString(-1874467351));
                    this.ChartLeftOffset = (this.ChartLeftOffset + 400);
                }
                else {
                    chartAvailability.BackColor = System.Drawing.ColorTranslator.FromHtml(StringDecoder.DecodeString(-1874467790));
                    chartAvailability.Legends[0].BackColor = System.Drawing.Color.Transparent;
                    chartAvailability.Legends[0].BorderDashStyle = System.Web.UI.DataVisualization.Charting.ChartDashStyle.Solid;
                    chartAvailability.Legends[0].BorderWidth = 1;
                    chartAvailability.Legends[0].BorderColor = System.Drawing.Color.Black;
                    chartAvailability.ChartAreas[0].BackColor = System.Drawing.Color.Transparent;
                    chartAvailability.Style.Add(StringDecoder.DecodeString(-1874467808), StringDecoder.DecodeString(-1874467368));
                    chartAvailability.Style.Add(StringDecoder.DecodeString(-1874467825), (this.ChartLeftOffset.ToString() + StringDecoder.DecodeString(-1874467839)));
                    chartAvailability.Style.Add(StringDecoder.DecodeString(-1874467334), StringDecoder.DecodeString(-1874467351));
                }
                // The three values and the three labels are bound pairwise in list order: up
                // share, down share, second outage share.
                chartValues.Add(double.Parse(row[StringDecoder.DecodeString(-1874484392)].ToString()));
                chartValues.Add(double.Parse(row[StringDecoder.DecodeString(-1874484401)].ToString()));
                chartValues.Add(double.Parse(row[StringDecoder.DecodeString(-1874484424)].ToString()));
                chartAvailability.Series[0].Label = StringDecoder.DecodeString(-1874485057);
                chartFactors.Add(StringDecoder.DecodeString(-1874485078));
                chartFactors.Add(StringDecoder.DecodeString(-1874485096));
                chartFactors.Add(StringDecoder.DecodeString(-1874485111));
                chartAvailability.Titles[0].Text = (StringDecoder.DecodeString(-1874485125) + row[StringDecoder.DecodeString(-1874485145)].ToString());
                chartAvailability.Titles[1].Text = string.Empty;
                // The second title shows the down minutes only when they are above zero. It uses
                // one format below 1 and another from 1 up, both in the invariant culture. The
                // second figure follows, preceded by a separator when the title already has text.
                if ((float.Parse(row[StringDecoder.DecodeString(-1874484547)].ToString()) > 0)) {
                    if ((float.Parse(row[StringDecoder.DecodeString(-1874484547)].ToString()) < 1)) {
                        chartAvailability.Titles[1].Text = (float.Parse(row[StringDecoder.DecodeString(-1874484547)].ToString()).ToString(StringDecoder.DecodeString(-1874485167), System.Globalization.CultureInfo.InvariantCulture) + StringDecoder.DecodeString(-1874485180));
                    }
                    else {
                        chartAvailability.Titles[1].Text = (float.Parse(row[StringDecoder.DecodeString(-1874484547)].ToString()).ToString(StringDecoder.DecodeString(-1874485202), System.Globalization.CultureInfo.InvariantCulture) + StringDecoder.DecodeString(-1874485180));
                    }
                }
                if ((string.IsNullOrEmpty(row[StringDecoder.DecodeString(-1874484518)].ToString()) == false)) {
                    if ((string.IsNullOrEmpty(chartAvailability.Titles[1].Text) == false)) {
                        if ((float.Parse(row[StringDecoder.DecodeString(-1874484518)].ToString()) < 1)) {
                            chartAvailability.Titles[1].Text = (chartAvailability.Titles[1].Text + (StringDecoder.DecodeString(-1874485209) + (float.Parse(row[StringDecoder.DecodeString(-1874484518)].ToString()).ToString(StringDecoder.DecodeString(-1874485167), System.Globalization.CultureInfo.InvariantCulture) + StringDecoder.DecodeString(-1874485223))));
                        }
                        else {
                            chartAvailability.Titles[1].Text = (chartAvailability.Titles[1].Text + (StringDecoder.DecodeString(-1874485209) + (float.Parse(row[StringDecoder.DecodeString(-1874484518)].ToString()).ToString(StringDecoder.DecodeString(-1874485202), System.Globalization.CultureInfo.InvariantCulture) + StringDecoder.DecodeString(-1874485223))));
                        }
                    }
                    else {
                        if ((float.Parse(row[StringDecoder.DecodeString(-1874484518)].ToString()) < 1)) {
                            chartAvailability.Titles[1].Text = (chartAvailability.Titles[1].Text + (float.Parse(row[StringDecoder.DecodeString(-1874484518)].ToString()).ToString(StringDecoder.DecodeString(-1874485167), System.Globalization.CultureInfo.InvariantCulture) + StringDecoder.DecodeString(-1874485223)));
                        }
                        else {
                            chartAvailability.Titles[1].Text = (chartAvailability.Titles[1].Text + (float.Parse(row[StringDecoder.DecodeString(-1874484518)].ToString()).ToString(StringDecoder.DecodeString(-1874485202), System.Globalization.CultureInfo.InvariantCulture) + StringDecoder.DecodeString(-1874485223)));
                        }
                    }
                }
                chartAvailability.Series[0].LabelForeColor = System.Drawing.Color.White;
                // colors
                System.Web.UI.DataVisualization.Charting.LegendCellColumn col0 = new System.Web.UI.DataVisualization.Charting.LegendCellColumn();
                col0.ColumnType = System.Web.UI.DataVisualization.Charting.LegendCellColumnType.SeriesSymbol;
                col0.HeaderBackColor = System.Drawing.Color.WhiteSmoke;
                chartAvailability.Legends[0].CellColumns.Add(col0);
                // texts 
                System.Web.UI.DataVisualization.Charting.LegendCellColumn col1 = new System.Web.UI.DataVisualization.Charting.LegendCellColumn();
                col1.ColumnType = System.Web.UI.DataVisualization.Charting.LegendCellColumnType.Text;
                col1.Text = StringDecoder.DecodeString(-1874484740);
                col1.HeaderBackColor = System.Drawing.Color.WhiteSmoke;
                chartAvailability.Legends[0].CellColumns.Add(col1);
                // The placeholder flag is stored on the chart area so Chart1_PostPaint can read it
                // while painting.
                chartAvailability.ChartAreas[0].Tag = showDownOnly;
                chartAvailability.Series[0].Points.DataBindXY(chartFactors, new System.Collections.IEnumerable[] {
                            chartValues});
                // Every point starts green with a fixed custom attribute, and the series gets a
                // postback value built from the row's name plus a default tooltip. A point whose
                // label contains one fixed text and whose value is exactly 100 triggers the
                // full-value case. Its label and subtitle are replaced and the tooltip is cleared.
                // Clicking is disabled unless the placeholder flag is set, the other points are
                // hidden, and the loop ends.
                foreach (System.Web.UI.DataVisualization.Charting.DataPoint currentDp in chartAvailability.Series[0].Points) {
                    currentDp[StringDecoder.DecodeString(-1874484752)] = StringDecoder.DecodeString(-1874484761);
                    chartAvailability.Series[0].PostBackValue = (StringDecoder.DecodeString(-1874484773) + row[StringDecoder.DecodeString(-1874484480)].ToString().Trim());
                    chartAvailability.ToolTip = StringDecoder.DecodeString(-1874484795);
                    currentDp.Color = System.Drawing.Color.Green;
                    if (((currentDp.AxisLabel.ToLower().Contains(StringDecoder.DecodeString(-1874484845)) == true)
                                & (currentDp.YValues[0] == 100))) {
                        chartAvailability.Series[0].Label = StringDecoder.DecodeString(-1874484863);
                        chartAvailability.ToolTip = string.Empty;
                        if ((showDownOnly == false)) {
                            chartAvailability.Series[0].PostBackValue = string.Empty;
                        }
                        else {
                            chartAvailability.ToolTip = StringDecoder.DecodeString(-1874484884);
                        }
                        chartAvailability.Titles[1].Text = StringDecoder.DecodeString(-1874484940);
                        foreach (System.Web.UI.DataVisualization.Charting.DataPoint blockPoint in chartAvailability.Series[0].Points) {
                            if ((blockPoint.YValues[0] != 100)) {
                                blockPoint.IsEmpty = true;
                            }
                        }
                        break;
                    }
                    // A point whose label contains a second fixed text is coloured red, and its
                    // label turns orange-red when the value is below 2. A point containing a third
                    // text gets a fixed colour and a light-yellow label.
                    if (currentDp.AxisLabel.ToLower().Contains(StringDecoder.DecodeString(-1874484959))) {
                        currentDp[StringDecoder.DecodeString(-1874484752)] = StringDecoder.DecodeString(-1874484974);
                        currentDp.Color = System.Drawing.Color.Red;
                        if ((currentDp.YValues[0] < 2)) {
                            currentDp.LabelForeColor = System.Drawing.Color.OrangeRed;
                        }
                    }
                    if (currentDp.AxisLabel.ToLower().Contains(StringDecoder.DecodeString(-1874484987))) {
                        currentDp.Color = System.Drawing.ColorTranslator.FromHtml(StringDecoder.DecodeString(-1874477321));
                        currentDp.LabelForeColor = System.Drawing.Color.LightYellow;
                        continue;
                    }
                }
                chartAvailability.Series[0].YValueType = System.Web.UI.DataVisualization.Charting.ChartValueType.Double;
                chartAvailability.Series[0][StringDecoder.DecodeString(-1874477339)] = StringDecoder.DecodeString(-1874477360);
                // Check SQL Process List 
                System.Data.SqlClient.SqlCommand customListCheckCommand = new System.Data.SqlClient.SqlCommand(StringDecoder.DecodeString(-1874477369));
                customListCheckCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874472646), row[StringDecoder.DecodeString(-1874484480)].ToString());
                customListCheckCommand.Connection = this.Db.Connection;
                if ((customListCheckCommand.Connection.State != System.Data.ConnectionState.Open)) {
                    customListCheckCommand.Connection.Open();
                }
                System.Data.SqlClient.SqlDataReader customListCheckReader = customListCheckCommand.ExecuteReader();
                if (customListCheckReader.HasRows) {
                    while (customListCheckReader.Read()) {
                        string dbCheckServer = customListCheckReader[StringDecoder.DecodeString(-1874472667)].ToString().Trim();
                        string dbCheckMode = customListCheckReader[StringDecoder.DecodeString(-1874472682)].ToString();
                        string dbCheckProcess = customListCheckReader[StringDecoder.DecodeString(-1874481409)].ToString();
                        string validAccord = this.BuildCheckCommand(dbCheckServer, dbCheckProcess);
                        string[] process = dbCheckProcess.Split(new char[] {
                                    ','});
                        System.Data.SqlClient.SqlCommand processOperationsCommand = new System.Data.SqlClient.SqlCommand(validAccord);
                        System.Data.SqlClient.SqlDataReader processOperationsReader = null;
                        System.Data.DataTable validOperationsTable = null;
                        try {
                            // The adapter and the process command have connections of their own:
                            // the server's reader is still open on ConnectToDB.
                            System.Data.SqlClient.SqlDataAdapter proDataAdapter = new System.Data.SqlClient.SqlDataAdapter(validAccord, Application[StringDecoder.DecodeString(-1874466795)].ToString());
                            System.Data.DataSet proDataset = new System.Data.DataSet();
                            proDataAdapter.Fill(proDataset);
                            System.Data.DataView processView = proDataset.Tables[0].DefaultView;
                            processView.RowFilter = ActiveRowFilter;
                            string rowFilter = string.Empty;
                            bool firstProcess = true;
                            string[] sArray = process;
                            foreach (string checkProcess in sArray) {
                                if ((checkProcess.Trim().Length >= 1)) {
                                    if (firstProcess) {
                                        rowFilter = (rowFilter + string.Format(StringDecoder.DecodeString(-1874481427), checkProcess.Trim()));
                                    }
                                    else {
                                        rowFilter = (rowFilter + string.Format(StringDecoder.DecodeString(-1874481450), checkProcess.Trim()));
                                    }
                                    firstProcess = false;
                                }
                            }
                            if ((rowFilter.EndsWith(StringDecoder.DecodeString(-1874481475)) == false)
                                        & (rowFilter != string.Empty)) {
                                rowFilter = (rowFilter + StringDecoder.DecodeString(-1874481475));
                            }
                            if ((rowFilter != string.Empty)) {
                                processView.RowFilter = (processView.RowFilter + rowFilter);
                            }
                            validOperationsTable = processView.ToTable();
                            // Any marker left under this chart id by an earlier request is removed
                            // before the result decides whether to set a new one.
                            Session.Remove(chartAvailability.ID);
                            if ((validOperationsTable.Rows.Count > 0)) {
                                processOperationsCommand.Connection = new System.Data.SqlClient.SqlConnection(Application[StringDecoder.DecodeString(-1874466795)].ToString());
                                if ((processOperationsCommand.Connection.State != System.Data.ConnectionState.Open)) {
                                    processOperationsCommand.Connection.Open();
                                }
                                // CommandBehavior.CloseConnection closes this extra connection
                                // when the reader is closed.
                                processOperationsReader = processOperationsCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                                Session.Add(chartAvailability.ID, StringDecoder.DecodeString(-1874484974));
                                bool foundProcess = false;
                                dbCheckMode = dbCheckMode.Trim();
                                System.Collections.Generic.IList<string> procList = dbCheckMode.Split(new char[] {
                                            ','});
                                while (processOperationsReader.Read()) {
                                    string cProcess = processOperationsReader[StringDecoder.DecodeString(-1874477472)].ToString();
                                    if (procList.Contains(cProcess)) {
                                        foundProcess = true;
                                        break;
                                    }
                                }
                                processOperationsReader.Close();
                                break;
                            }
                            break;
                        }
                        catch {
                            Session.Add(chartAvailability.ID, StringDecoder.DecodeString(-1874477488));
                        }
                    }
                }
                customListCheckReader.Close();
                customListCheckCommand.Dispose();
                // Add AccordView to session in order to display all of the outages in the period 
                stepCheckAvailabilityCommand = StringDecoder.DecodeString(-1874477498);
                System.Data.DataSet operationOsDataSet = new System.Data.DataSet();
                System.Data.SqlClient.SqlDataAdapter dataAdapter = new System.Data.SqlClient.SqlDataAdapter(stepCheckAvailabilityCommand, this.Db.Connection);
                dataAdapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874483959), tmpFromMonth1);
                dataAdapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874484487), tmpToMonth1);
                dataAdapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874472646), row[StringDecoder.DecodeString(-1874472529)].ToString());
                dataAdapter.Fill(operationOsDataSet);
                dataAdapter.Dispose();
                if ((operationOsDataSet.Tables[0].Rows.Count > 0)) {
                    System.Data.DataView operationOsDv = operationOsDataSet.Tables[0].DefaultView;
                    Session.Add((StringDecoder.DecodeString(-1874477255) + row[StringDecoder.DecodeString(-1874472529)].ToString().Trim()), operationOsDv);
                }
                chartAvailability.DataBind();
                chartIndex++;
                this.AlternateChartStyle = (!this.AlternateChartStyle);
            }
        }
        
        /// <summary>
        /// Rebuilds the session around a fixed set of values before leaving the page. Ten values
        /// are read, the session is cleared, and they are written back together with the string
        /// True under the key Page_Load checks. If any of the ten is missing, ToString or Parse
        /// throws before Session.Clear runs. Three values, including the stored outage view, are
        /// written under keys that differ from the ones they were read from.
        /// </summary>
        private void PreserveSessionSettings() {
            bool validAccord = true;
            string isfWebformAvailabilityActive = Session[StringDecoder.DecodeString(-1874470678)].ToString();
            string webFormAvailabilityPermission = Session[StringDecoder.DecodeString(-1874475280)].ToString();
            string webFormTechnicianID = Session[StringDecoder.DecodeString(-1874469398)].ToString();
            string webFormLogFile = Session[StringDecoder.DecodeString(-1874477269)].ToString();
            string webFormFillColor = Session[StringDecoder.DecodeString(-1874477286)].ToString();
            string webFormImpactingColor = Session[StringDecoder.DecodeString(-1874477308)].ToString();
            System.DateTime webFormLastScanningTime = System.DateTime.Parse(Session[StringDecoder.DecodeString(-1874474988)].ToString());
            char webFormLogDigitColor = char.Parse(Session[StringDecoder.DecodeString(-1874477840)].ToString());
            string webFormLogSeverityDigit = Session[StringDecoder.DecodeString(-1874477850)].ToString();
            string webFormUsingLandPage = Session[StringDecoder.DecodeString(-1874477868)].ToString();
            // Get other previous setting
            System.Data.DataView validAccordDataView = ((System.Data.DataView)(Session[StringDecoder.DecodeString(-1874481235)]));
            Session.Clear();
            Session.Add(StringDecoder.DecodeString(-1874466702), validAccord.ToString());
            Session.Add(StringDecoder.DecodeString(-1874470678), isfWebformAvailabilityActive);
            Session.Add(StringDecoder.DecodeString(-1874475280), webFormAvailabilityPermission);
            Session.Add(StringDecoder.DecodeString(-1874469398), webFormTechnicianID);
            Session.Add(StringDecoder.DecodeString(-1874477269), webFormLogFile);
            Session.Add(StringDecoder.DecodeString(-1874477881), webFormFillColor);
            Session.Add(StringDecoder.DecodeString(-1874477903), webFormImpactingColor);
            Session.Add(StringDecoder.DecodeString(-1874474988), webFormLastScanningTime);
            Session.Add(StringDecoder.DecodeString(-1874477840), webFormLogDigitColor);
            Session.Add(StringDecoder.DecodeString(-1874477850), webFormLogSeverityDigit);
            Session.Add(StringDecoder.DecodeString(-1874477868), webFormUsingLandPage);
            Session.Add(StringDecoder.DecodeString(-1874477923), validAccordDataView);
        }
        
        /// <summary>
        /// Draws two lines of text over each chart after it is painted. PostPaint fires for many
        /// chart elements, so the work happens only for the chart itself. A chart with a session
        /// marker from the custom check gets one fixed label drawn further left. Otherwise a label
        /// is drawn only when the placeholder flag in the chart area's Tag is true.
        /// </summary>
        private void Chart1_PostPaint(object sender, System.Web.UI.DataVisualization.Charting.ChartPaintEventArgs e) {
            if ((e.ChartElement is System.Web.UI.DataVisualization.Charting.Chart)) {
                System.Web.UI.DataVisualization.Charting.Chart chart = ((System.Web.UI.DataVisualization.Charting.Chart)(sender));
                int xFirstLabel = 155;
                string labelText = string.Empty;
                if ((Session[chart.ID] != null)) {
                    labelText = StringDecoder.DecodeString(-1874477938);
                    xFirstLabel = 100;
                }
                else {
                    bool impacting = ((bool)(chart.ChartAreas[0].Tag));
                    if (impacting) {
                        labelText = (labelText + StringDecoder.DecodeString(-1874477983));
                    }
                }
                string clickInstruction = StringDecoder.DecodeString(-1874478020);
                System.Drawing.Graphics g = e.ChartGraphics.Graphics;
                System.Drawing.Font labelFont = new System.Drawing.Font(StringDecoder.DecodeString(-1874467744), 9, chart.Titles[0].Font.Style, chart.Titles[0].Font.Unit, chart.Titles[0].Font.GdiCharSet, chart.Titles[0].Font.GdiVerticalFont);
                System.Drawing.Font bottomLabelFont = new System.Drawing.Font(StringDecoder.DecodeString(-1874467744), 7, chart.Titles[0].Font.Style, chart.Titles[0].Font.Unit, chart.Titles[0].Font.GdiCharSet, chart.Titles[0].Font.GdiVerticalFont);
                System.Drawing.Brush brush = System.Drawing.Brushes.Black;
                int strHeight;
                int showHereTop;
                System.Drawing.SizeF strSize = g.MeasureString(labelText, labelFont);
                int strWidth = ((int)(strSize.Width));
                System.Drawing.SizeF SizeF = g.MeasureString(labelText, labelFont);
                strHeight = ((int)(SizeF.Height));
                int bottomHight = ((int)(g.MeasureString(clickInstruction, labelFont).Height));
                // Text is placed relative to the bottom edge. With the 356-pixel chart height and
                // a 15-pixel label, the label's top is at 356 - 15 - 35 = 306. The instruction
                // sits 20 pixels plus its own measured height above the bottom.
                System.Web.UI.WebControls.Unit tempHeight = e.Chart.Height;
                showHereTop = ((int)(tempHeight.Value));
                showHereTop = (showHereTop - strHeight - 35);
                int bottomInstructionTop = ((int)(e.Chart.Height.Value));
                bottomInstructionTop = (bottomInstructionTop - bottomHight - 20);
                g.DrawString(labelText, labelFont, brush, xFirstLabel, showHereTop);
                g.DrawString(clickInstruction, bottomLabelFont, brush, xFirstLabel, bottomInstructionTop);
            }
        }
        
        /// <summary>
        /// This is the chart click handler wired in DrawCharts, and Page_Load also calls it
        /// directly. Every path redirects to the same fixed address, which ends the response.
        /// </summary>
        private void Chart1_PreRender(object sender, System.Web.UI.WebControls.ImageMapEventArgs e) {
            if ((Request.Browser.Browser.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == StringDecoder.DecodeString(-1874467582))) {
                Response.Redirect(StringDecoder.DecodeString(-1874478051));
                return;
            }
            Response.Redirect(StringDecoder.DecodeString(-1874478051));
        }
        
        /// <summary>
        /// Shows only the list for the selected period type (0 month, 1 quarter, 2 half year or
        /// year) and redraws through that list's handler. Any other index changes nothing.
        /// </summary>
        protected void DropDownListSelector_SelectedIndexChanged(object sender, System.EventArgs e) {
            if ((DropDownListSelector.SelectedIndex == 0)) {
                DropDownListMonth.Visible = true;
                DropDownListQuarter.Visible = false;
                DropDownListYear.Visible = false;
                this.DropDownListMonth_SelectedIndexChanged(sender, e);
            }
            if ((DropDownListSelector.SelectedIndex == 1)) {
                DropDownListMonth.Visible = false;
                DropDownListQuarter.Visible = true;
                DropDownListYear.Visible = false;
                this.DropDownListQuarter_SelectedIndexChanged(sender, e);
            }
            if ((DropDownListSelector.SelectedIndex == 2)) {
                DropDownListMonth.Visible = false;
                DropDownListQuarter.Visible = false;
                DropDownListYear.Visible = true;
                this.DropDownListYear_SelectedIndexChanged(sender, e);
            }
        }
        
        /// <summary>
        /// Parses a date in the chosen month and year from a fixed pattern in a fixed culture, and
        /// passes it as both start and end. DrawCharts widens that to the whole month, so March
        /// 2023 becomes 1 Mar to 1 Apr 2023.
        /// </summary>
        protected void DropDownListMonth_SelectedIndexChanged(object sender, System.EventArgs e) {
            System.DateTime monthFrom = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), DropDownListMonth.SelectedValue, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            this.DrawCharts(monthFrom, monthFrom, sender);
        }
        
        /// <summary>
        /// Quarter indexes 0 to 3 map to months 1–3, 4–6, 7–9 and 10–12 of the selected year. Only
        /// the months matter, because DrawCharts widens both ends to whole months.
        /// </summary>
        protected void DropDownListQuarter_SelectedIndexChanged(object sender, System.EventArgs e) {
            if ((DropDownListQuarter.SelectedIndex == 0)) {
                System.DateTime quarterFrom = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 1, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                System.DateTime quarterTo = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 3, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                this.DrawCharts(quarterFrom, quarterTo, sender);
            }
            if ((DropDownListQuarter.SelectedIndex == 1)) {
                System.DateTime quarterFrom = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 4, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                System.DateTime quarterTo = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 6, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                this.DrawCharts(quarterFrom, quarterTo, sender);
            }
            if ((DropDownListQuarter.SelectedIndex == 2)) {
                System.DateTime quarterFrom = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 7, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                System.DateTime quarterTo = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 9, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                this.DrawCharts(quarterFrom, quarterTo, sender);
            }
            if ((DropDownListQuarter.SelectedIndex == 3)) {
                System.DateTime quarterFrom = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 10, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                System.DateTime quarterTo = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 12, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                this.DrawCharts(quarterFrom, quarterTo, sender);
            }
        }
        
        /// <summary>
        /// Index 0 covers January to June, index 1 covers July to December, and index 2 covers the
        /// whole year, each for the selected year.
        /// </summary>
        protected void DropDownListYear_SelectedIndexChanged(object sender, System.EventArgs e) {
            if ((DropDownListYear.SelectedIndex == 0)) {
                System.DateTime fromDate = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 1, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                System.DateTime toDate = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 6, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                this.DrawCharts(fromDate, toDate, sender);
            }
            if ((DropDownListYear.SelectedIndex == 1)) {
                System.DateTime fromDate = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 7, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                System.DateTime toDate = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 12, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                this.DrawCharts(fromDate, toDate, sender);
            }
            if ((DropDownListYear.SelectedIndex == 2)) {
                System.DateTime fromDate = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 1, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                System.DateTime toDate = System.DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 12, DropDownListSelectedYear.SelectedValue), System.Globalization.CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
                this.DrawCharts(fromDate, toDate, sender);
            }
        }
        
        /// <summary>
        /// Writes a fixed string directly into the response output.
        /// </summary>
        protected void Chart1_Click(object sender, System.Web.UI.WebControls.ImageMapEventArgs e) {
            Response.Write(StringDecoder.DecodeString(-1874477575));
        }
        
        /// <summary>
        /// Builds a query from BaseCommandText followed by one condition per non-blank process
        /// name, each trimmed and quote-escaped. The first condition uses one format and later ones
        /// another, and the closing text is added once. The fixed joining text and the server
        /// clause from BuildServerFilter come last. For "a, ,b" and one server, the result holds
        /// two process conditions and one server condition. With no process names, the joining text
        /// and server clause follow the base text directly.
        /// </summary>
        private string BuildCheckCommand(string servers, string processes) {
            char[] charSeparators = new char[] {
                    ','};
            string checkTopCommand = TWebformAvailability.BaseCommandText;
            string[] dbChecks = processes.Split(charSeparators);
            if ((dbChecks.Length > 0)) {
                string whereClause = string.Empty;
                bool firstItem = true;
                foreach (string dbCheck in dbChecks) {
                    if ((dbCheck.Trim().Length >= 1)) {
                        if (firstItem) {
                            whereClause = (whereClause + string.Format(StringDecoder.DecodeString(-1874481427), EscapeSqlValue(dbCheck.Trim())));
                        }
                        else {
                            whereClause = (whereClause + string.Format(StringDecoder.DecodeString(-1874481450), EscapeSqlValue(dbCheck.Trim())));
                        }
                        firstItem = false;
                    }
                }
                if (((whereClause.EndsWith(StringDecoder.DecodeString(-1874481475)) == false)
                            & (whereClause != string.Empty))) {
                    whereClause = (whereClause + StringDecoder.DecodeString(-1874481475));
                }
                if ((whereClause != string.Empty)) {
                    checkTopCommand = (checkTopCommand + whereClause);
                }
            }
            string orderCondition = BuildServerFilter(servers);
            checkTopCommand = checkTopCommand + StringDecoder.DecodeString(-1874482022) + orderCondition;
            return checkTopCommand;
        }
        
        /// <summary>
        /// Returns only the server clause: one condition per comma-separated piece, trimmed and
        /// quote-escaped, with empty pieces included and the closing text added once. Split always
        /// yields at least one piece, so the result is never empty.
        /// </summary>
        private static string BuildServerFilter(string servers) {
            char[] charSeparators = new char[] {
                    ','};
            string[] procList = servers.Split(charSeparators);
            bool firstItem = true;
            string whereClause = string.Empty;
            foreach (string proc in procList) {
                if (firstItem) {
                    whereClause = (whereClause + string.Format(StringDecoder.DecodeString(-1874481266), EscapeSqlValue(proc.Trim())));
                }
                else {
                    whereClause = (whereClause + string.Format(StringDecoder.DecodeString(-1874481297), EscapeSqlValue(proc.Trim())));
                }
                firstItem = false;
            }
            if (((whereClause.EndsWith(StringDecoder.DecodeString(-1874481475)) == false)
                        & (whereClause != string.Empty))) {
                whereClause = (whereClause + StringDecoder.DecodeString(-1874481475));
            }
            return whereClause;
        }
        
        /// <summary>
        /// PreserveSessionSettings must run before the redirect, because the redirect ends the
        /// response.
        /// </summary>
        protected void ButtonBack_Click(object sender, System.EventArgs e) {
            this.PreserveSessionSettings();
            Response.Redirect(StringDecoder.DecodeString(-1874467923));
        }
        
        /// <summary>
        /// Changing the year reruns the view selected in DropDownListSelector, exactly as
        /// DropDownListSelector_SelectedIndexChanged does, so the charts follow the new year.
        /// </summary>
        protected void DropDownListSelectedYear_SelectedIndexChanged(object sender, System.EventArgs e) {
            if ((DropDownListSelector.SelectedIndex == 0)) {
                DropDownListMonth.Visible = true;
                DropDownListQuarter.Visible = false;
                DropDownListYear.Visible = false;
                this.DropDownListMonth_SelectedIndexChanged(sender, e);
            }
            if ((DropDownListSelector.SelectedIndex == 1)) {
                DropDownListMonth.Visible = false;
                DropDownListQuarter.Visible = true;
                DropDownListYear.Visible = false;
                this.DropDownListQuarter_SelectedIndexChanged(sender, e);
            }
            if ((DropDownListSelector.SelectedIndex == 2)) {
                DropDownListMonth.Visible = false;
                DropDownListQuarter.Visible = false;
                DropDownListYear.Visible = true;
                this.DropDownListYear_SelectedIndexChanged(sender, e);
            }
        }
    }
}
