/*
 * Runs the module settings page. The session value "schnittstelle" picks one monitoring module,
 * and BindDataSetTables calls every Initialize method; each one whose key equals that value fills
 * the shared TSettings table, shows its panel and grid columns, shows its help notes and rebuilds
 * the system drop-down. Selecting a row, by its radio button or by the drop-down, copies the row
 * into the panel's boxes through RowSelectProp. The panel's insert, edit and delete buttons write
 * back through InsertSetting, UpdateRow, DeleteRow or the database check methods. Edit and delete
 * first read the selected row's key with GetCurrentRowInfo, so a row must be selected before they
 * run. After a write the page rebinds, finds the written entry and selects it again.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO; 
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Globalization;
using System.Net;
using System.DirectoryServices;

namespace cyvatro.net
{ 
    /// <summary>
    /// Page class for the module settings form. DataSetModules, DataTableTSettings and the
    /// DataColumn fields are created in OnInit, and every handler that binds the grid needs that
    /// table to exist. Which module is active is read from Session on each use and is never cached
    /// in a field, so changing the session value changes every branch below at once.
    /// </summary>
    public class TWebFormModules : System.Web.UI.Page
    {
        #region Controls

        protected WebUserControlMainTop UserControlMainMenuTop;
        protected System.Web.UI.WebControls.Label LabelModule;
        /// <summary>
        /// Services group: the panel, its edit, delete and insert buttons, the system box and the
        /// enable check box. InitializeServicesModule shows this panel and hides the others.
        /// RowSelectProp fills TextBoxSystem and CheckBoxSystem from the selected row, and the
        /// services insert, edit and delete handlers read them back.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelServicesDevices;
        protected System.Web.UI.WebControls.Button ButtonEditServices;
        protected System.Web.UI.WebControls.Button ButtonDeleteServices;
        protected System.Web.UI.WebControls.Button ButtonInsertServices;
        protected System.Web.UI.WebControls.Label LabelSystem;
        protected System.Web.UI.WebControls.TextBox TextBoxSystem;
        protected System.Web.UI.WebControls.CheckBox CheckBoxSystem;
        /// <summary>
        /// ESX group, shown by InitializeEsxModule. RowSelectProp fills TextBoxESXSystem and
        /// CheckBoxESXSystem, and the ESX insert, edit and delete handlers read them back in the
        /// same way as the services group.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelESX;
        protected System.Web.UI.WebControls.Button ButtonEditESX;
        protected System.Web.UI.WebControls.Button ButtonDeleteESX;
        protected System.Web.UI.WebControls.Button ButtonInsertESX;
        protected System.Web.UI.WebControls.Label LabelESXSystem;
        protected System.Web.UI.WebControls.TextBox TextBoxESXSystem;
        protected System.Web.UI.WebControls.CheckBox CheckBoxESXSystem;
        /// <summary>
        /// Netlogon group. TextBoxNetlogon holds a domain, not a system. The insert handler passes
        /// it as the Domain argument with an empty system, and RowSelectProp fills it from a grid
        /// label whose ID comes from StringDecoder.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelNetlogonReplication;
        protected System.Web.UI.WebControls.Button ButtonEditNetlogon;
        protected System.Web.UI.WebControls.Button ButtonDeleteNetlogon;
        protected System.Web.UI.WebControls.Button ButtonInsertNetlogon;
        protected System.Web.UI.WebControls.Label LabelDomain;
        protected System.Web.UI.WebControls.TextBox TextBoxNetlogon;
        protected System.Web.UI.WebControls.CheckBox CheckBoxNetlogon;
        /// <summary>
        /// Event log group. Besides the system, TextBoxEvtLogSource carries an event source, which
        /// InsertSetting and UpdateRow send as a parameter of its own. Insert, edit and delete each
        /// require both boxes to be filled.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelEventLog;
        protected System.Web.UI.WebControls.Button ButtonEditEventlog;
        protected System.Web.UI.WebControls.Button ButtonDeleteEventlog;
        protected System.Web.UI.WebControls.Button ButtonInsertEventlog;
        protected System.Web.UI.WebControls.Label LabellEvtLogSystem;
        protected System.Web.UI.WebControls.TextBox TextBoxEventLogSystem;
        protected System.Web.UI.WebControls.Label LabelEvtSource;
        protected System.Web.UI.WebControls.TextBox TextBoxEvtLogSource;
        protected System.Web.UI.WebControls.CheckBox CheckBoxEventLog;
        /// <summary>
        /// TCP service group. TextBoxTCPPort is passed on as text and never parsed, so whatever was
        /// typed reaches the port parameter unchanged.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelTCPServices;
        protected System.Web.UI.WebControls.Button ButtonEditTCPService;
        protected System.Web.UI.WebControls.Button ButtonDeleteTCPService;
        protected System.Web.UI.WebControls.Button ButtonInsertTCPService;
        protected System.Web.UI.WebControls.Label LabelTCPServer;
        protected System.Web.UI.WebControls.TextBox TextBoxTCPServer;
        protected System.Web.UI.WebControls.Label LabelTCPPort;
        protected System.Web.UI.WebControls.TextBox TextBoxTCPPort;
        protected System.Web.UI.WebControls.CheckBox CheckBoxTCPService;
        protected System.Web.UI.WebControls.Panel PanelTaskScheduler;
        protected System.Web.UI.WebControls.Button ButtonEditTask;
        protected System.Web.UI.WebControls.Button ButtonDeleteTask;
        protected System.Web.UI.WebControls.Button ButtonInsertTask;
        protected System.Web.UI.WebControls.Label LabelSystemTask;
        protected System.Web.UI.WebControls.TextBox TextBoxSystemTask;
        protected System.Web.UI.WebControls.Label LabelTaskname;
        protected System.Web.UI.WebControls.TextBox TextBoxTaskname;
        protected System.Web.UI.WebControls.CheckBox CheckBoxTask;
        /// <summary>
        /// Process checker group. The process name and description go to InsertSetting and
        /// UpdateRow. The insert handler first probes the system with RemoteShell to decide the SSH
        /// flag.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelProcessChecker;
        protected System.Web.UI.WebControls.Button ButtonEditProcessChecker;
        protected System.Web.UI.WebControls.Button ButtonDeleteProcessChecker;
        protected System.Web.UI.WebControls.Button ButtonInsertProcessChecker;
        protected System.Web.UI.WebControls.Label LabelSystemProcessChecker;
        protected System.Web.UI.WebControls.TextBox TextBoxSystemProcessChecker;
        protected System.Web.UI.WebControls.Label LabelProcessCheckerProcess;
        protected System.Web.UI.WebControls.TextBox TextBoxProcessCheckerProcess;
        protected System.Web.UI.WebControls.Label LabelDesc;
        protected System.Web.UI.WebControls.TextBox TextBoxProcessCheckerDescription;
        protected System.Web.UI.WebControls.CheckBox CheckBoxProcessChecker;
        /// <summary>
        /// Time difference group: a system name and an enable flag only.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelTimeDif;
        protected System.Web.UI.WebControls.Button ButtonEditTimeDif;
        protected System.Web.UI.WebControls.Button ButtonDeleteTimeDif;
        protected System.Web.UI.WebControls.Button ButtonInsertTimeDif;
        protected System.Web.UI.WebControls.Label LabelSystemTimeDiff;
        protected System.Web.UI.WebControls.TextBox TextBoxSystemTimeDif;
        protected System.Web.UI.WebControls.CheckBox CheckBoxTimeDif;
        /// <summary>
        /// DFS group: a system name and an enable flag only.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelDFS;
        protected System.Web.UI.WebControls.Button ButtonEditDFS;
        protected System.Web.UI.WebControls.Button ButtonDeleteDFS;
        protected System.Web.UI.WebControls.Button ButtonInsertDFS;
        protected System.Web.UI.WebControls.Label LabelDFSSystem;
        protected System.Web.UI.WebControls.TextBox TextBoxDFSSystem;
        protected System.Web.UI.WebControls.CheckBox CheckBoxDFS;
        /// <summary>
        /// Ping group: a system name and an enable flag only.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelPing;
        protected System.Web.UI.WebControls.Button ButtonEditPing;
        protected System.Web.UI.WebControls.Button ButtonDeletePing;
        protected System.Web.UI.WebControls.Button ButtonInsertPing;
        protected System.Web.UI.WebControls.Label LabelSystemPing;
        protected System.Web.UI.WebControls.TextBox TextBoxPingSystem;
        protected System.Web.UI.WebControls.CheckBox CheckBoxPing;
        /// <summary>
        /// Print group: a system name and an enable flag only.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelPrint;
        protected System.Web.UI.WebControls.Button ButtonEditPrint;
        protected System.Web.UI.WebControls.Button ButtonDeletePrint;
        protected System.Web.UI.WebControls.Button ButtonInsertPrint;
        protected System.Web.UI.WebControls.Label LabelPrintSystem;
        protected System.Web.UI.WebControls.TextBox TextBoxPrintSystem;
        protected System.Web.UI.WebControls.CheckBox CheckBoxPrint;
        /// <summary>
        /// Disk space group. Like the process checker, its insert handler probes the system with
        /// RemoteShell and stores whether that worked as the SSH flag.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelDiskspace;
        protected System.Web.UI.WebControls.Button ButtonEditDiskspace;
        protected System.Web.UI.WebControls.Button ButtonDeleteDiskspace;
        protected System.Web.UI.WebControls.Button ButtonInsertDiskspace;
        protected System.Web.UI.WebControls.Label LabelSystemDiskspace;
        protected System.Web.UI.WebControls.TextBox TextBoxDiskspaceSystem;
        protected System.Web.UI.WebControls.CheckBox CheckBoxDiskspace;
        /// <summary>
        /// TNS ping group: a system name and an enable flag only.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelTNSPing;
        protected System.Web.UI.WebControls.Button ButtonEditTNSPing;
        protected System.Web.UI.WebControls.Button ButtonDeleteTNSPing;
        protected System.Web.UI.WebControls.Button ButtonInsertTNSPing;
        protected System.Web.UI.WebControls.Label LabelSystemTNSPing;
        protected System.Web.UI.WebControls.TextBox TextBoxTNSPing;
        protected System.Web.UI.WebControls.CheckBox CheckBoxTNSPing;
        protected System.Web.UI.WebControls.Panel PanelURL;
        protected System.Web.UI.WebControls.Button ButtonEditURL;
        protected System.Web.UI.WebControls.Button ButtonDeleteURL;
        protected System.Web.UI.WebControls.Button ButtonInsertURL;
        protected System.Web.UI.WebControls.Label LabelURL;
        protected System.Web.UI.WebControls.TextBox TextBoxURL;
        protected System.Web.UI.WebControls.CheckBox CheckBoxURL;
        protected System.Web.UI.WebControls.CheckBox CheckBoxFirewall;
        /// <summary>
        /// Global health group: a system name and an enable flag only.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelGlobalHealth;
        protected System.Web.UI.WebControls.Button ButtonEditGlobalHealth;
        protected System.Web.UI.WebControls.Button ButtonDelteGlobalHealth;
        protected System.Web.UI.WebControls.Button ButtonInsertGHSystem;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox TextBoxGHSystem;
        protected System.Web.UI.WebControls.CheckBox CheckBoxGlobalHealth;
        protected System.Web.UI.WebControls.Panel PanelLogFiles;
        protected System.Web.UI.WebControls.Button ButtonEditLogFile;
        protected System.Web.UI.WebControls.Button ButtonDeleteLogFile;
        protected System.Web.UI.WebControls.Button ButtonInsertLogfile;
        protected System.Web.UI.WebControls.Label LabelLogFile;
        protected System.Web.UI.WebControls.TextBox TextBoxLogfile;
        protected System.Web.UI.WebControls.CheckBox CheckBoxLogFile;
        /// <summary>
        /// HTTP content group: a URL, enable and firewall check boxes, the expected pattern and a
        /// customer name. The pattern is HTML-encoded in the grid and decoded again when it is
        /// copied into TextBoxEditPattern.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelHttpContentCheck;
        protected System.Web.UI.WebControls.Button ButtonEditHttpContent;
        protected System.Web.UI.WebControls.Button ButtonDeletetHttpContent;
        protected System.Web.UI.WebControls.Button ButtonInserttHttpContent;
        protected System.Web.UI.WebControls.Label LabelURLtHttpContent;
        protected System.Web.UI.WebControls.TextBox TextBoxEditURLtHttpContent;
        protected System.Web.UI.WebControls.CheckBox CheckBoxtHttpContent;
        protected System.Web.UI.WebControls.CheckBox CheckBoxFWtHttpContent;
        protected System.Web.UI.WebControls.Label LabelSearchPattern;
        protected System.Web.UI.WebControls.TextBox TextBoxEditPattern;
        protected System.Web.UI.WebControls.TextBox TextBoxEditCustomer;
        protected System.Web.UI.WebControls.Label LabelCustomer;
        /// <summary>
        /// Cluster group, whose buttons carry HttpInSync in their IDs. TextBoxClustername is both
        /// the value checked for emptiness and the cluster name passed on insert and edit.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelCluster;
        protected System.Web.UI.WebControls.Button ButtonEditHttpInSync;
        protected System.Web.UI.WebControls.Button ButtonDeleteHttpInSync;
        protected System.Web.UI.WebControls.Button ButtonInsertHttpInSync;
        protected System.Web.UI.WebControls.Label LabelClustername;
        protected System.Web.UI.WebControls.TextBox TextBoxClustername;
        protected System.Web.UI.WebControls.CheckBox CheckBoxCluster;
        /// <summary>
        /// Database check group: connection string, SQL command, user name and password. The SQL
        /// command must pass CheckSQLInsertQuery before an insert or an edit. Once a row is
        /// selected, the password box holds the stored, encrypted value.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelDatabaseCheck;
        protected System.Web.UI.WebControls.Button ButtonEditDatabase;
        protected System.Web.UI.WebControls.Button ButtonDeleteDatabase;
        protected System.Web.UI.WebControls.Button ButtonInsertDatabase;
        protected System.Web.UI.WebControls.Label LabelConnectionstring;
        protected System.Web.UI.WebControls.TextBox TextBoxConnectionString;
        protected System.Web.UI.WebControls.Label LabelSqlCommand;
        protected System.Web.UI.WebControls.TextBox TextBoxSqlCommand;
        protected System.Web.UI.WebControls.CheckBox CheckBoxDatabaseCheck;
        protected System.Web.UI.WebControls.Label LabelUsername;
        protected System.Web.UI.WebControls.TextBox TextBoxUsername;
        protected System.Web.UI.WebControls.Label LabelPassword;
        protected System.Web.UI.WebControls.TextBox TextBoxPassword;
        protected HitWaitControl.HitWaitBox HitWaitBox1;
        /// <summary>
        /// The one grid that shows TSettings for the active module. Every Initialize method binds
        /// it with PageSize 15 and makes some column indexes visible. Its rows carry a
        /// RadioButtonSelect control plus labels and check boxes, which RowSelectProp,
        /// GetCurrentRowInfo and the insert searches find by ID.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DataGridModules;
        /// <summary>
        /// Gets the tooltip "No Help found." when the active module has no help notes.
        /// </summary>
        protected System.Web.UI.WebControls.Image ImageHelp;
        protected System.Web.UI.WebControls.Panel PanelSelectServer;
        /// <summary>
        /// Lists the active module's systems. Item 0 is a placeholder that the selection handler
        /// ignores. The items after it are added from the TSettings rows, so they follow the
        /// table's row order, except where the event log and TCP modules skip repeated systems.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList DropDownListSystems;
        /// <summary>
        /// Holds the single TSettings table and is built in OnInit on each request.
        /// </summary>
        protected System.Data.DataSet DataSetModules;
        /// <summary>
        /// The table every select fills and the grid binds to. BindDataSetTables clears it before
        /// each refill, so rows from earlier binds in the same request do not pile up.
        /// </summary>
        protected System.Data.DataTable DataTableTSettings;
        /// <summary>
        /// DataColumn1 to DataColumn21 are created and named in OnInit. They fix the table's schema
        /// before any Fill, and their ordinal positions follow their numbers.
        /// </summary>
        protected System.Data.DataColumn DataColumn1;
        protected System.Data.DataColumn DataColumn2;
        protected System.Data.DataColumn DataColumn3;
        protected System.Data.DataColumn DataColumn4;
        protected System.Data.DataColumn DataColumn5;
        protected System.Data.DataColumn DataColumn6;
        protected System.Data.DataColumn DataColumn7;
        protected System.Data.DataColumn DataColumn8;
        protected System.Data.DataColumn DataColumn9;
        protected System.Data.DataColumn DataColumn10;
        protected System.Data.DataColumn DataColumn11;
        protected System.Data.DataColumn DataColumn12;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.Panel Panel4;
        protected System.Data.DataColumn DataColumn13;
        protected System.Data.DataColumn DataColumn14;
        protected System.Data.DataColumn DataColumn15;
        protected System.Web.UI.WebControls.Panel Panel5;
        protected System.Web.UI.WebControls.Panel Panel6;
        protected System.Web.UI.WebControls.Panel Panel7;
        protected System.Web.UI.WebControls.Panel Panel8;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.CheckBox CheckBox1;
        protected System.Web.UI.WebControls.CheckBox CheckBox2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Panel Panel9;
        protected System.Data.DataColumn DataColumn16;
        protected System.Data.DataColumn DataColumn17;
        protected System.Data.DataColumn DataColumn18;
        protected System.Data.DataColumn DataColumn19;
        protected System.Data.DataColumn DataColumn20;
        protected System.Data.DataColumn DataColumn21;

        #endregion

        #region Private Methods
        /// <summary>
        /// Handle the Page init stage.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // All table setup and the call to base.OnInit sit inside this check. In the designer,
            // therefore, neither the DataSet nor the ItemCreated wiring exists, and base.OnInit is
            // not called.
            if (!this.DesignMode)
            {
                // New DataSet, table and column objects are made for each request, so nothing here
                // is shared between users or requests.
                DataSetModules = new DataSet();
                DataSetModules.Locale = CultureInfo.InvariantCulture;
                DataTableTSettings = new DataTable();
                DataTableTSettings.Locale = CultureInfo.InvariantCulture;
                DataColumn1 = new DataColumn();
                DataColumn2 = new DataColumn();
                DataColumn3 = new DataColumn();
                DataColumn4 = new DataColumn();
                DataColumn5 = new DataColumn();
                DataColumn6 = new DataColumn();
                DataColumn7 = new DataColumn();
                DataColumn8 = new DataColumn();
                DataColumn9 = new DataColumn();
                DataColumn10 = new DataColumn();
                DataColumn11 = new DataColumn();
                DataColumn12 = new DataColumn();
                DataColumn13 = new System.Data.DataColumn();
                DataColumn14 = new System.Data.DataColumn();
                DataColumn15 = new System.Data.DataColumn();
                DataColumn16 = new System.Data.DataColumn();
                DataColumn17 = new System.Data.DataColumn();
                DataColumn18 = new System.Data.DataColumn();
                DataColumn19 = new System.Data.DataColumn();
                DataColumn20 = new System.Data.DataColumn();
                DataColumn21 = new System.Data.DataColumn();
                ((System.ComponentModel.ISupportInitialize)(this.DataSetModules)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.DataTableTSettings)).BeginInit();
               
                //
                // DataGridModules
                // 
                this.DataGridModules.ItemCreated += new DataGridItemEventHandler(this.DataGridModules_ItemCreated);
                //
                //   DataSetReports
                //  
                this.DataSetModules.DataSetName = "DataSetReports";
                // This replaces the invariant culture set a few lines above, so the DataSet ends
                // up with en-US while the table keeps the invariant culture it was given.
                this.DataSetModules.Locale = new System.Globalization.CultureInfo("en-US");
                // The table joins the DataSet before its columns exist. Once TableName is set
                // below, it can be found as DataSetModules.Tables["TSettings"].
                this.DataSetModules.Tables.Add(this.DataTableTSettings);
                //   
                //   DataTableTSettings 
                //  
                this.DataTableTSettings.Columns.Add(this.DataColumn1);
                // Columns are added in number order, which gives ordinals 0 to 20 for DataColumn1
                // to DataColumn21.
                this.DataTableTSettings.Columns.Add(this.DataColumn2);
                this.DataTableTSettings.Columns.Add(this.DataColumn3);
                this.DataTableTSettings.Columns.Add(this.DataColumn4);
                this.DataTableTSettings.Columns.Add(this.DataColumn5);
                this.DataTableTSettings.Columns.Add(this.DataColumn6);
                this.DataTableTSettings.Columns.Add(this.DataColumn7);
                this.DataTableTSettings.Columns.Add(this.DataColumn8);
                this.DataTableTSettings.Columns.Add(this.DataColumn9);
                this.DataTableTSettings.Columns.Add(this.DataColumn10);
                this.DataTableTSettings.Columns.Add(this.DataColumn11);
                this.DataTableTSettings.Columns.Add(this.DataColumn12);
                this.DataTableTSettings.Columns.Add(this.DataColumn13);
                this.DataTableTSettings.Columns.Add(this.DataColumn14);
                this.DataTableTSettings.Columns.Add(this.DataColumn15);
                this.DataTableTSettings.Columns.Add(this.DataColumn16);
                this.DataTableTSettings.Columns.Add(this.DataColumn17);
                this.DataTableTSettings.Columns.Add(this.DataColumn18);
                this.DataTableTSettings.Columns.Add(this.DataColumn19);
                this.DataTableTSettings.Columns.Add(this.DataColumn20);
                this.DataTableTSettings.Columns.Add(this.DataColumn21);

                // Every Fill, row lookup and DataSource in this class refers to the table by this
                // name, so renaming it means changing every one of those strings.
                this.DataTableTSettings.TableName = "TSettings";
                //  
                //   DataColumns 
                //  
                this.DataColumn1.ColumnName = "MONITOREDSYSTEM";
                // Fill maps the select's result columns onto these columns by name. A result
                // column whose name is not given here is added to the table. A column here that a
                // module's select does not return stays empty, or takes its default value.
                this.DataColumn2.ColumnName = "DOMAIN";
                this.DataColumn3.ColumnName = "SHARE";
                this.DataColumn4.ColumnName = "TCPPORT";
                this.DataColumn5.ColumnName = "TASKNAME";
                this.DataColumn6.ColumnName = "PROCESSNAME";
                this.DataColumn7.ColumnName = "THRESHOLD";
                this.DataColumn8.ColumnName = "MODULESYSTEM";
                this.DataColumn9.ColumnName = "CONNECTIONSTRING";
                this.DataColumn10.ColumnName = "ENTRYENABLED";
                // Typed as Boolean, so values Fill puts into ENTRYENABLED are converted to bool.
                // Rows without a value get the default, the string False converted to false.
                // FIREWALLENABLED below works the same way.
                this.DataColumn10.DataType = typeof(System.Boolean);
                this.DataColumn10.DefaultValue = "False";
                this.DataColumn11.ColumnName = "FIREWALLENABLED";
                this.DataColumn11.DataType = typeof(System.Boolean);
                this.DataColumn11.DefaultValue = "False";
                this.DataColumn12.ColumnName = "ID_MODULE";
                // Typed as Int32, so module ids arrive as numbers, while the insert methods send
                // @ID_MODULE as a string.
                this.DataColumn12.DataType = typeof(System.Int32);
                this.DataColumn13.ColumnName = "FIREWALL";
                this.DataColumn14.Caption = "EXPECTPATTERN";
                this.DataColumn14.ColumnName = "EXPECTPATTERN";
                this.DataColumn15.ColumnName = "EMAIL";
                this.DataColumn16.ColumnName = "CUSTOMERNAME";
                this.DataColumn16.Caption = "CUSTOMERNAME";
                this.DataColumn17.ColumnName = "CLUSTERNAME";
                this.DataColumn17.Caption = "CLUSTERNAME";
                this.DataColumn18.ColumnName = "SQLCOMMAND";
                this.DataColumn18.Caption = "SQLCOMMAND";
                this.DataColumn19.ColumnName = "TSM_BACKUP_SOLUTION";
                this.DataColumn19.Caption = "TSM_BACKUP_SOLUTION";
                this.DataColumn20.ColumnName = "DESCRIPTION";
                // Fill and every row lookup use ColumnName; the caption set here plays no part in
                // either.
                this.DataColumn20.Caption = "TCPPORTi";
                this.DataColumn21.ColumnName = "IS_SSH";
                this.DataColumn21.Caption = "IS_SSH";
                ((System.ComponentModel.ISupportInitialize)(this.DataSetModules)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.DataTableTSettings)).EndInit();

                // Call the base OnInit to make sure initiation is correct.
                base.OnInit(e);
            }

        }

        /// <summary>
        /// Handle the Page Load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // ChangeStyleSheet fills this with script for the UIDESIGN application setting. The
            // script is registered as a startup script on every request, postback or not.
            StringBuilder StyleSheetCommands = new StringBuilder();

            // The session entry named by the string from StringDecoder must exist, because
            // ToString on an absent entry throws. Its value is upper-cased with the invariant
            // culture before the comparison, so esx or Esx also match.
            if (Session[StringDecoder.DecodeString(-1874466702)].ToString().ToUpper(CultureInfo.InvariantCulture) == "ESX")
            {
                // Redirect with a single argument ends the response, so for ESX nothing below runs
                // on this page.
                Response.Redirect("ESX.aspx");
            }
 
            unit_aspnetFunctions.ChangeStyleSheet(ref StyleSheetCommands, unit_aspnetFunctions.GetApplicationSetting("UIDESIGN"));
            ClientScript.RegisterStartupScript(GetType(), "changestylesheet", StyleSheetCommands.ToString());


            // Only the first request binds here. Postbacks leave rebinding to the click, selection
            // or paging handler, which runs after Page_Load and knows what has changed.
            if (!IsPostBack)
            {
                // Binds the grid, panels and drop-down for the session's module and restores any
                // selection, then stops; the postback command below is for postbacks only.
                BindDataSetTables();
                return;
            }

            // On every postback the prepared SqlPostBackCommand runs once. Close comes first
            // because Open throws on a connection that is already open, and Close comes last
            // because nothing else uses this DataAccess.
            DataAccess dbng = new DataAccess(Application["connectionstring"].ToString());
            dbng.Connection.Close();
            dbng.Connection.Open();
            dbng.SqlPostBackCommand.ExecuteNonQuery();
            dbng.Connection.Close();

        }
 
        /// <summary> 
        /// Method for reload and rebind the DataSet 
        /// </summary>
        private void BindDataSetTables()
        {
            // One DataAccess serves every Initialize call of this bind and is disposed at the end.
            DataAccess tlight_ng = new DataAccess(Application["connectionstring"].ToString());
            // Clear removes the rows but keeps the columns. Fill below appends, and this method
            // runs several times in one request (after inserts, edits, page searches and page
            // changes), so without Clear the rows would repeat.
            DataSetModules.Tables["TSettings"].Clear();

            // Shows the raw session value. It throws if the schnittstelle entry is absent.
            LabelModule.Text = "Module " + Session["schnittstelle"].ToString();

            // Each Initialize method compares Session["schnittstelle"] with its own key and does
            // nothing when they differ. So only a module whose key equals the session value fills
            // the table, switches the panels and binds the grid. If two keys ever matched, the
            // later call in this list would decide the panel and the drop-down.
            InitializeServicesModule(tlight_ng);
            InitializeEsxModule(tlight_ng);
            InitializeDatabaseCheckModule(tlight_ng);
            InitializeLogFilesModule(tlight_ng);
            InitializeGlobalHealthModule(tlight_ng);
            InitializeNetlogonModule(tlight_ng);
            InitializeEventLogModule(tlight_ng);
            InitializeTaskSchedulerModule(tlight_ng);
            InitializeProcessCheckerModule(tlight_ng);
            InitializeTimeDifModule(tlight_ng);
            InitializeDfsModule(tlight_ng);
            InitializePingModule(tlight_ng);
            InitializePrintModule(tlight_ng);
            InitializeDiskspaceModule(tlight_ng);
            InitializeUrlModule(tlight_ng);
            InitializeClusterModule(tlight_ng);
            InitializeHttpContentModule(tlight_ng);
            InitializeTnsPingModule(tlight_ng);
            InitializeTcpServicesModule(tlight_ng);

            /* selektieren des geladenen Datensatzes nach Reload*/
            
            try
            {

                // Restores the grid's current selection after the rebind: the row's radio is
                // checked again and the panel boxes are refilled from that row.
                DataGridItem selectedItem = DataGridModules.SelectedItem;
                
                // SelectedIndex -1 makes SelectedItem null, so with no selection the panel boxes
                // keep whatever they hold.
                if (selectedItem != null)
                {
                    RadioButton myRadio = (RadioButton)selectedItem.FindControl("RadioButtonSelect");
                    myRadio.Checked = true;
                    RowSelectProp(selectedItem);
                }
            }
            catch
            {
                // SelectedItem throws when the stored index lies beyond the rows of the current
                // page, for example after a delete or a page change. RowSelectProp throws if a row
                // lacks a control it casts. In either case the first row of the page is selected
                // instead.
                DataGridModules.SelectedIndex = 0;
                DataGridItem selectedItem = DataGridModules.SelectedItem;

                if (selectedItem != null)
                {
                    RadioButton myRadio = (RadioButton)selectedItem.FindControl("RadioButtonSelect");
                    myRadio.Checked = true;
                    RowSelectProp(selectedItem);
                }
            }

           // Disposed after the selection is restored, since every Initialize call above used it.
           tlight_ng.Dispose();
        }

        #region initialize modules

        private void InitializeDfsModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499583))
            {
                // The shared adapter's select text is replaced for each module. The text comes
                // from StringDecoder and is used as it is returned.
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874506299);
                // Fill appends rows to the just-cleared TSettings table. It opens and closes the
                // connection itself when it finds it closed.
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                // Grid column 2 is made visible. No code in this class hides a column again; it
                // only ever sets Visible to true.
                DataGridModules.Columns[2].Visible = true;

                string module = StringDecoder.DecodeString(-1874488655);
                // SqlConnection.Open throws on a connection that is already open, so the
                // connection is closed first; Close on a closed connection does nothing.
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                // The help notes come from ModuleSettingsCommand with @MODULE set to this module's
                // id. CloseConnection ties closing the connection to closing the reader.
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // The notes of all returned rows are joined without a separator, and each
                        // newline becomes an HTML break. Example: a row with 'a', a newline and
                        // 'b', followed by a row with 'c', gives 'a<br />bc'.
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    // Shown on every bind of this module, so a rebind later in the same request,
                    // such as the page search after an insert, shows the notes again.
                    Alerts.Show(helpText);
                }
                else
                {
                    // With no notes, only the tooltip changes and no alert is shown.
                    ImageHelp.ToolTip = "No Help found.";
                }

                // The DFS panel is the one set visible; every other module panel is hidden, so the
                // visible panel always belongs to the rows in the grid.
                PanelDFS.Visible = true;
                PanelTimeDif.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                // Fifteen rows per page. DropDownListSystems_SelectedIndexChanged computes the
                // page and row of a table position from this value.
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                // The placeholder is added first so that it sits at index 0, which the selection
                // handler treats as no choice.
                DropDownListSystems.Items.Add(StringDecoder.DecodeString(-1874506426));
                // The DataSet is taken back from the grid's DataSource, and it is DataSetModules
                // itself.
                DataSet dsDFS = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsDFS.Tables["TSettings"].Rows)
                {
                    // One item per row, with text and value both set to MONITOREDSYSTEM. A system
                    // that appears on several rows is listed several times.
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// TNS ping version of the same steps as InitializeDfsModule, with grid column 2 shown and
        /// its own select text and help id.
        /// </summary>
        private void InitializeTnsPingModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501295))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874506450);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;

                string module = StringDecoder.DecodeString(-1874506218);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the TNS ping panel stays visible.
                PanelTNSPing.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTCPServices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add(StringDecoder.DecodeString(-1874507055));
                DataSet ds_TNS_PING = ((DataTable)DataGridModules.DataSource).DataSet;

                // One item per row, duplicates included, as in the DFS module.
                foreach (DataRow r in ds_TNS_PING.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// HTTP content version. It shows four extra grid columns and, unlike the other modules,
        /// leaves DropDownListSystems untouched instead of rebuilding it.
        /// </summary>
        private void InitializeHttpContentModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874493795))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874507084); 
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                // Each EXPECTPATTERN value is HTML-encoded in the table before binding, so
                // characters such as < and & show as text in the grid. Example: <title> is held in
                // the row as &lt;title&gt;. RowSelectProp decodes it again when it copies the
                // pattern into the edit box.
                foreach (DataRow R in DataSetModules.Tables["TSettings"].Rows)
                {
                    R["EXPECTPATTERN"] = Server.HtmlEncode(R["EXPECTPATTERN"].ToString()); 
                }

                // Columns 6, 11, 13 and 15 become visible for this module.
                DataGridModules.Columns[6].Visible = true;
                DataGridModules.Columns[11].Visible = true;
                DataGridModules.Columns[13].Visible = true;
                DataGridModules.Columns[15].Visible = true;

                string module = StringDecoder.DecodeString(-1874507221);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the HTTP content panel stays visible.
                PanelHttpContentCheck.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind(); 
            }
        }

        /// <summary>
        /// Cluster version. It shows grid column 15, and the drop-down lists values from a column
        /// whose name comes from StringDecoder. RowSelectProp and the selection handler use the
        /// same name for this key.
        /// </summary>
        private void InitializeClusterModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499064))
            { 
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874507236);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[15].Visible = true;

                string module = StringDecoder.DecodeString(-1874506823);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the cluster panel stays visible.
                PanelCluster.Visible = true;
                PanelDFS.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add(StringDecoder.DecodeString(-1874506830));
                DataSet dsCluster = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsCluster.Tables["TSettings"].Rows)
                {
                    // Each row adds its value from that column, without skipping repeats.
                    DropDownListSystems.Items.Add(r[StringDecoder.DecodeString(-1874499799)].ToString());
                } 
            }
        }

        /// <summary>
        /// URL version. It shows columns 6 and 11, and the drop-down items come from a column named
        /// by a string from StringDecoder. RowSelectProp reads the URL label through the same
        /// string.
        /// </summary>
        private void InitializeUrlModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501305))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874506849); 
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[6].Visible = true;
                DataGridModules.Columns[11].Visible = true;

                string module = StringDecoder.DecodeString(-1874488648);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the URL panel stays visible.
                PanelURL.Visible = true;
                PanelDFS.Visible = false;
                PanelTNSPing.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false; 
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind(); 

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add(StringDecoder.DecodeString(-1874506969));
                DataSet dsURL = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsURL.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r[StringDecoder.DecodeString(-1874499615)].ToString());
                }
            }
        }

        /// <summary>
        /// Disk space version with column 2 shown. Here the placeholder text is a literal rather
        /// than a string from StringDecoder.
        /// </summary>
        private void InitializeDiskspaceModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498086))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874506992);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;

                string module = StringDecoder.DecodeString(-1874505775);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the disk space panel stays visible.
                PanelDiskspace.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelPrint.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsHardDisk = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsHardDisk.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// Print version, with the same steps and column as the disk space module.
        /// </summary>
        private void InitializePrintModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499339))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874507590);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;

                string module = StringDecoder.DecodeString(-1874505783);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the print panel stays visible.
                PanelPrint.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPing.Visible = false;
                PanelDiskspace.Visible = false;
                PanelTimeDif.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsPrint = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsPrint.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// Ping version, with the same steps and column 2 shown.
        /// </summary>
        private void InitializePingModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498776))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874507684); 
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;

                string module = StringDecoder.DecodeString(-1874493122);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the ping panel stays visible.
                PanelPing.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelTimeDif.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsPingLocal = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsPingLocal.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// Time difference version, with the same steps and column 2 shown.
        /// </summary>
        private void InitializeTimeDifModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498719))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874507770);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;

                string module = StringDecoder.DecodeString(-1874505791);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the time difference panel stays visible.
                PanelTimeDif.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsTimeDif = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsTimeDif.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// Process checker version, with grid columns 2, 4 and 20 made visible.
        /// </summary>
        private void InitializeProcessCheckerModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499402))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874507352);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;
                DataGridModules.Columns[4].Visible = true;
                DataGridModules.Columns[20].Visible = true;

                string module = StringDecoder.DecodeString(-1874505921);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the process checker panel stays visible.
                PanelProcessChecker.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsProcessChecker = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsProcessChecker.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// Task scheduler version, with columns 2 and 7 shown.
        /// </summary>
        private void InitializeTaskSchedulerModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501515))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874507473);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;
                DataGridModules.Columns[7].Visible = true;

                string module = StringDecoder.DecodeString(-1874506538);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the task scheduler panel stays visible.
                PanelTaskScheduler.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsTask = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsTask.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// Event log version, with columns 2 and 3 shown. Several rows may name the same system
        /// with different event sources, so the drop-down below skips repeats.
        /// </summary>
        private void InitializeEventLogModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498289))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874508093);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;
                DataGridModules.Columns[3].Visible = true;

                string module = StringDecoder.DecodeString(-1874506644);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the event log panel stays visible.
                PanelEventLog.Visible = true;
                PanelTCPServices.Visible = false;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsEventLog = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsEventLog.Tables["TSettings"].Rows)
                {
                    // ListItem equality compares both Text and Value. Items here have equal text
                    // and value, so Contains finds an earlier item for the same system. Example: a
                    // host with two source rows adds one item.
                    ListItem systemItem = new ListItem(r["MONITOREDSYSTEM"].ToString());
                    if (!DropDownListSystems.Items.Contains(systemItem))
                    {
                        DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// TCP service version, with columns 2 and 5 shown. Like the event log module, it lists
        /// each system once, so a server with several port rows appears a single time.
        /// </summary>
        private void InitializeTcpServicesModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500813))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874508211);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;
                DataGridModules.Columns[5].Visible = true;

                string module = StringDecoder.DecodeString(-1874507820);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the TCP services panel stays visible.
                PanelTCPServices.Visible = true;
                PanelEventLog.Visible = false;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsTcp = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsTcp.Tables["TSettings"].Rows)
                {
                    // The same Text-and-Value equality check as in the event log module drops
                    // repeated server names.
                    ListItem systemItem = new ListItem(r["MONITOREDSYSTEM"].ToString());
                    if (!DropDownListSystems.Items.Contains(systemItem))
                    {
                        DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Netlogon version. It shows only column 10, and the drop-down items come from a column
        /// named by a string from StringDecoder, which RowSelectProp and the selection handler also
        /// use for this key.
        /// </summary>
        private void InitializeNetlogonModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498221))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874507827);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[10].Visible = true;

                string module = StringDecoder.DecodeString(-1874499328);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the netlogon panel stays visible.
                PanelNetlogonReplication.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add(StringDecoder.DecodeString(-1874507921));
                DataSet dsNetlogon = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsNetlogon.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r[StringDecoder.DecodeString(-1874499688)].ToString());
                }
            }
        }

        /// <summary>
        /// Global health version, with column 2 shown and a literal placeholder.
        /// </summary>
        private void InitializeGlobalHealthModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498944))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874507941);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;

                string module = StringDecoder.DecodeString(-1874488662);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the global health panel stays visible.
                PanelGlobalHealth.Visible = true;
                PanelDFS.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsGlobalHealth = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsGlobalHealth.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                } 
            }
        }

        /// <summary>
        /// Log file version. It shows column 12, and the drop-down items come from a column named
        /// by a string from StringDecoder. RowSelectProp reads the log file label through a
        /// different ID.
        /// </summary>
        private void InitializeLogFilesModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500916))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874508546);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[12].Visible = true;

                string module = StringDecoder.DecodeString(-1874488712);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the log file panel stays visible.
                PanelLogFiles.Visible = true;
                PanelDFS.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add(StringDecoder.DecodeString(-1874508645));
                DataSet dsLogFiles = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsLogFiles.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r[StringDecoder.DecodeString(-1874508672)].ToString());
                }
            }
        }

        /// <summary>
        /// Services version, with column 2 shown.
        /// </summary>
        private void InitializeServicesModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500149))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874508686);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;

                // The help id here is the literal "1", which is also the id_Module that
                // ButtonInsertServices_Click stores.
                string module = "1";
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the services panel stays visible.
                PanelServicesDevices.Visible = true;
                PanelDFS.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelESX.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsStandard = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsStandard.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// ESX version, with column 2 shown. Its help id is the same string that
        /// ButtonInsertESX_Click stores as the module id.
        /// </summary>
        private void InitializeEsxModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500264))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874508795);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[2].Visible = true;

                string module = StringDecoder.DecodeString(-1874508376);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the ESX panel stays visible.
                PanelESX.Visible = true;
                PanelDFS.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;
                PanelDatabaseCheck.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select System ...");
                DataSet dsESX = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsESX.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r["MONITOREDSYSTEM"].ToString());
                }
            }
        }

        /// <summary>
        /// Database check version. It shows columns 16 and 19, and the drop-down items come from a
        /// column name that is also the label ID RowSelectProp copies into TextBoxConnectionString
        /// and the ID InsertDatabase searches by.
        /// </summary>
        private void InitializeDatabaseCheckModule(DataAccess dataAccess)
        {
            string helpText = string.Empty;

            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499473))
            {
                dataAccess.SqlDataAdap.SelectCommand.CommandText = StringDecoder.DecodeString(-1874508383);
                dataAccess.SqlDataAdap.Fill(DataSetModules, "TSettings");
                DataGridModules.Columns[16].Visible = true;
                DataGridModules.Columns[19].Visible = true;

                string module = StringDecoder.DecodeString(-1874508523);
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                dataAccess.ModuleSettingsCommand.Parameters["@MODULE"].Value = module;
                System.Data.SqlClient.SqlDataReader myReader = dataAccess.ModuleSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        helpText += myReader["NOTE"].ToString().Replace(System.Environment.NewLine, "<br />");
                    }
                    Alerts.Show(helpText);
                }
                else
                {
                    ImageHelp.ToolTip = "No Help found.";
                }

                // Only the database check panel stays visible.
                PanelDatabaseCheck.Visible = true;
                PanelDFS.Visible = false; 
                PanelESX.Visible = false;
                PanelServicesDevices.Visible = false;
                PanelURL.Visible = false;
                PanelTNSPing.Visible = false;
                PanelPrint.Visible = false;
                PanelDiskspace.Visible = false;
                PanelNetlogonReplication.Visible = false;
                PanelEventLog.Visible = false;
                PanelTCPServices.Visible = false;
                PanelTaskScheduler.Visible = false;
                PanelProcessChecker.Visible = false;
                PanelTimeDif.Visible = false;
                PanelPing.Visible = false;
                PanelGlobalHealth.Visible = false;
                PanelLogFiles.Visible = false;
                PanelHttpContentCheck.Visible = false;
                PanelCluster.Visible = false;

                DataGridModules.DataSource = DataSetModules.Tables["TSettings"];
                DataGridModules.PageSize = 15;
                DataGridModules.DataBind();

                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add(StringDecoder.DecodeString(-1874508530));
                DataSet dsStandard = ((DataTable)DataGridModules.DataSource).DataSet;

                foreach (DataRow r in dsStandard.Tables["TSettings"].Rows)
                {
                    DropDownListSystems.Items.Add(r[StringDecoder.DecodeString(-1874494425)].ToString());
                }
            }
        }

        #endregion

        /// <summary>
        /// Resolves the fully qualified domain name of a host name or IP address.
        /// </summary>
        public static string GetFQDN(string HostOrIP)
        {
            // Turns a host name or IP address into the name DNS reports, and falls back to the
            // input. InsertSetting applies it to every system before storing it, and the log file
            // branches apply it to a URI's host.
            string hostName;
            try
            {
                IPAddress address;
                IPHostEntry hostEntry;
                // Only the trimmed text is tested as an IP address. A match gets a reverse lookup;
                // anything else gets a forward lookup of the untrimmed text.
                if (IPAddress.TryParse(HostOrIP.Trim(), out address))
                {
                    hostEntry = Dns.GetHostByAddress(address);
                }
                else
                {
                    hostEntry = Dns.GetHostByName(HostOrIP);
                }
                // Example: a short host name that DNS knows under a longer, qualified name comes
                // back in that longer form.
                hostName = hostEntry.HostName;
            }
            catch
            {
                // Any lookup failure returns the input exactly as given, untrimmed, so a name DNS
                // does not know is stored unchanged.
                hostName = HostOrIP;
            }
            return hostName;
        }

        /// <summary>
        /// Reads the operating system and the description of a computer from the directory.
        /// </summary>
        public static void GetOSInfo(string System, out string OSName, out string Note)
        {
            // Looks up a computer object in the directory and reads two of its properties into the
            // out parameters. Every failure path leaves the default string from StringDecoder in
            // the affected output. InsertSetting calls this for systems without the SSH flag.
            DirectoryEntry computerEntry;
            // The default is assigned before anything can fail, so OSName already holds it if a
            // later step throws.
            OSName = StringDecoder.DecodeString(-1874475535);
            try
            {
                // When the name contains a marker string, the part before the marker is used to
                // build a computer name and search the directory. Otherwise the entry is opened
                // directly from a formatted path.
                if (System.Contains(StringDecoder.DecodeString(-1874470735)))
                {
                    // IndexOf finds the first occurrence, so only the text before the first marker
                    // is kept, followed by a suffix from StringDecoder.
                    string computerName = System.Substring(0, System.IndexOf(StringDecoder.DecodeString(-1874470735))) + StringDecoder.DecodeString(-1874494450);
                    // The searcher's filter is that computer name wrapped in two strings from
                    // StringDecoder. FindOne returns null when nothing matches.
                    DirectorySearcher searcher = new DirectorySearcher(StringDecoder.DecodeString(-1874494458) + computerName + StringDecoder.DecodeString(-1874493969));
                    SearchResult searchResult = searcher.FindOne();
                    if (searchResult != null)
                    {
                        computerEntry = new DirectoryEntry(searchResult.Path);
                    }
                    else
                    {
                        // With no search hit, it falls back to the same formatted path the other
                        // branch uses, built from the full System string.
                        computerEntry = new DirectoryEntry(string.Format(StringDecoder.DecodeString(-1874493984), System));
                    }
                }
                else
                {
                    computerEntry = new DirectoryEntry(string.Format(StringDecoder.DecodeString(-1874493984), System));
                }

                try
                {
                    // Reads the first value of a property named by a string from StringDecoder. If
                    // the property is absent the indexer throws, and the catch below turns that
                    // into the default name.
                    string version = computerEntry.Properties[StringDecoder.DecodeString(-1874493998)][0].ToString();
                    // Only the first three characters are compared. A value shorter than three
                    // throws here and also ends up with the default.
                    version = version.Substring(0, 3);
                    // Each known prefix maps to a fixed OS name. A prefix not in this chain leaves
                    // OSName at the default assigned at the top.
                    if (version == StringDecoder.DecodeString(-1874494025))
                    {
                        OSName = StringDecoder.DecodeString(-1874493160);
                    }
                    else if (version == StringDecoder.DecodeString(-1874494039))
                    {
                        OSName = StringDecoder.DecodeString(-1874494079);
                    }
                    else if (version == StringDecoder.DecodeString(-1874494045))
                    {
                        OSName = StringDecoder.DecodeString(-1874494101);
                    }
                    else if (version == StringDecoder.DecodeString(-1874494059))
                    {
                        OSName = StringDecoder.DecodeString(-1874492936);
                    }
                    else if (version == StringDecoder.DecodeString(-1874494065))
                    {
                        OSName = StringDecoder.DecodeString(-1874493392);
                    }
                }
                catch
                {
                    OSName = StringDecoder.DecodeString(-1874475535);
                }

                try
                {
                    // Note takes the first value of another property, or the default string when
                    // that value cannot be read.
                    Note = computerEntry.Properties[StringDecoder.DecodeString(-1874466966)][0].ToString();
                }
                catch
                {
                    Note = StringDecoder.DecodeString(-1874475535);
                }
                // Disposed only after both reads. The outer catch covers failures that happen
                // before this point.
                computerEntry.Dispose();
            }
            catch
            {
                // Reached when the search, the path formatting or opening the entry throws; both
                // outputs get the default.
                OSName = StringDecoder.DecodeString(-1874475535);
                Note = StringDecoder.DecodeString(-1874475535);
            }
        }

        /// <summary> 
        /// Generic insert statement for every module. 
        /// </summary>
        public void InsertSetting(string System, string Entry_Enabled, string id_Module, string Domain, string EventSource, string Taskname, string Processname, string Share, string Threshold, string TCPPort, string FirewallEnabled, string SearchPattern, string Customer, string Clustername, string Description, bool IsSSH = false)
        {
            // The system is replaced by its DNS name first, so the stored values and the later
            // grid search both use the resolved form. A name that fails to resolve stays as typed.
            System = GetFQDN(System);
            // One DataAccess for the whole insert. Its SqlInsertCommand is used twice: first for a
            // system record, then for the module record.
            DataAccess tl1DataNG = new DataAccess(Application["connectionstring"].ToString());
            string osName = string.Empty;
            string note = string.Empty;

            // Systems without the SSH flag get their OS name and note from the directory. SSH
            // systems get their OS name from a remote command and keep an empty note.
            if (!IsSSH)
            {
                GetOSInfo(System, out osName, out note);
            }
            else
            {
                tl1DataNG.Connection.Close();
                tl1DataNG.Connection.Open();
                // The first row of the credentials command gives the user name, and its
                // CONNECTIONSTRING column holds the encrypted password, which PasswordHelper
                // decrypts. Because of CloseConnection, closing the reader also closes the
                // connection.
                SqlDataReader credentialsReader = tl1DataNG.SqlCredentialsCommand.ExecuteReader(CommandBehavior.CloseConnection);
                credentialsReader.Read();
                string username = credentialsReader["USERNAME"].ToString();
                string connstring = credentialsReader["CONNECTIONSTRING"].ToString();
                credentialsReader.Close();
                PasswordHelper passwordHelper = new PasswordHelper();
                string password = passwordHelper.DecryptString(connstring);
                // Runs a command from StringDecoder on the system with those credentials and a
                // limit of 2000. It sits outside any try, so an exception from it leaves
                // InsertSetting before anything is written.
                StringBuilder osResult = RemoteShell.Execute(System, username, password, StringDecoder.DecodeString(-1874469947), 2000);
                // Two strings from StringDecoder are removed from the command output, and what
                // remains becomes osName.
                osName = osResult.ToString().Replace(StringDecoder.DecodeString(-1874469964), string.Empty).Replace(StringDecoder.DecodeString(-1874465570), string.Empty);
            }

            // First insert: records the system with its note and OS name, under parameter names
            // that come from StringDecoder.
            tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874494131);
            tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
            tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874471846), note);
            tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874494810), osName);
            // Opened only if closed. After the SSH branch, the reader's CloseConnection has closed
            // it again.
            if (tl1DataNG.Connection.State == ConnectionState.Closed)
            {
                tl1DataNG.Connection.Open();
            }
            tl1DataNG.SqlInsertCommand.ExecuteNonQuery();
            // Cleared so the module insert starts with an empty list. It reuses names such as
            // @MODULESYSTEM, which would otherwise appear twice.
            tl1DataNG.SqlInsertCommand.Parameters.Clear();

            // From here on, each branch compares the session value with one module key and sets
            // that module's insert text and its own parameters. @ENTRYENABLED and @ID_MODULE are
            // added after the chain for every module.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500149))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874494828);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
            }
            // ESX rows also get the current time as @CREATIONDATE and a numeric zero under a
            // parameter named by StringDecoder.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500264))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874494518);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@CREATIONDATE", DateTime.Now);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874495284), 0);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498944))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874494828);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
            }
            // Log file branch. The full log file path is stored under its own parameter, while
            // @MODULESYSTEM gets the resolved host of that path.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500916))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874495298);
                // System must be an absolute URI here. A relative or malformed value throws
                // UriFormatException before the try below. Example: the UNC path
                // \\host\logs\app.log gives Host 'host', which GetFQDN then resolves.
                Uri logFileUri = new Uri(System);
                string logFileHost = GetFQDN(logFileUri.Host);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", logFileHost);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874501059), System);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@CREATIONDATE", DateTime.Now);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874495284), 0);
            }
            // Netlogon rows store only the domain; the system argument is not added as a
            // parameter.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498221))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874495066); 
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@DOMAIN", Domain);
            }
            // Event log rows add the event source and the current time.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498289))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874495800);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874500800), EventSource);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@CREATIONDATE", DateTime.Now);
            }
            // TCP rows add the port text and the current time.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500813))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874495567);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874499589), TCPPort);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@CREATIONDATE", DateTime.Now);
            }
            // Task rows add the system and @TASKNAME.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501515))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874496330);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@TASKNAME", Taskname);
            }
            // Process checker rows add the process name, @DESCRIPTION and the SSH flag as a bool.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499402))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874496066);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874496230), Processname);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@DESCRIPTION", Description);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874496251), IsSSH);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498719))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874494828);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499583))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874494828);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498776))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874494828);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499339))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874494828);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
            }
            // Disk space rows carry the SSH flag, which ButtonInsertDiskspace_Click set from its
            // RemoteShell probe.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498086))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874496776);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874496251), IsSSH);
            }
            // URL rows store the URL under a parameter named by StringDecoder and pass
            // FirewallEnabled, which is already a string, through ToString.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501305))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874496985);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874493758), System);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@FIREWALLENABLED", FirewallEnabled.ToString());
            }
            // HTTP content rows add the pattern as typed, the customer name and the firewall
            // string.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874493795))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874496703);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874493758), System);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@EXPECTPATTERN", SearchPattern);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@CUSTOMERNAME", Customer);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@FIREWALLENABLED", FirewallEnabled.ToString());
            }
            // Cluster rows store only the cluster name.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499064))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874497400);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874497114), Clustername);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501295))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874497135);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@MODULESYSTEM", System);
            }
            
            // Added for every module after the branches, so each module's insert text must declare
            // these two parameters.
            tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@ENTRYENABLED", Entry_Enabled);
            tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@ID_MODULE", id_Module);
            if (tl1DataNG.Connection.State == ConnectionState.Closed)
            {
                tl1DataNG.Connection.Open();
            }

            // Only the module insert and the search that follows sit inside this try. The system
            // insert above and a failing remote command are not caught here.
            try
            {
                // ExecuteNonQuery reports the affected rows. Fewer than 1 means nothing was
                // stored, and the page search is skipped.
                if (tl1DataNG.SqlInsertCommand.ExecuteNonQuery() < 1)
                {
                    Alerts.Show("Data were not written to the Database.");
                }
                else
                {
                    Boolean foundEntryOrPage = false;

                    // The selection is cleared first, so BindDataSetTables does not restore the
                    // old row while the pages are scanned.
                    DataGridModules.SelectedIndex = -1;
                    // Pages are scanned from the first one on, rebinding each, until a row's
                    // MONITOREDSYSTEM label equals the stored system after trimming. PageCount is
                    // re-read on every pass after the rebind. Example: with 15 rows per page, a
                    // match at table position 20 is found on page index 1 as its sixth row.
                    for (int pagecounter = 0; pagecounter < DataGridModules.PageCount; pagecounter++)
                    {

                        if (foundEntryOrPage == true)
                            break;

                        // BindDataSetTables binds the grid at this page index, so Items holds only
                        // this page's rows.
                        DataGridModules.CurrentPageIndex = pagecounter;
                        BindDataSetTables();

                        foreach (DataGridItem R in DataGridModules.Items)
                        {
                            Label labelSystemName = R.FindControl("MONITOREDSYSTEM") as Label;

                            // The row holds the system as it was stored, the value of System.
                            if (labelSystemName != null && labelSystemName.Text.Trim() == System.Trim())
                            {
                                DataGridModules.SelectedIndex = R.DataSetIndex;
                                RadioButton myRadio = (RadioButton)R.FindControl("RadioButtonSelect");
                                myRadio.Checked = true;
                                foundEntryOrPage = true;

                                break;
                            }
                        }
                    }

                    // Next, the drop-down item whose value equals the system exactly is selected
                    // and the selection handler runs. That handler rebinds, moves the grid to the
                    // matching row and fills the panel.
                    for (int i = 0; i < DropDownListSystems.Items.Count; i++)
                    {
                        ListItem li = DropDownListSystems.Items[i];
                        if (li.Value.ToString() == System)
                        {
                            li.Selected = true;
                            DropDownListSystems_SelectedIndexChanged(null, new EventArgs());
                        }

                    }
                }
            }
            catch (Exception Dummy)
            {

                // Any exception from the module insert or the search becomes an alert that carries
                // the exception message.
                Alerts.Show("Data were not writing to the Database." + Dummy.Message);
            }
            finally
            {
                // Closed whether the insert succeeded or failed.
                tl1DataNG.Connection.Close();
            }

        }

        /// <summary>
        /// Generic update function for monitoring entries.
        /// </summary>
        /// <param name="what">The entry to modify.</param>
        /// <param name="attribute_Value">The monitored system, URL or log file.</param>
        /// <param name="checkbox_Checked">If the entry should be enabled or not.</param>
        /// <param name="mod_Domain">The domain.</param>
        /// <param name="mod_EventSource">The event source.</param>
        /// <param name="mod_Taskname">The taskname.</param>
        /// <param name="mod_Processname">The name of the process to monitor.</param>
        /// <param name="mod_Share">The share.</param>
        /// <param name="mod_Threshold">The threshold.</param>
        /// <param name="mod_TCPPort">The TCP port.</param>
        /// <param name="mod_Firewall_Enabled">If the firewall should be enabled.</param>
        /// <param name="mod_SearchPattern">The keywords to look for.</param>
        /// <param name="mod_Customer">The customer name which will be checked.</param>
        /// <param name="mod_Clustername">The name of the cluster.</param>
        /// <param name="mod_Description">The description for the monitored process.</param>
        private void UpdateRow(string what, string attribute_Value, bool checkbox_Checked, string mod_Domain, string mod_EventSource, string mod_Taskname, string mod_Processname, string mod_Share, string mod_Threshold, string mod_TCPPort, Boolean mod_Firewall_Enabled, string mod_SearchPattern, string mod_Customer, string mod_Clustername, string mod_Description)
        {
            // Updates the selected entry. The matching module branch sets the update text and its
            // own parameters. Then @ENTRYENABLED and @CONNECTIONSTRING are added for every module;
            // the latter carries the row key read by GetCurrentRowInfo. Afterwards the grid is
            // rebound and the drop-down selected again.
            DataAccess tl1DataNG = new DataAccess(Application["connectionstring"].ToString());
            // The same key chain as InsertSetting; the branch whose key equals the session value
            // picks the update text.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500149))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500180);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
            }
            // ESX edits also refresh @CREATIONDATE with the current time.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500264))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500279);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@CREATIONDATE", DateTime.Now);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498944))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500180);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
            }
            // Log file edits resolve the host of the URI as the insert does. attribute_Value must
            // again be an absolute URI, or the Uri constructor throws before anything is written.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500916))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500925);
                Uri logFileUri = new Uri(attribute_Value);
                string logFileHost = GetFQDN(logFileUri.Host);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", logFileHost);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874501059), attribute_Value);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@CREATIONDATE", DateTime.Now);
            }
            // Netlogon edits change only the domain; attribute_Value is not used.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498221))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874501080);

                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@DOMAIN", mod_Domain);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498289))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500666);

                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874500800), mod_EventSource);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@CREATIONDATE", DateTime.Now);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500813))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500844);

                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@TCPPORT", mod_TCPPort);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@CREATIONDATE", DateTime.Now);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501515))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874501535);

                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@TASKNAME", mod_Taskname);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499402))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874501144);

                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@PROCESSNAME", mod_Processname);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@DESCRIPTION", mod_Description);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498719))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500180);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499583))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500180);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498776))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500180);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499339))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500180);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498086))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500180);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501295))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500180);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@MODULESYSTEM", attribute_Value);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501305))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874501327);

                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874493758), attribute_Value);
                // The bool becomes the string "1" or "0"; int.Parse("1").ToString() is simply "1".
                if (mod_Firewall_Enabled)
                {
                    tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@FIREWALLENABLED", int.Parse("1").ToString());
                }
                else
                {
                    tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@FIREWALLENABLED", int.Parse("0").ToString());
                }
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874493795))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874493820);

                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874493758), attribute_Value);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@EXPECTPATTERN", mod_SearchPattern);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@CUSTOMERNAME", mod_Customer);
                if (mod_Firewall_Enabled)
                {
                    tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@FIREWALLENABLED", int.Parse("1").ToString());
                }
                else
                {
                    tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@FIREWALLENABLED", int.Parse("0").ToString());
                }
            }
            // Cluster edits set only @CLUSTERNAME.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499064))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874493483);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@CLUSTERNAME", mod_Clustername);
            }

            // The enable check box maps to "1" or "0" in the same way.
            if (checkbox_Checked)
            {
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@ENTRYENABLED", int.Parse("1").ToString());
            }
            else
            {
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@ENTRYENABLED", int.Parse("0").ToString());
            }
            // The key of the selected row, taken from GetCurrentRowInfo. If no row was selected,
            // the caller's empty string is sent.
            tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@CONNECTIONSTRING", what);
            if (tl1DataNG.Connection.State == ConnectionState.Closed)
            {
                tl1DataNG.Connection.Open();
            }

            // The row count is read before the connection closes. The alert below only reports;
            // the rebind runs either way.
            int rows = tl1DataNG.SqlUpdateCommand.ExecuteNonQuery();
            tl1DataNG.Connection.Close();
            if (rows < 1)
            {
                Alerts.Show("Data were not written to the Database.");
            }

            // Rebinds while keeping the current selection, then selects the edited value in the
            // drop-down. The drop-down handler rebinds again and moves to that row's page.
            BindDataSetTables();

            // Items are matched on their value, exactly and with case. For netlogon,
            // attribute_Value is empty, so no item matches.
            for (int i = 0; i < DropDownListSystems.Items.Count; i++)
            {
                ListItem li = DropDownListSystems.Items[i];
                if (li.Value.ToString() == attribute_Value)
                {
                    li.Selected = true;
                    DropDownListSystems_SelectedIndexChanged(null, new EventArgs());
                }

            }
        }

        /// <summary>
        /// Updates a database check entry.
        /// </summary>
        private void UpdateDatabases(string what, bool entryEnabled, string connectionString, string username, string password, string sqlCommand)
        {
            // Database check counterpart of UpdateRow. The connection string, user name, already
            // encrypted password and SQL text are set under parameter names from StringDecoder,
            // and only when the session key is the database key.
            DataAccess tl1DataNG = new DataAccess(Application["connectionstring"].ToString());
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499473))
            {
                tl1DataNG.SqlUpdateCommand.CommandText = StringDecoder.DecodeString(-1874500401);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874500572), connectionString);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874500596), username);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874500100), password);
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874500116), sqlCommand);
            }

            // The enable flag becomes "1" or "0", as in UpdateRow.
            if (entryEnabled)
            {
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@ENTRYENABLED", int.Parse("1").ToString());
            }
            else
            {
                tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@ENTRYENABLED", int.Parse("0").ToString());
            }
            // The key from GetCurrentRowInfo, as in UpdateRow.
            tl1DataNG.SqlUpdateCommand.Parameters.AddWithValue("@CONNECTIONSTRING", what);
            if (tl1DataNG.Connection.State == ConnectionState.Closed)
            {
                tl1DataNG.Connection.Open();
            }

            // Rows counted before closing; an alert reports no change, but the rebind still runs.
            int rows = tl1DataNG.SqlUpdateCommand.ExecuteNonQuery();
            tl1DataNG.Connection.Close();
            if (rows < 1)
            {
                Alerts.Show("Data were not written to the Database.");
            }

            // After the rebind, the drop-down item equal to the new connection string is selected,
            // and its handler moves the grid to that row.
            BindDataSetTables();

            for (int i = 0; i < DropDownListSystems.Items.Count; i++)
            {
                ListItem li = DropDownListSystems.Items[i];
                if (li.Value.ToString() == connectionString)
                {
                    li.Selected = true;
                    DropDownListSystems_SelectedIndexChanged(null, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Inserts a database check entry.
        /// </summary>
        private void InsertDatabase(string connectionString, string entryEnabled, string idModule, string sqlCommand, string username, string password)
        {
            // Inserts a database check entry with the password exactly as passed; the insert
            // button has already encrypted it. Then it searches the grid pages for the new
            // connection string, as InsertSetting does for systems.
            DataAccess tl1DataNG = new DataAccess(Application["connectionstring"].ToString());
            // Nothing happens unless the session key is the database key.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499473))
            {
                tl1DataNG.SqlInsertCommand.CommandText = StringDecoder.DecodeString(-1874493594);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874494374), connectionString);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874490430), username);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874490483), password);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874494396), sqlCommand);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@ENTRYENABLED", entryEnabled);
                tl1DataNG.SqlInsertCommand.Parameters.AddWithValue("@ID_MODULE", idModule);
                // The insert and everything after it run only when the new connection reports
                // Closed.
                if (tl1DataNG.Connection.State == ConnectionState.Closed)
                {
                    try
                    {
                        tl1DataNG.Connection.Open();
                        if (tl1DataNG.SqlInsertCommand.ExecuteNonQuery() < 1)
                        {
                            Alerts.Show("Data were not written to the Database.");
                        }
                        else
                        {
                            Boolean foundEntryOrPage = false;

                            DataGridModules.SelectedIndex = -1;
                            // Pages are walked from the first one, rebinding each, until the new
                            // row appears; the selection was cleared first so the rebinds do not
                            // restore an old row.
                            for (int pagecounter = 0; pagecounter < DataGridModules.PageCount; pagecounter++)
                            {
                                if (foundEntryOrPage == true)
                                    break;

                                DataGridModules.CurrentPageIndex = pagecounter;
                                BindDataSetTables();

                                foreach (DataGridItem R in DataGridModules.Items)
                                {
                                    // The label is found by the same ID that names the drop-down
                                    // column for this module; the comparison trims both sides.
                                    Label labelSystemName = R.FindControl(StringDecoder.DecodeString(-1874494425)) as Label;

                                    if (labelSystemName.Text.Trim() == connectionString.Trim())
                                    {
                                        DataGridModules.SelectedIndex = R.DataSetIndex;
                                        RadioButton myRadio = (RadioButton)R.FindControl("RadioButtonSelect");
                                        myRadio.Checked = true;
                                        foundEntryOrPage = true;

                                        break;
                                    }
                                }
                            }

                            // Selecting the drop-down item runs the selection handler, which puts
                            // the grid on the row and fills the panel.
                            for (int i = 0; i < DropDownListSystems.Items.Count; i++)
                            {
                                ListItem li = DropDownListSystems.Items[i];
                                if (li.Value.ToString() == connectionString)
                                {
                                    li.Selected = true;
                                    DropDownListSystems_SelectedIndexChanged(null, new EventArgs());
                                }
                            }
                        }
                    }
                    catch (Exception Dummy)
                    {
                        // Failures become an alert with the exception message, and the finally
                        // block closes the connection.
                        Alerts.Show("Data were not writing to the Database." + Dummy.Message);
                    }
                    finally
                    {
                        tl1DataNG.Connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Class for deleting entries of the modules.
        /// </summary>
        /// <param name="what">The entry under the cursor.</param>
        private void DeleteRow(string what)
        {
            // Deletes the row whose key is what, using one statement from StringDecoder for all
            // modules, then rebinds. The delete handlers clear the grid selection before calling
            // this, so the rebind does not try to select the deleted row again.
            DataAccess tl1DataNG = new DataAccess(Application["connectionstring"].ToString());
            tl1DataNG.SqlDeleteCommand.CommandText = StringDecoder.DecodeString(-1874497238);
            tl1DataNG.SqlDeleteCommand.Parameters.AddWithValue("@CONNECTIONSTRING", what);
            if (tl1DataNG.Connection.State == ConnectionState.Closed)
            {
                tl1DataNG.Connection.Open();
            }
            int rows = tl1DataNG.SqlDeleteCommand.ExecuteNonQuery();
            tl1DataNG.Connection.Close();
            // No affected rows only raises an alert; the rebind below still happens.
            if (rows < 1)
            {
                Alerts.Show("Data were not deleted.");
            }
            BindDataSetTables();
            

        }

        #endregion

        #region Buttons

        #region ButtonDeleteServices
        /// <summary>
        /// Adds a browser confirm to the delete button. Returning false from onclick stops the
        /// postback, so Cancel never reaches ButtonDeleteServices_Click.
        /// </summary>
        protected void ButtonDeleteServices_PreRender(object sender, EventArgs e)
        {
            Button myButton = (Button)sender;
            myButton.Attributes.Add("onclick", "javascript:return confirm('Do you want to delete this?')");
        }
        /// <summary>
        /// Delete for the services panel. It needs a system in the box, reads the selected row's
        /// key with mode true (which also clears the selection), deletes, and then empties the box.
        /// </summary>
        protected void ButtonDeleteServices_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxSystem.Text == string.Empty)
            {
                Alerts.Show("Bitte System auswählen ..."); 
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what); 
            TextBoxSystem.Text = string.Empty;

        }

        /// <summary>
        /// Insert for the services panel with module id "1". The check box gives "1" or "0" for
        /// Entry_Enabled; the other fields are empty and the firewall value is "0".
        /// </summary>
        protected void ButtonInsertServices_Click(object sender, EventArgs e)
        {
            if (TextBoxSystem.Text == string.Empty)
            {
                Alerts.Show("Please select a entry ...");
                return;
            }

            // Both calls differ only in the enable flag.
            if (CheckBoxSystem.Checked)
            {
                InsertSetting(TextBoxSystem.Text, "1", "1", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxSystem.Text, "0", "1", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }

        }

        protected void ButtonEdit_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxSystem.Text == string.Empty)
            {
                Alerts.Show("Please select a entry ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxSystem.Text, CheckBoxSystem.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);

            
        }

        #endregion

        #region ESX

        /// <summary>
        /// ESX edit, with the same steps as ButtonEdit_Click but the ESX controls.
        /// </summary>
        protected void ButtonEditESX_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxESXSystem.Text == string.Empty)
            {
                Alerts.Show("Please select a entry ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxESXSystem.Text, CheckBoxESXSystem.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// ESX delete, like the services delete: key read with the selection cleared, row deleted,
        /// box emptied.
        /// </summary>
        protected void ButtonDeleteESX_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxESXSystem.Text == string.Empty)
            {
                Alerts.Show("Bitte System auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxESXSystem.Text = string.Empty;


        }

        /// <summary>
        /// Adds the same confirm prompt as on the services delete button.
        /// </summary>
        protected void ButtonDeleteESX_PreRender(object sender, EventArgs e)
        {
            Button myButton = (Button)sender;
            myButton.Attributes.Add("onclick", "javascript:return confirm('Do you want to delete this?')");
        }

        /// <summary>
        /// ESX insert. Its module id is the same string InitializeEsxModule uses for the help
        /// lookup.
        /// </summary>
        protected void ButtonInsertESX_Click(object sender, EventArgs e)
        {
            if (TextBoxESXSystem.Text == string.Empty)
            {
                Alerts.Show("Please select a entry ...");
                return;
            }

            if (CheckBoxESXSystem.Checked)
            {
                InsertSetting(TextBoxESXSystem.Text, "1", StringDecoder.DecodeString(-1874508376), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxESXSystem.Text, "0", StringDecoder.DecodeString(-1874508376), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }

        }
        #endregion 

        #region Database

        /// <summary>
        /// Database edit. All four boxes must be filled, and the SQL must pass CheckSQLInsertQuery,
        /// before the selected row's key is read.
        /// </summary>
        protected void ButtonEditDatabase_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxConnectionString.Text == string.Empty)
            {
                Alerts.Show("Inserting Databasename failed");
                return;
            }
            if (TextBoxSqlCommand.Text == string.Empty)
            {
                Alerts.Show("Inserting Sql failed");
                return;
            }
            if (TextBoxUsername.Text == string.Empty)
            {
                Alerts.Show("Inserting Username failed");
                return;
            }
            if (TextBoxPassword.Text == string.Empty)
            {
                Alerts.Show("Inserting Password failed");
                return;
            }
            // Rejects the statement when CheckSQLInsertQuery finds a separator, a comment start or
            // one of its listed keywords.
            if (CheckSQLInsertQuery(TextBoxSqlCommand.Text) == false)
            {
                Alerts.Show("SQL statement secured by a firewall.");
                return;
            }

            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);

            PasswordHelper crypter = new PasswordHelper();
            // The box holds the stored, already encrypted password of the selected row until a
            // new one is typed; that one is kept as it is.
            DataGridItem selectedRow = DataGridModules.SelectedItem;
            string password = selectedRow != null && TextBoxPassword.Text == ((Label)selectedRow.FindControl(StringDecoder.DecodeString(-1874469398))).Text
                ? TextBoxPassword.Text : crypter.EncryptString(TextBoxPassword.Text);

            // UpdateDatabases gets the connection string box as the new value and the password
            // chosen above.
            UpdateDatabases(what, CheckBoxDatabaseCheck.Checked, TextBoxConnectionString.Text, TextBoxUsername.Text, password, TextBoxSqlCommand.Text);
        }

        /// <summary>
        /// Database delete. Only the connection string and SQL boxes are checked. After deleting,
        /// the boxes and the check box are reset.
        /// </summary>
        protected void ButtonDeleteDatabase_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxConnectionString.Text == string.Empty)
            {
                Alerts.Show("Deletion Databasename failed");
                return;
            }
            if (TextBoxSqlCommand.Text == string.Empty)
            {
                Alerts.Show("Deletion Sql failed");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxConnectionString.Text = string.Empty;
            TextBoxSqlCommand.Text = string.Empty;
            TextBoxPassword.Text = string.Empty;
            TextBoxPassword.Text = string.Empty;
            CheckBoxDatabaseCheck.Checked = false;
        }

        /// <summary>
        /// Database insert. The password is encrypted here once and InsertDatabase stores it. The
        /// user name and password boxes are not required.
        /// </summary>
        protected void ButtonInsertDatabase_Click(object sender, EventArgs e)
        {
            if (TextBoxConnectionString.Text == string.Empty)
            {
                Alerts.Show("Inserting Databasename failed");
                return;
            }
            if (TextBoxSqlCommand.Text == string.Empty)
            {
                Alerts.Show("Inserting Sql failed");
                return;
            }
            // The same statement check as on edit, applied before anything is encrypted or
            // written.
            if (CheckSQLInsertQuery(TextBoxSqlCommand.Text) == false)
            {
                Alerts.Show("SQL statement secured by a firewall.");
                return;
            }

            PasswordHelper crypter = new PasswordHelper();
            string password = crypter.EncryptString(TextBoxPassword.Text);

            // The check box picks "1" or "0". Both calls use the module id from StringDecoder that
            // InitializeDatabaseCheckModule also uses for help.
            if (CheckBoxDatabaseCheck.Checked)
            {
                InsertDatabase(TextBoxConnectionString.Text, "1", StringDecoder.DecodeString(-1874508523), TextBoxSqlCommand.Text, TextBoxUsername.Text, password);
                return;
            }
            InsertDatabase(TextBoxConnectionString.Text, "0", StringDecoder.DecodeString(-1874508523), TextBoxSqlCommand.Text, TextBoxUsername.Text, password);
        }

        /// <summary>
        /// Returns true when none of the patterns occurs in query. Patterns are tried in list
        /// order, and the first hit stops the loop with false.
        /// </summary>
        private static Boolean CheckSQLInsertQuery(string query)
        {
            Boolean SQLInsertQuery = true; ;
            ArrayList sqlResult = new ArrayList();
            // A statement separator or the start of a comment.
            sqlResult.Add(@";|--");
            // The keyword patterns need a space on both sides, and their character classes allow
            // any letter case. Example: 'SELECT a FROM t UNION SELECT b FROM u' contains ' UNION '
            // and is rejected, while 'SELECT exec_time FROM jobs' has no ' EXEC ' and passes.
            sqlResult.Add(@"[ ][Uu][Nn][Ii][Oo][Nn][ ]");
            sqlResult.Add(@"[ ][Ee][Xx][Ee][Cc][ ]");
            sqlResult.Add(@"[ ][Dd][Rr][Oo][Pp][ ]");
            sqlResult.Add(@"[ ][Uu][Pp][Dd][Aa][Tt][Ee][ ]");
            sqlResult.Add(@"[ ][Dd][Ee][Ll][Ee][Tt][Ee][ ]");

            foreach (string InjStr in sqlResult)
            {
                if (CheckSQLSyntax(InjStr, query))
                {
                    SQLInsertQuery = false;
                    break;
                }
            }


            // Example: 'SELECT COUNT(*) FROM t' matches no pattern and returns true; 'SELECT 1;
            // SELECT 2' hits the first pattern and returns false.
            return SQLInsertQuery;
        }

        private static Boolean CheckSQLSyntax(string strRegex, string strStringtoCheck)
        {
            // Tests whether strRegex occurs anywhere in strStringtoCheck. First, each ?, *, + and
            // . in the pattern gets a backslash, so those characters match literally.
            Regex rgE = new Regex(@"([?*+\.])");

            // The replacement puts a backslash before the captured character. None of the patterns
            // from CheckSQLInsertQuery contains these characters, so they come through unchanged.
            strRegex = rgE.Replace(strRegex, @"\$1");
            // Wrapped in a group so that Groups[1] reports the match.
            strRegex = @"(" + strRegex + @")";

            // IgnoreCase plus Singleline; Singleline only changes whether a dot matches line
            // breaks.
            Regex objRegex = new Regex(strRegex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match m = objRegex.Match(strStringtoCheck);
            // Group 1 succeeds exactly when the whole pattern matched somewhere in the text.
            if (m.Groups[1].Success == true)
            {
                return true;
            }

            return false;
        }
        
        #endregion

        #region Sonstiges 

        /// <summary>
        /// Changes the selection to the according module.
        /// </summary>
        protected void DropDownListSystems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, so choosing it changes nothing. The insert and update
            // methods call this handler directly with a null sender.
            if (DropDownListSystems.SelectedIndex == 0)
            {
                return;
            }

            // The value equals the item text for every item the Initialize methods add.
            string searchString = DropDownListSystems.SelectedValue;

            // Rebinding refreshes TSettings, so the search below runs over all of the module's
            // rows, not just the page on screen.
            BindDataSetTables();
            DataSet dsSortingGridView = ((DataTable)DataGridModules.DataSource).DataSet;

            int indexFound1 = -1;
            // The column to search is MONITOREDSYSTEM, unless the module key selects a column name
            // from StringDecoder instead.
            String name = "MONITOREDSYSTEM";
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500916))
            {
                name = StringDecoder.DecodeString(-1874499748);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501305))
            {
                name = StringDecoder.DecodeString(-1874509401);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499064))
            {
                name = StringDecoder.DecodeString(-1874499799);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498221))
            {
                name = StringDecoder.DecodeString(-1874499688);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498221))
            {
                name = StringDecoder.DecodeString(-1874499688);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499473))
            {
                name = StringDecoder.DecodeString(-1874499813);
            }


            // A linear, case-insensitive search for the first row whose value equals the chosen
            // one; later duplicates are never reached.
            for (int i = 0; i < dsSortingGridView.Tables["TSettings"].Rows.Count; i++)
            {
                if (dsSortingGridView.Tables["TSettings"].Rows[i][name].ToString().ToLower(CultureInfo.InvariantCulture) == searchString.ToLower(CultureInfo.InvariantCulture))
                {
                    indexFound1 = i;
                    break;
                }
            }

            // No match, for example after the entry was deleted in another session, gives an alert
            // and leaves the grid as bound.
            if (indexFound1 == -1)
            {
                Alerts.Show(string.Format("The System {0} has not been found.", searchString));
                return;
            }

            // The page and row come from the table position. Example: position 37 with PageSize 15
            // gives page 37 / 15 = 2 and row 37 % 15 = 7, the eighth row of the third page.
            int newPage1 = indexFound1 / DataGridModules.PageSize;
            DataGridModules.CurrentPageIndex = newPage1;
            // Rebinds at the new page before selecting, because SelectedIndex counts rows of the
            // page being shown.
            BindDataSetTables();

            DataGridModules.SelectedIndex = indexFound1 % DataGridModules.PageSize;
            DataGridItem NN = DataGridModules.SelectedItem;
            // Copies the found row into the panel boxes and checks its radio button.
            RowSelectProp(NN);

        }

        #region Http In Sync
        /// <summary>
        /// Cluster edit. The cluster name box serves as both attribute_Value and mod_Clustername.
        /// </summary>
        protected void ButtonEditHttpInSync_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxClustername.Text == string.Empty)
            {
                Alerts.Show("Bitte Clusternamen auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxClustername.Text, CheckBoxCluster.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, TextBoxClustername.Text, string.Empty);
        }

        /// <summary>
        /// Cluster delete, like the other deletes: key read with the selection cleared, row
        /// deleted, box emptied.
        /// </summary>
        protected void ButtonDeleteHttpInSync_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxClustername.Text == string.Empty)
            {
                Alerts.Show("Bitte Clustername auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxClustername.Text = string.Empty;
        }

        /// <summary>
        /// Cluster insert. The event log source box is passed as EventSource, but the cluster
        /// branch of InsertSetting reads only the cluster name.
        /// </summary>
        protected void ButtonInsertHttpInSync_Click(object sender, EventArgs e)
        {
            if (TextBoxClustername.Text == string.Empty)
            {
                Alerts.Show("Bitte Clusternamen auswählen ...");
                return;
            }

            if (CheckBoxCluster.Checked)
            {
                InsertSetting(TextBoxClustername.Text, "1", StringDecoder.DecodeString(-1874506823), string.Empty, TextBoxEvtLogSource.Text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, TextBoxClustername.Text, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxClustername.Text, "0", StringDecoder.DecodeString(-1874506823), string.Empty, TextBoxEvtLogSource.Text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, TextBoxClustername.Text, string.Empty, false);
            }

        }

        #endregion

        #region Http Content
        
        /// <summary>
        /// HTTP content delete. Both URL and pattern must be present; afterwards the URL, pattern
        /// and customer boxes are emptied.
        /// </summary>
        protected void ButtonDeletetHttpContent_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxEditURLtHttpContent.Text == string.Empty)
            {
                Alerts.Show("Please select a URL ...");
                return;
            }
            if (TextBoxEditPattern.Text == string.Empty)
            {
                Alerts.Show("Please select a Expect Pattern ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxEditURLtHttpContent.Text = string.Empty;
            TextBoxEditPattern.Text = string.Empty;
            TextBoxEditCustomer.Text = string.Empty;
        }

        protected void ButtonEditHttpContent_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            // Decodes the pattern box before validating and saving, so the pattern is stored
            // without HTML entities. Example: a box holding &lt;b&gt; is saved as <b>.
            TextBoxEditPattern.Text = Server.HtmlDecode(TextBoxEditPattern.Text);
            if (TextBoxEditURLtHttpContent.Text == string.Empty)
            {
                Alerts.Show("Inserting URL failed");
                return;
            }
            if (TextBoxEditPattern.Text == string.Empty)
            {
                Alerts.Show("Inserting Pattern failed");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            // The firewall check box reaches UpdateRow as mod_Firewall_Enabled; the pattern and
            // customer go as typed, after the decoding above.
            UpdateRow(what, TextBoxEditURLtHttpContent.Text, CheckBoxtHttpContent.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, CheckBoxFWtHttpContent.Checked, TextBoxEditPattern.Text, TextBoxEditCustomer.Text, string.Empty, string.Empty);
        }

        /// <summary>
        /// HTTP content insert. The firewall argument is the constant "1", whatever
        /// CheckBoxFWtHttpContent shows, and the pattern is passed without HTML decoding.
        /// </summary>
        protected void ButtonInserttHttpContent_Click(object sender, EventArgs e)
        {
            if (TextBoxEditURLtHttpContent.Text == string.Empty)
            {
                Alerts.Show("Inserting URL failed");
                return;
            }

            if (TextBoxEditPattern.Text == string.Empty)
            {
                Alerts.Show("Inserting Pattern failed");
                return;
            }

            if (CheckBoxtHttpContent.Checked)
            {
                InsertSetting(TextBoxEditURLtHttpContent.Text, "1", StringDecoder.DecodeString(-1874507221), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "1", TextBoxEditPattern.Text, TextBoxEditCustomer.Text, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxEditURLtHttpContent.Text, "0", StringDecoder.DecodeString(-1874507221), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "1", TextBoxEditPattern.Text, TextBoxEditCustomer.Text, string.Empty, string.Empty, false);
            }
        }

        #endregion

        #region Logfileguard

        /// <summary>
        /// Log file delete, with the same steps as the other deletes.
        /// </summary>
        protected void ButtonDeleteLogFile_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxLogfile.Text == string.Empty)
            {
                Alerts.Show("Please select a Logfile ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxLogfile.Text = string.Empty;
        }

        /// <summary>
        /// Log file edit. The box must hold an absolute URI for UpdateRow's host lookup.
        /// </summary>
        protected void ButtonEditLogFile_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxLogfile.Text == string.Empty)
            {
                Alerts.Show("Please select a Logfile...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxLogfile.Text, CheckBoxLogFile.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Inserts a log file entry with firewall value "1". The box must hold an absolute URI,
        /// since InsertSetting builds a Uri from it.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            if (TextBoxLogfile.Text == string.Empty)
            {
                Alerts.Show("Please select a Logfile...");
                return;
            }
            if (CheckBoxLogFile.Checked)
            {
                InsertSetting(TextBoxLogfile.Text, "1", StringDecoder.DecodeString(-1874488712), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "1", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxLogfile.Text, "0", StringDecoder.DecodeString(-1874488712), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "1", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }

        }

        #endregion

        #region Global Health
        /// <summary>
        /// Global health insert. Its firewall argument is "1"; otherwise it works like the services
        /// insert.
        /// </summary>
        protected void ButtonInsertGHSystem_Click(object sender, EventArgs e)
        {
            if (TextBoxGHSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (CheckBoxGlobalHealth.Checked)
            {
                InsertSetting(TextBoxGHSystem.Text, "1", StringDecoder.DecodeString(-1874488662), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "1", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxGHSystem.Text, "0", StringDecoder.DecodeString(-1874488662), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "1", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
        }

        /// <summary>
        /// Global health delete: key read with the selection cleared, row deleted, box emptied.
        /// </summary>
        protected void ButtonDelteGlobalHealth_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxGHSystem.Text == string.Empty)
            {
                Alerts.Show("Bitte System auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxGHSystem.Text = string.Empty;
        }

        /// <summary>
        /// Global health edit; mode false keeps the selection through UpdateRow's rebind.
        /// </summary>
        protected void ButtonEditGlobalHealth_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxGHSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll.");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxGHSystem.Text, CheckBoxGlobalHealth.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Reads the key of the grid's selected row into what and checks that row's radio. With
        /// mode true, as the delete handlers pass, it also clears SelectedIndex, so the rebind
        /// after the delete does not try to restore a row that is gone.
        /// </summary>
        private void GetCurrentRowInfo(ref string what, Boolean mode)
        {
            RadioButton RadioButtonSelected = null;
            int ix = -1;

            // Walks the current page's items and counts their positions from 0 until a position
            // equals SelectedIndex.
            foreach (DataGridItem R in DataGridModules.Items)
            {
                RadioButtonSelected = R.FindControl("RadioButtonSelect") as RadioButton;
                ix++;
                // Rows without a RadioButtonSelect control are counted but never chosen. If no row
                // matches, what keeps the caller's empty string.
                if (ix == DataGridModules.SelectedIndex && RadioButtonSelected != null)
                {

                    // The key comes from the row's label with an ID from StringDecoder; UpdateRow,
                    // UpdateDatabases and DeleteRow send it as @CONNECTIONSTRING.
                    what = ((Label)R.FindControl(StringDecoder.DecodeString(-1874469573))).Text;
                    RadioButtonSelected.Checked = true;

                    // Both branches end the loop; they differ only in whether the selection is
                    // reset.
                    if (mode == false)
                        break;
                    else
                        DataGridModules.SelectedIndex = -1;
                    break;
                }

            }


        }

        #endregion

        #region URL

        protected void ButtonInsertURL_Click(object sender, EventArgs e)
        {
            if (TextBoxURL.Text == string.Empty)
            {
                Alerts.Show("Inserting URL failed");
                return;
            }

            if (CheckBoxURL.Checked)
            {
                InsertSetting(TextBoxURL.Text, "1", StringDecoder.DecodeString(-1874488648), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "1", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxURL.Text, "0", StringDecoder.DecodeString(-1874488648), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "1", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
        }

        /// <summary>
        /// URL delete: key read with the selection cleared, row deleted, box emptied.
        /// </summary>
        protected void ButtonDeleteURL_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxURL.Text == string.Empty)
            {
                Alerts.Show("Bitte eine URL auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxURL.Text = string.Empty;
        }

        /// <summary>
        /// URL edit. CheckBoxFirewall's state goes to UpdateRow and becomes "1" or "0".
        /// </summary>
        protected void ButtonEditURL_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxURL.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte eine URL ein, welche überwacht werden soll ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxURL.Text, CheckBoxURL.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, CheckBoxFirewall.Checked, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        #endregion

        #region TNSPing

        /// <summary>
        /// TNS ping insert, with firewall value "0" and module id equal to its help id.
        /// </summary>
        protected void ButtonInsertTNSPing_Click(object sender, EventArgs e)
        {
            if (TextBoxTNSPing.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (CheckBoxTNSPing.Checked)
            {
                InsertSetting(TextBoxTNSPing.Text, "1", StringDecoder.DecodeString(-1874506218), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxTNSPing.Text, "0", StringDecoder.DecodeString(-1874506218), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }

        }

        /// <summary>
        /// TNS ping delete: key read with the selection cleared, row deleted, box emptied.
        /// </summary>
        protected void ButtonDeleteTNSPing_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxTNSPing.Text == string.Empty)
            {
                Alerts.Show("No TNS entry was selected.");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxTNSPing.Text = string.Empty;
        }

        protected void ButtonEditTNSPing_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxTNSPing.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxTNSPing.Text, CheckBoxTNSPing.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        #endregion

        #region Diskspace

        /// <summary>
        /// Disk space insert. Before inserting, it reads the stored credentials and tries a remote
        /// command on the system. Success marks the entry as SSH; any exception leaves it non-SSH.
        /// </summary>
        protected void ButtonInsertDiskspace_Click(object sender, EventArgs e)
        {
            if (TextBoxDiskspaceSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            DataAccess dbng = new DataAccess(Application["connectionstring"].ToString());

            // Close and then Open, so Open does not throw on an open connection; the reader's
            // CloseConnection closes it again.
            dbng.Connection.Close();
            dbng.Connection.Open();

            // Only the first row of the credentials result is read. USERNAME and the decrypted
            // CONNECTIONSTRING value form the login.
            System.Data.SqlClient.SqlDataReader myReader = dbng.SqlCredentialsCommand.ExecuteReader(CommandBehavior.CloseConnection);
            myReader.Read();
            string username = myReader["USERNAME"].ToString();
            string connstring = myReader["CONNECTIONSTRING"].ToString();
            myReader.Close();
            PasswordHelper passwordHelper = new PasswordHelper();
            string password = passwordHelper.DecryptString(connstring);
            bool isSsh = false;
            // The probe's output is thrown away. What counts is only whether Execute returns
            // without throwing, within a limit of 3000.
            try
            {
                RemoteShell.Execute(TextBoxDiskspaceSystem.Text, username, password, StringDecoder.DecodeString(-1874478715), 3000);
                isSsh = true;
            }
            catch
            {
                // ignored
            }
            
            // isSsh makes InsertSetting take the OS name from the remote shell instead of the
            // directory and store the SSH flag.
            if (CheckBoxDiskspace.Checked)
            {
                InsertSetting(TextBoxDiskspaceSystem.Text, "1", StringDecoder.DecodeString(-1874505775), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, isSsh);
            }
            else
            {
                InsertSetting(TextBoxDiskspaceSystem.Text, "0", StringDecoder.DecodeString(-1874505775), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, isSsh);
            }
        }

        /// <summary>
        /// Disk space delete: key read with the selection cleared, row deleted, box emptied.
        /// </summary>
        protected void ButtonDeleteDiskspace_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxDiskspaceSystem.Text == string.Empty)
            {
                Alerts.Show("Bitte ein System auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxDiskspaceSystem.Text = string.Empty;
        }

        /// <summary>
        /// Disk space edit. It changes the system and enable flag only; the SSH flag stays as
        /// stored.
        /// </summary>
        protected void ButtonEditDiskspace_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxDiskspaceSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxDiskspaceSystem.Text, CheckBoxDiskspace.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        #endregion

        #region Print

        /// <summary>
        /// Print insert, with firewall value "0".
        /// </summary>
        protected void ButtonInsertPrint_Click(object sender, EventArgs e)
        {
            if (TextBoxPrintSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (CheckBoxPrint.Checked)
            {
                InsertSetting(TextBoxPrintSystem.Text, "1", StringDecoder.DecodeString(-1874505783), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxPrintSystem.Text, "0", StringDecoder.DecodeString(-1874505783), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }

        }

        /// <summary>
        /// Print delete: key read with the selection cleared, row deleted, box emptied.
        /// </summary>
        protected void ButtonDeletePrint_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxPrintSystem.Text == string.Empty)
            {
                Alerts.Show("Bitte System auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxPrintSystem.Text = string.Empty;
        }

        protected void ButtonEditPrint_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxPrintSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxPrintSystem.Text, CheckBoxPrint.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        #endregion

        #region PING

        /// <summary>
        /// Ping insert, with firewall value "0".
        /// </summary>
        protected void ButtonInsertPing_Click(object sender, EventArgs e)
        {
            if (TextBoxPingSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (CheckBoxPing.Checked)
            {
                InsertSetting(TextBoxPingSystem.Text, "1", StringDecoder.DecodeString(-1874493122), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxPingSystem.Text, "0", StringDecoder.DecodeString(-1874493122), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }

        }

        /// <summary>
        /// Ping delete: key read with the selection cleared, row deleted, box emptied.
        /// </summary>
        protected void ButtonDeletePing_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxPingSystem.Text == string.Empty)
            {
                Alerts.Show("Bitte ein System auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxPingSystem.Text = string.Empty;
        }

        protected void ButtonEditPing_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxPingSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxPingSystem.Text, CheckBoxPing.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        #endregion

        #region Time Difference

        /// <summary>
        /// Time difference insert, with firewall value "0".
        /// </summary>
        protected void ButtonInsertTimeDif_Click(object sender, EventArgs e)
        {
            if (TextBoxSystemTimeDif.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (CheckBoxTimeDif.Checked)
            {
                InsertSetting(TextBoxSystemTimeDif.Text, "1", StringDecoder.DecodeString(-1874505791), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxSystemTimeDif.Text, "0", StringDecoder.DecodeString(-1874505791), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }

        }

        /// <summary>
        /// Time difference delete: key read with the selection cleared, row deleted, box emptied.
        /// </summary>
        protected void ButtonDeleteTimeDif_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxSystemTimeDif.Text == string.Empty)
            {
                Alerts.Show("Bitte ein System auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxSystemTimeDif.Text = string.Empty;
        }

        protected void ButtonEditTimeDif_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxSystemTimeDif.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxSystemTimeDif.Text, CheckBoxTimeDif.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        #endregion

        #region DFS

        /// <summary>
        /// DFS insert, with firewall value "0".
        /// </summary>
        protected void ButtonInsertDFS_Click(object sender, EventArgs e)
        {
            if (TextBoxDFSSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (CheckBoxDFS.Checked)
            {
                InsertSetting(TextBoxDFSSystem.Text, "1", StringDecoder.DecodeString(-1874488655), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxDFSSystem.Text, "0", StringDecoder.DecodeString(-1874488655), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }

        }

        /// <summary>
        /// DFS delete: key read with the selection cleared, row deleted, box emptied.
        /// </summary>
        protected void ButtonDeleteDFS_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxDFSSystem.Text == string.Empty)
            {
                Alerts.Show("Bitte ein System auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxDFSSystem.Text = string.Empty;
        }

        protected void ButtonEditDFS_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxDFSSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxDFSSystem.Text, CheckBoxDFS.Checked, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        #endregion

        #region Process Checker

        /// <summary>
        /// Process checker insert. It needs a system and a process name, probes the system over
        /// RemoteShell exactly like the disk space insert, and then passes the process name,
        /// description and SSH result to InsertSetting.
        /// </summary>
        protected void ButtonInsertProcessChecker_Click(object sender, EventArgs e)
        {
            if (TextBoxSystemProcessChecker.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (TextBoxProcessCheckerProcess.Text == string.Empty)
            {
                Alerts.Show("Bitte eine Process Namen eingeben");
                return;
            }

            // Reads the same credentials row as the disk space insert; Close comes first so that
            // Open does not throw.
            DataAccess dbng = new DataAccess(Application["connectionstring"].ToString());

            dbng.Connection.Close();
            dbng.Connection.Open();

            System.Data.SqlClient.SqlDataReader myReader = dbng.SqlCredentialsCommand.ExecuteReader(CommandBehavior.CloseConnection);
            myReader.Read();
            string username = myReader["USERNAME"].ToString();
            string connstring = myReader["CONNECTIONSTRING"].ToString();
            myReader.Close();
            PasswordHelper passwordHelper = new PasswordHelper();
            string password = passwordHelper.DecryptString(connstring);
            bool isSsh = false;
            // Only whether the probe throws matters; its output is thrown away.
            try
            {
                RemoteShell.Execute(TextBoxSystemProcessChecker.Text, username, password, StringDecoder.DecodeString(-1874478715), 3000);
                isSsh = true;
            }
            catch
            {
                // ignored
            }

            if (CheckBoxProcessChecker.Checked)
            {
                InsertSetting(TextBoxSystemProcessChecker.Text, "1", StringDecoder.DecodeString(-1874505921), string.Empty, string.Empty, string.Empty, TextBoxProcessCheckerProcess.Text, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, TextBoxProcessCheckerDescription.Text, isSsh);
            }
            else
            {
                InsertSetting(TextBoxSystemProcessChecker.Text, "0", StringDecoder.DecodeString(-1874505921), string.Empty, string.Empty, string.Empty, TextBoxProcessCheckerProcess.Text, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, TextBoxProcessCheckerDescription.Text, isSsh);
            }
        }

        /// <summary>
        /// Process checker delete. It empties the system and process boxes afterwards.
        /// </summary>
        protected void ButtonDeleteProcessChecker_Click(object sender, EventArgs e)
        {
            string what = string.Empty;

            if (TextBoxSystemProcessChecker.Text == string.Empty)
            {
                Alerts.Show("Bitte ein System auswählen ...");
                return;
            }

            // Delete also requires the process name, although only the selected row's key is sent
            // to DeleteRow.
            if (TextBoxProcessCheckerProcess.Text == string.Empty)
            {
                Alerts.Show("To delete the process name the modul needs to know it!");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxSystemProcessChecker.Text = string.Empty;
            TextBoxProcessCheckerProcess.Text = string.Empty;

        }

        /// <summary>
        /// Process checker edit, which needs both a system and a process name.
        /// </summary>
        protected void ButtonEditProcessChecker_Click(object sender, EventArgs e)
        {
            string what = string.Empty;

            if (TextBoxSystemProcessChecker.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (TextBoxProcessCheckerProcess.Text == string.Empty)
            {
                Alerts.Show("Process name was missing!");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            // Sends the process name and description; the process branch of UpdateRow adds both as
            // parameters.
            UpdateRow(what, TextBoxSystemProcessChecker.Text, CheckBoxProcessChecker.Checked, string.Empty, string.Empty, string.Empty, TextBoxProcessCheckerProcess.Text, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, TextBoxProcessCheckerDescription.Text);

        }
        #endregion

        #region Tasks

        /// <summary>
        /// Task insert. System and task name must both be filled, and the task name goes into
        /// InsertSetting's Taskname argument.
        /// </summary>
        protected void ButtonInsertTask_Click(object sender, EventArgs e)
        {
            if (TextBoxSystemTask.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (TextBoxTaskname.Text == string.Empty)
            {
                Alerts.Show("Inserting Taskname failed");
                return;
            }

            if (CheckBoxTask.Checked)
            {
                InsertSetting(TextBoxSystemTask.Text, "1", StringDecoder.DecodeString(-1874506538), string.Empty, string.Empty, TextBoxTaskname.Text, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxSystemTask.Text, "0", StringDecoder.DecodeString(-1874506538), string.Empty, string.Empty, TextBoxTaskname.Text, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
        }

        /// <summary>
        /// Task delete. It empties both boxes afterwards.
        /// </summary>
        protected void ButtonDeleteTask_Click(object sender, EventArgs e)
        {
            string what = string.Empty;

            if (TextBoxSystemTask.Text == string.Empty)
            {
                Alerts.Show("Bitte ein System auswählen ...");
                return;
            }

            if (TextBoxTaskname.Text == string.Empty)
            {
                Alerts.Show("Deletion Taskname failed");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxSystemTask.Text = string.Empty;
            TextBoxTaskname.Text = string.Empty;

        }

        /// <summary>
        /// Task edit; the task name reaches UpdateRow as mod_Taskname.
        /// </summary>
        protected void ButtonEditTask_Click(object sender, EventArgs e)
        {
            string what = string.Empty;

            if (TextBoxSystemTask.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (TextBoxTaskname.Text == string.Empty)
            {
                Alerts.Show("Inserting Taskname failed");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxSystemTask.Text, CheckBoxTask.Checked, string.Empty, string.Empty, TextBoxTaskname.Text, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);

        }
        #endregion

        #region Event Logs

        /// <summary>
        /// Event log insert. System and source are both required, and the source travels as
        /// EventSource.
        /// </summary>
        protected void ButtonInsertEventlog_Click(object sender, EventArgs e)
        {
            if (TextBoxEventLogSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (TextBoxEvtLogSource.Text == string.Empty)
            {
                Alerts.Show("Inserting Event Source failed");
                return;
            }

            if (CheckBoxEventLog.Checked)
            {
                InsertSetting(TextBoxEventLogSystem.Text, "1", StringDecoder.DecodeString(-1874506644), string.Empty, TextBoxEvtLogSource.Text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxEventLogSystem.Text, "0", StringDecoder.DecodeString(-1874506644), string.Empty, TextBoxEvtLogSource.Text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
        }

        /// <summary>
        /// Event log delete. It empties both boxes afterwards.
        /// </summary>
        protected void ButtonDeleteEventlog_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxEventLogSystem.Text == string.Empty)
            {
                Alerts.Show("Bitte ein System auswählen ...");
                return;
            }

            if (TextBoxEvtLogSource.Text == string.Empty)
            {
                Alerts.Show("Deletion Source failed");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxEvtLogSource.Text = string.Empty;
            TextBoxEventLogSystem.Text = string.Empty;
        }

        /// <summary>
        /// Event log edit. The system text is also passed as mod_Domain, which only the netlogon
        /// branch of UpdateRow reads.
        /// </summary>
        protected void ButtonEditEventlog_Click(object sender, EventArgs e)
        {
            string what = string.Empty;

            if (TextBoxEventLogSystem.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (TextBoxEvtLogSource.Text == string.Empty)
            {
                Alerts.Show("Inserting Event Source failed");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxEventLogSystem.Text, CheckBoxEventLog.Checked, TextBoxEventLogSystem.Text, TextBoxEvtLogSource.Text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);

        }
        #endregion

        #region Netlogon

        protected void ButtonInsertNetlogon_Click(object sender, EventArgs e)
        {
            if (TextBoxNetlogon.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (CheckBoxNetlogon.Checked)
            {
                InsertSetting(String.Empty, "1", StringDecoder.DecodeString(-1874499328), TextBoxNetlogon.Text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(String.Empty, "0", StringDecoder.DecodeString(-1874499328), TextBoxNetlogon.Text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }

        }

        /// <summary>
        /// Netlogon delete: key read with the selection cleared, row deleted, box emptied.
        /// </summary>
        protected void ButtonDeleteNetlogon_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxNetlogon.Text == string.Empty)
            {
                Alerts.Show("Bitte ein Domain auswählen ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxNetlogon.Text = string.Empty;
        }

        /// <summary>
        /// Netlogon edit. attribute_Value is empty, so the drop-down search after the update finds
        /// nothing to select.
        /// </summary>
        protected void ButtonEditNetlogon_Click(object sender, EventArgs e)
        {
            string what = string.Empty;

            if (TextBoxNetlogon.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, String.Empty, CheckBoxNetlogon.Checked, TextBoxNetlogon.Text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        #endregion

        #region TCP Services

        /// <summary>
        /// TCP insert. Server and port are both required, and the port is passed as text in the
        /// TCPPort position.
        /// </summary>
        protected void ButtonInsertTCPService_Click(object sender, EventArgs e)
        {
            if (TextBoxTCPServer.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (TextBoxTCPPort.Text == string.Empty)
            {
                Alerts.Show("Inserting TCP port failed");
                return;
            }

            if (CheckBoxTCPService.Checked)
            {
                InsertSetting(TextBoxTCPServer.Text, "1", StringDecoder.DecodeString(-1874507820), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, TextBoxTCPPort.Text, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
            else
            {
                InsertSetting(TextBoxTCPServer.Text, "0", StringDecoder.DecodeString(-1874507820), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, TextBoxTCPPort.Text, "0", string.Empty, string.Empty, string.Empty, string.Empty, false);
            }
        }

        /// <summary>
        /// TCP delete. Only the server box is checked; both boxes are emptied afterwards.
        /// </summary>
        protected void ButtonDeleteTCPService_Click(object sender, EventArgs e)
        {
            string what = string.Empty;
            if (TextBoxTCPServer.Text == string.Empty)
            {
                Alerts.Show("Deletion Servername failed");
                return;
            }

            /* Speichern des entsprechenden Datensatzes ... Löschen */
            GetCurrentRowInfo(ref what, true);
            DeleteRow(what);
            TextBoxTCPServer.Text = string.Empty;
            TextBoxTCPPort.Text = string.Empty;


        }

        /// <summary>
        /// TCP edit. The server name also fills mod_Domain, which the TCP branch of UpdateRow does
        /// not read.
        /// </summary>
        protected void ButtonEditTCPService_Click(object sender, EventArgs e)
        {
            string what = string.Empty;

            if (TextBoxTCPServer.Text == string.Empty)
            {
                Alerts.Show("Geben Sie bitte ein System an, welches überwacht werden soll ...");
                return;
            }

            if (TextBoxTCPPort.Text == string.Empty)
            {
                Alerts.Show("Inserting Port failed");
                return;
            }
            /* Speichern des entsprechenden Datensatzes ... Editieren */
            GetCurrentRowInfo(ref what, false);
            UpdateRow(what, TextBoxTCPServer.Text, CheckBoxTCPService.Checked, TextBoxTCPServer.Text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, TextBoxTCPPort.Text, false, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        #endregion

        #endregion

        #endregion 

        #region Other Events Handlers

        protected void PanelServicesDevices_Load(object sender, EventArgs e)
        {
            
        }

        protected void PanelESX_Load(object sender, EventArgs e)
        {

        }

        protected void PanelNetlogonReplication_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles a click on a row's radio button. Every radio on the page is unchecked, then the
        /// one whose ClientID equals the sender's is checked, selected and copied into the panel,
        /// so exactly that row ends up selected.
        /// </summary>
        protected void RowSelectChanged(object sender, EventArgs e)
        {
            string uniqueName = string.Empty;
            RadioButton ChosenRadio = (RadioButton)sender;
            uniqueName = ChosenRadio.ClientID;
            int ix = -1;

            foreach (DataGridItem R in DataGridModules.Items)
            {
                ChosenRadio = R.FindControl("RadioButtonSelect") as RadioButton;
                ix++;
                ChosenRadio.Checked = false;
                // ClientID differs from row to row, so this matches only the clicked radio.
                if (uniqueName == ChosenRadio.ClientID)
                {
                    ChosenRadio.Checked = true;
                    // The position counted on this page becomes SelectedIndex, which
                    // GetCurrentRowInfo later compares against.
                    DataGridModules.SelectedIndex = ix;
                    RowSelectProp(R);
                }
            }
        }

        /// <summary>
        /// Copies the row's labels and check boxes into the active module's panel and selects the
        /// matching drop-down item, then checks the row's radio. Each block casts FindControl
        /// results directly, so a control the row does not have throws; BindDataSetTables catches
        /// that and falls back to the first row.
        /// </summary>
        private void RowSelectProp(DataGridItem R)
        {
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500149))
            {
                TextBoxSystem.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                // The row's enable check box is found by an ID from StringDecoder that every
                // module block below shares.
                CheckBoxSystem.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                // FindByText needs an exact text match. With no match, IndexOf returns -1, and
                // setting SelectedIndex to -1 clears the drop-down selection.
                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxSystem.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500264))
            {
                TextBoxESXSystem.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                CheckBoxESXSystem.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxESXSystem.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498944))
            {
                TextBoxGHSystem.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                CheckBoxGlobalHealth.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxGHSystem.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            // The log file path comes from a label with its own ID, not from MONITOREDSYSTEM.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500916))
            {
                TextBoxLogfile.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874506732))).Text;
                CheckBoxLogFile.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxLogfile.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            // Netlogon fills the domain box from the label whose ID the drop-down also uses as its
            // column name.
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498221))
            {
                TextBoxNetlogon.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874499688))).Text;
                CheckBoxNetlogon.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxNetlogon.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498289))
            {
                TextBoxEventLogSystem.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                // The event source comes from a second label in the row.
                TextBoxEvtLogSource.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874500065))).Text;
                CheckBoxEventLog.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxEventLogSystem.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874500813))
            {
                TextBoxTCPServer.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                // The port label is copied as text.
                TextBoxTCPPort.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874506746))).Text;
                CheckBoxTCPService.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxTCPServer.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501515))
            {
                TextBoxSystemTask.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                TextBoxTaskname.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874499621))).Text;
                CheckBoxTask.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxSystemTask.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499402))
            {
                TextBoxSystemProcessChecker.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                // The process name and description come from two more labels.
                TextBoxProcessCheckerProcess.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874500087))).Text;
                TextBoxProcessCheckerDescription.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874466966))).Text;
                CheckBoxProcessChecker.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxSystemProcessChecker.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498719))
            {
                TextBoxSystemTimeDif.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                CheckBoxTimeDif.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxSystemTimeDif.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499583))
            {
                TextBoxDFSSystem.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                CheckBoxDFS.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxDFSSystem.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498776))
            {
                TextBoxPingSystem.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                CheckBoxPing.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxPingSystem.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499339))
            {
                TextBoxPrintSystem.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                CheckBoxPrint.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxPrintSystem.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874498086))
            {
                TextBoxDiskspaceSystem.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                CheckBoxDiskspace.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxDiskspaceSystem.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501305))
            {
                TextBoxURL.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874499615))).Text;
                // The firewall flag comes from a check box with its own ID, which the HTTP content
                // block also uses.
                CheckBoxFirewall.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506252))).Checked;
                CheckBoxURL.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxURL.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499064))
            {
                TextBoxClustername.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874499799))).Text;
                CheckBoxCluster.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxClustername.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874499473))
            {
                TextBoxConnectionString.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874494425))).Text;
                TextBoxUsername.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874475280))).Text;
                // The password box receives the stored value from the row.
                // ButtonEditDatabase_Click compares it with the same label to decide whether to
                // encrypt.
                TextBoxPassword.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874469398))).Text;
                TextBoxSqlCommand.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874500365))).Text;
                CheckBoxDatabaseCheck.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxConnectionString.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874493795))
            {
                TextBoxEditURLtHttpContent.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874499615))).Text;
                CheckBoxFWtHttpContent.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506252))).Checked;
                CheckBoxtHttpContent.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;
                TextBoxEditPattern.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874506270))).Text;
                // The pattern label holds the HTML-encoded text from InitializeHttpContentModule;
                // decoding gives back the stored pattern for editing.
                TextBoxEditPattern.Text = Server.HtmlDecode(TextBoxEditPattern.Text);
                TextBoxEditCustomer.Text = ((Label)R.FindControl(StringDecoder.DecodeString(-1874499782))).Text;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxEditURLtHttpContent.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }
            if (Session["schnittstelle"].ToString() == StringDecoder.DecodeString(-1874501295))
            {
                TextBoxTNSPing.Text = ((Label)R.FindControl("MONITOREDSYSTEM")).Text;
                CheckBoxTNSPing.Checked = ((CheckBox)R.FindControl(StringDecoder.DecodeString(-1874506710))).Checked;

                ListItem systemToSelect = DropDownListSystems.Items.FindByText(TextBoxTNSPing.Text);
                DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(systemToSelect);
            }

            // Checked for every module, even when no block above matched.
            RadioButton RadioButtonSelect = (RadioButton)R.FindControl("RadioButtonSelect");
            RadioButtonSelect.Checked = true;
        }
        #endregion

        #region Binds a tooltip to the help image.
        /// <summary>
        /// Registers a startup script that sets the help image's title to the given text, at most
        /// once per request under the key tooltip. The text goes into the script between single
        /// quotes exactly as given.
        /// </summary>
        private void SetHelpText(string findingReturnValue)
        {
            if (!ClientScript.IsStartupScriptRegistered("tooltip"))
            {
                ClientScript.RegisterStartupScript(GetType(), "tooltip", "<script language=Javascript>" + "ImageHelp.setAttribute('title','" + findingReturnValue + "');</script>");
            }
        }
        #endregion

        #region Datagrid Events

        /// <summary>
        /// Adds a 'Page x from y' label to each pager row as the grid creates it; OnInit wires this
        /// handler.
        /// </summary>
        protected void DataGridModules_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // we only want to get pager items
            if (e.Item.ItemType == ListItemType.Pager)
            {
                // CurrentPageIndex counts from zero. Example: index 0 with 3 pages shows Page 1
                // from 3.
                int intPage = DataGridModules.CurrentPageIndex + 1;
                // Dynamically generate the label if not present
                Label lblPage = (Label)e.Item.FindControl("_lblPage");
                // The label goes into the pager row's first cell.
                TableCell cell = e.Item.Cells[0];
                if (null == lblPage)
                {
                    // Create the label if it does not already exist
                    lblPage = new Label();
                    // The fixed ID lets FindControl above find a label already added to this item,
                    // so none is added twice.
                    lblPage.ID = "_lblPage";
                    lblPage.Font.Size = FontUnit.XXSmall;
                    lblPage.Font.Name = StringDecoder.DecodeString(-1874467744);
                    // Set the text appropriately
                    lblPage.Text = "<Br>Page " + intPage.ToString() + " from " + DataGridModules.PageCount.ToString();

                    // Append it to the pager cell
                    if (cell != null) cell.Controls.Add(lblPage);

                }
            }
        }

        /// <summary>
        /// Moves the grid to the requested page, leaves edit mode and rebinds. BindDataSetTables
        /// then restores the selection on the new page, or falls back to the first row.
        /// </summary>
        protected void DataGridModules_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
        {
            this.DataGridModules.EditItemIndex = -1;
            DataGridModules.CurrentPageIndex = e.NewPageIndex;
            BindDataSetTables();
        }

        /// <summary>
        /// Sets the colspan of the first cell of the grid's table when paging is on and columns are
        /// not generated automatically.
        /// </summary>
        protected void DataGridModules_PreRender(object sender, EventArgs e)
        {
            DataGrid dgrid = (DataGrid)sender;
            if (dgrid.AllowPaging)
            {
                if (!dgrid.AutoGenerateColumns)
                {
                    // Controls[0] of a DataGrid is the table it renders.
                    Table blTable = (Table)dgrid.Controls[0];
                    if (dgrid.PagerStyle.Position == PagerPosition.Bottom || dgrid.PagerStyle.Position == PagerPosition.TopAndBottom)
                    {
                        // The span is the cell count of the second row. Example: with eight cells
                        // there, the first row's first cell gets colspan 8.
                        int ColSpan = blTable.Rows[1].Cells.Count;
                        blTable.Rows[0].Cells[0].Attributes.Add("colspan", ColSpan.ToString());
                    }
                    if (dgrid.PagerStyle.Position == PagerPosition.Top || dgrid.PagerStyle.Position == PagerPosition.TopAndBottom)
                    {
                        blTable.Rows[0].Cells[0].Attributes.Add("colspan", blTable.Rows[1].Cells.Count.ToString());
                    }
                }

            }
        }
        #endregion
    }
}
