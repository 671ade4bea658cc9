/*
 * Shows administrative notes from the database in a paged grid with one radio button per row. The
 * user picks a system from the grid or the drop-down, then saves or deletes its note, opens a
 * lookup page, or refreshes its hardware details. BindData reloads the table on every call. It
 * binds the grid to the page index kept in Session["page"] and copies the selected row into the
 * text boxes through PopulateEditingTxtboxes. Edit and delete find their key through
 * GetSelectedID, which relies on DataGridAdmNotes.SelectedIndex set by RowSelectChanged or
 * BindData. Auto-update tries a remote command channel first, then WS-Management, then WMI, and
 * each path stores its results through fUpdateMachineTable, keyed on the system text box.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Management;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Drawing;

namespace cyvatro.net
{
    /// <summary>
    /// This web form presents all administrative notes entered for systems being monitored. The page also allows administrators
    /// to manually update, edit and delete administrative notes for any system known to CYVATRO.NET.
    /// </summary>
    public class TWebFormAdministrativeNotes : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Panel Panel1;
        /// <summary>
        /// Built in InitializeComponent, refilled by BindData on each call, and read by Page_Load
        /// and DropDownListSystems_SelectedIndexChanged to look up system names.
        /// </summary>
        protected System.Data.DataSet DataSetAdministrativeNotes;
        protected System.Data.DataTable DataTable1;
        protected System.Data.DataColumn DataColumn1;
        protected System.Data.DataColumn DataColumn2;
        protected System.Data.DataColumn DataColumn3;
        protected System.Data.DataColumn DataColumn4;
        protected System.Data.DataColumn DataColumn5;
        protected System.Data.DataColumn DataColumn6;
        protected System.Data.DataColumn DataColumn7;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected WebUserControlMainTop UserControl1;
        protected System.Web.UI.WebControls.Label LabelModule;
        protected System.Web.UI.WebControls.Panel PanelURL;
        protected System.Web.UI.WebControls.Button ButtonEditAdministrativeNote;
        protected System.Web.UI.WebControls.Button ButtonDeleteAdministrativeNote;
        protected System.Web.UI.WebControls.Button ButtonAutoUpdate;
        protected System.Web.UI.WebControls.Label LabelSystem;
        protected System.Web.UI.WebControls.TextBox TextBoxSystem;
        protected System.Web.UI.WebControls.Label LabelNote;
        protected System.Web.UI.WebControls.TextBox TextBoxAdministrativeNote;
        protected System.Web.UI.WebControls.Button ButtonSystemInfo;        
        protected HitWaitControl.HitWaitBox HitWaitBox1;
        protected System.Web.UI.WebControls.DataGrid DataGridAdmNotes;
        protected System.Web.UI.WebControls.Panel PanelSelectServer;
        protected System.Web.UI.WebControls.DropDownList DropDownListSystems;

        #region Web Form Designer generated code
        /// <summary>
        /// This method initializes the the web page, required for the proper functioning of Visual Studio.NET.
        /// This method is not added to the list of web page events that can be customized using the Code Editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DataSetAdministrativeNotes = new System.Data.DataSet();
            this.DataSetAdministrativeNotes.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.DataTable1 = new System.Data.DataTable();
            this.DataTable1.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.DataColumn1 = new System.Data.DataColumn();
            this.DataColumn2 = new System.Data.DataColumn();
            this.DataColumn3 = new System.Data.DataColumn();
            this.DataColumn4 = new System.Data.DataColumn();
            this.DataColumn5 = new System.Data.DataColumn();
            this.DataColumn6 = new System.Data.DataColumn();
            this.DataColumn7 = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.DataSetAdministrativeNotes)).BeginInit();            


            ((System.ComponentModel.ISupportInitialize)(this.DataTable1)).BeginInit();

            this.DataGridAdmNotes.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridAdmNotes_ItemCreated);

            this.DataGridAdmNotes.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridAdmNotes_PageIndexChanged);

            
            // DataSetAdministrativeNotes	

            this.DataSetAdministrativeNotes.DataSetName = "AdministrativeNotesData";
            this.DataSetAdministrativeNotes.Locale = new System.Globalization.CultureInfo("n" + StringDecoder.DecodeString(-1874469634));
            this.DataSetAdministrativeNotes.Tables.AddRange(new System.Data.DataTable[] { this.DataTable1 });
            
            // DataTable1	

            this.DataTable1.Columns.AddRange(new System.Data.DataColumn[] { this.DataColumn1, this.DataColumn2, this.DataColumn3, this.DataColumn4, this.DataColumn5, this.DataColumn6, this.DataColumn7 });
            this.DataTable1.TableName = "AdministrativeNotesDataTable";
            
            // DataColumn1	

            this.DataColumn1.ColumnName = "CYVATRO.NET User Name";


            // DataColumn2	

            this.DataColumn2.ColumnName = "System Name";


            // DataColumn3	

            this.DataColumn3.ColumnName = "Monitor Product";


            // DataColumn4	

            this.DataColumn4.ColumnName = "CPU Count";


            // DataColumn5	

            this.DataColumn5.ColumnName = "Memory Size";


            // DataColumn6	

            this.DataColumn6.ColumnName = "Processor Brand";


            // DataColumn7	

            this.DataColumn7.ColumnName = "Operating System";
            ((System.ComponentModel.ISupportInitialize)(this.DataSetAdministrativeNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTable1)).EndInit();
        }
        #endregion

        /// <summary>
        /// Leaves Session[key] holding value whether or not the key was present before; every value
        /// written through here is a string.
        /// </summary>
        private void WriteSession(string key, string value)
        {
            if (Session[key] == null) { Session.Add(key, value); }
            else { Session[key] = value; }
        }

        /// <summary>
        /// Occurs upon a page requet this page.
        /// </summary>		
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Print any administrative note stylesheet
            StringBuilder sb = new StringBuilder();
            

            TextBoxSystem.Attributes.Add("onchange", "onchange");
            // Session["stateFOSB"] must be present, because ToString is called on it directly. Any
            // casing of "TRUE" sends the request to the not-authorized page with msg=FOSB.
            if (Session["stateFOSB"].ToString().ToUpper(CultureInfo.InvariantCulture) == "TRUE") { Response.Redirect("web_notauthorized.aspx?msg=FOSB"); }

            // ChangeStyleSheet writes into sb from the StyleSheetSetting application value, and
            // the result is registered as the startup script "sty". This happens on every request,
            // postbacks included.
            unit_aspnetFunctions.ChangeStyleSheet(ref sb,unit_aspnetFunctions.GetApplicationSetting("StyleSheetSetting"));
            ClientScript.RegisterStartupScript(this.GetType(),"sty",sb.ToString());

            // The default page, the first bind and the drop-down list are set up only on the first
            // request. Postbacks rely on the event handlers to rebind.
            if (!IsPostBack)
            {
                // Set only when missing, so a page chosen earlier in the session is kept when the
                // form is opened again.
                if (Session["page"] == null) { WriteSession("page", "0"); }
                BindData();

                /* **************Fill Dropdown with System Names */            
                DropDownListSystems.Items.Clear();
                // Index 0 is a placeholder that DropDownListSystems_SelectedIndexChanged ignores,
                // so item positions run one ahead of table rows.
                DropDownListSystems.Items.Add("Select device");
                DataSet admNotes = DataSetAdministrativeNotes;
                // Walks every row in the table, not just the visible page, so the list covers all
                // systems whatever grid page is shown. A name that appears in two rows is listed
                // twice.
                foreach (DataRow row in admNotes.Tables["AdministrativeNotesDataTable"].Rows)
                {
                    DropDownListSystems.Items.Add(row["System Name"].ToString());
                }
            }

        }

        /// <summary>
        /// This method determines the row selected by the end user.
        /// </summary>
        /// <param name="sender">A System.Object that contains the event data.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected void RowSelectChanged(System.Object sender, System.EventArgs e)
        {            
            // Gives single selection across rows: every row's RadioBtn is cleared, and only the
            // one whose ClientID matches the clicked button is checked again.
            string radClientId = string.Empty;
            
            RadioButton rb = (RadioButton)sender;
            radClientId = rb.ClientID;

            Int32 curIndex = -1;
            foreach (DataGridItem dgi in DataGridAdmNotes.Items)
            {
                rb = dgi.FindControl("RadioBtn") as RadioButton;

                // curIndex counts rows whose RadioBtn has a ClientID, so it tracks the row's
                // position on the current page. For example, the third row on a page gets 2.
                if (rb.ClientID != null) { curIndex++;}

                rb.Checked = false;

                if (0 == String.Compare(rb.ClientID, radClientId))
                {
                    rb.Checked = true;                    
                    PopulateEditingTxtboxes(dgi);
                    // SelectedIndex is relative to the current page, which is what GetSelectedID
                    // compares against.
                    DataGridAdmNotes.SelectedIndex = curIndex;
                }
            }
        }

        /// <summary>
        /// This method populates the textboxes when the administrator selects a new system from the data grid.
        /// </summary>
        private void PopulateEditingTxtboxes(DataGridItem dgi)
        {
            // The Target and Note labels in the row's template supply the system name and note
            // text.
            TextBoxSystem.Text = ((Label)dgi.FindControl("Target")).Text;
            TextBoxAdministrativeNote.Text = ((Label)dgi.FindControl("Note")).Text;

            // If no drop-down item has this text, FindByText returns null and IndexOf gives -1,
            // which leaves the drop-down with nothing selected.
            ListItem selSystem = DropDownListSystems.Items.FindByText(TextBoxSystem.Text);
            DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(selSystem);

            RadioButton rb = (RadioButton)dgi.FindControl("RadioBtn");
            rb.Checked = true;
        }

        /// <summary>
        /// The value passed as sSearchUserName is impersonated alongside the session "principal"
        /// and "isp" values, and joined as "sSearchUserName\principal" for the WMI scope.
        /// </summary>
        private void GetTestingCreds(ManagementObjectSearcher objSearcher, string sSearchUserName)
        {
            unit_aspnetFunctions.ImpersonateUser(sSearchUserName, Session["principal"].ToString(), Session["isp"].ToString());

            objSearcher.Scope.Options.Username = sSearchUserName + @"\" + Session["principal"].ToString();
            objSearcher.Scope.Options.Password = Session["isp"].ToString();


            //Setting the authentication
            ConnectionOptions Options = new ConnectionOptions();
            // PacketPrivacy has every WMI packet signed and encrypted; the timeout is set to 15
            // seconds.
            Options.Authentication = System.Management.AuthenticationLevel.PacketPrivacy;

            //Setting the time out
            Options.Timeout = TimeSpan.FromSeconds(15);
            objSearcher.Scope.Options = Options;
        }

        public void SetVisible(WebControl Control, bool Visible)
        {
            // The control is changed only when the reported browser name is not "FIREFOX"; for
            // that browser, Visible is left as it was.
            if (Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture) != "FIREFOX") { Control.Visible = Visible; }
        }

        private void JavaDropDownActive(string javatext)
        {  
            // Registered at most once per request under the key "dropdownjava", so later calls in
            // the same request have no effect. The script sets form1's DropDownListSystems value
            // to javatext in the browser.
            if (!(ClientScript.IsStartupScriptRegistered("dropdownjava")))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "dropdownjava", "<script language='javascript'>document.form1.DropDownListSystems.value='" + javatext + "'</script>");
            }
        }

        /// <summary>
        /// Runs for every grid item as it is created, but only pager rows get the position label.
        /// For example, CurrentPageIndex 2 with 5 pages shows "Page 3 of 5".
        /// </summary>
        protected void DataGridAdmNotes_ItemCreated(Object sender, DataGridItemEventArgs e)
        {
            //Check if the Item is the Pager Item
            if (e.Item.ItemType == ListItemType.Pager)
            {
                //Page index starts from 0, we need to add 1
                int pageNumber = DataGridAdmNotes.CurrentPageIndex + 1;

                //Use a variable to access the Label control
                Label lbl = (Label)e.Item.FindControl("lblpos");

                //Get the pager cell using the Cells collection. Grid has only 1 cell, so we use Cells[0]
                TableCell pager = e.Item.Cells[0];

                // pager could be the uppper or lower.  Both fire item created - guard against adding twice.
                if (lbl == null)
                {
                    //Create a Label control
                    lbl = new Label();

                    //Set the ID property
                    lbl.ID = "lblpos";

                    //now set the style attributes for the new label
                    lbl.Font.Size = FontUnit.XXSmall;
                    lbl.Font.Name = "Verdana";

                    //Set the Text property to the Page count message
                    lbl.Text = "Page " + pageNumber.ToString() + " of " + DataGridAdmNotes.PageCount.ToString();

                    //Add the Label control to the table cell of the pager
                    if (pager != null) { pager.Controls.Add(lbl); }
                }

            }//end of item type check

        }

        /// <summary>
        /// Walks the current page's items and, at the position equal to SelectedIndex, copies a
        /// label's text into id. With no selection (SelectedIndex -1), id keeps the empty value
        /// callers pass in.
        /// </summary>
        protected void GetSelectedID(ref string id, Boolean Delete)
        {
            RadioButton rbtn;
            Int32 curindex = -1;
            foreach (DataGridItem d in DataGridAdmNotes.Items)
            {
                rbtn = d.FindControl("RadioBtn") as RadioButton;
                curindex += 1;
                //iterate thru the datagrid until end reached
                if (curindex == DataGridAdmNotes.SelectedIndex && rbtn != null)
                {

                    // The ID of the label that holds the key is produced by StringDecoder at
                    // runtime.
                    string LabelTarget = ((Label)d.FindControl(StringDecoder.DecodeString(-1874469573))).Text;

                    id = LabelTarget; //assign the return value

                    rbtn.Checked = true;

                    // Clearing the selection before a delete stops the next BindData from
                    // selecting whichever row moves into the deleted row's position.
                    if (Delete == true)
                    {
                        DataGridAdmNotes.SelectedIndex = -1;
                    }

                    // Only the first matching position is used.
                    break;

                }
            }//end of foreach
        }//end of GetSelectedID method

        /// <summary>
        /// This method initializes the component of this web page.
        /// </summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            if (!this.DesignMode)
            {
                // InitializeComponent wires ItemCreated and PageIndexChanged on DataGridAdmNotes,
                // so it must run before base.OnInit raises Init to the page. In design mode,
                // neither call runs.
                this.InitializeComponent();
                base.OnInit(e);
            }
        }

        /// <summary>
        /// This event handler is used to bind information to the data grid.
        /// </summary>
        private void BindData()
        {
            // A new DatabaseAccess is created on every call. Closing and then opening gives an
            // open connection whatever state the constructor left it in.
            DatabaseAccess objDB = new DatabaseAccess(Application["connectAneDB"].ToString());
            objDB.Connection.Close();
            objDB.Connection.Open();
            // ClearTargetsCommand runs before each fill, so every rebind of the grid also executes
            // it.
            objDB.ClearTargetsCommand.ExecuteNonQuery();

            // Fill appends rows, so the table is emptied first. BindData can run twice in one
            // request, for example from the drop-down handler.
            DataSetAdministrativeNotes.Tables["AdministrativeNotesDataTable"].Clear();
            objDB.AdministrativeNotesAdapter.Fill(DataSetAdministrativeNotes, "AdministrativeNotesDataTable");
            objDB.Connection.Close();

            // Fifteen rows per page; DropDownListSystems_SelectedIndexChanged uses the same
            // PageSize to work out which page holds a row.
            DataGridAdmNotes.PageSize = 15;
            DataGridAdmNotes.DataSource = DataSetAdministrativeNotes.Tables["AdministrativeNotesDataTable"];

            try
            {
                // If Session["page"] is missing or not a number, or DataBind rejects an index past
                // the last page, the catch falls back to page 0. For example, "4" with 40 rows
                // (pages 0 to 2) ends on page 0.
                DataGridAdmNotes.CurrentPageIndex = Int32.Parse(Session["page"].ToString());
                DataGridAdmNotes.DataBind();
            }
            catch
            {
                DataGridAdmNotes.CurrentPageIndex = 0;
                DataGridAdmNotes.DataBind();
            }
            
            try
            {
                // SelectedIndex carries over from earlier handling. When it is -1, SelectedItem is
                // null and nothing is restored.
                DataGridItem dgi = DataGridAdmNotes.SelectedItem;
                if (dgi != null)
                {
                    RadioButton rb = (RadioButton)dgi.FindControl("RadioBtn");
                    rb.Checked = true;
                    PopulateEditingTxtboxes(dgi);
                }
            }
            catch
            {
                // Reached when the stored SelectedIndex points past the rows on the newly bound
                // page, such as row 14 on a last page of 3 rows. The first row is then selected
                // and shown instead.
                DataGridAdmNotes.SelectedIndex = 0;
                DataGridItem dgi = DataGridAdmNotes.SelectedItem;
                if (dgi != null)
                {
                    RadioButton rb = (RadioButton)dgi.FindControl("RadioBtn");
                    rb.Checked = true;
                    PopulateEditingTxtboxes(dgi);
                }
            }            
        }

        /// <summary>
        /// This event controls paging for the data grid. As users page to different sections, we save the data grid index last selected.
        /// </summary>
        /// <param name="source">A System.Object that contains the event data.</param>
        /// <param name="e">A System.Web.UI.WebControls.DataGridPageChangedEventArgs that contains the event data.</param>
        protected void DataGridAdmNotes_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The new index is written to the session as a string, because BindData reads the page
            // from Session["page"], not from the grid.
            int pageIndex = e.NewPageIndex;

            // Leaves edit mode on any row before the page changes.
            DataGridAdmNotes.EditItemIndex = -1;
            DataGridAdmNotes.CurrentPageIndex = e.NewPageIndex;            
            WriteSession("page", pageIndex.ToString());
            BindData();
        }

        /// <summary>
        /// This method allows an administrator to get system information from the database based on a
        /// system name entered into the system name text box.
        /// </summary>
        /// <param name="sender">A System.Object that contains the event data.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected void ButtonSystemInfo_Click(object sender, System.EventArgs e)
        { 
            // The name is stored in Session["systxt"] before the lookup page is opened. No query
            // string is passed to that page.
            if (TextBoxSystem.Text != string.Empty)
            {
                WriteSession("systxt", TextBoxSystem.Text);
            }
            else
            {               
                // With an empty name, an alert is shown and no lookup page is opened.
                Alerts.Show("Enter in a system name to JagoDataYokRefresh.");
                return;
            }
                        
            // Response.Write puts the script into the response ahead of the page markup. For
            // "FIREFOX", a sized window.open is used; other browsers get showModalDialog.
            if (Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture) == "FIREFOX")
            {
                Response.Write("<script language=javascript>window.open('administrativenoteslookup.aspx','','height=955,width=500,resizable=yes,location=no,status=no,titlebar=no,titlebar=no,scrollbars=1');</script>");
            }
            else
            {
                Response.Write("<script language=javascript>window.showModalDialog('administrativenoteslookup.aspx','','scroll=1, help=0, status=0') </script>");  
            }
        }


        /// <summary>
        /// This method collects hardware information for the entered system and stores it in the database.
        /// The remote command channel is tried first, then WS-Management, then WMI.
        /// </summary>
        /// <param name="sender">A System.Object that contains the event data.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected void ButtonAutoUpdate_Click(object sender, System.EventArgs e)
        {
            // Each remote command returns a new builder, which replaces the one held here.
            StringBuilder sbStatus;

            // User has entered a system name
            if (TextBoxSystem.Text == string.Empty)
            {
                // Nothing is queried or stored without a system name.
                Alerts.Show("Please enter a device name to JagoDataYokRefresh.");
                return;
            }

            // Grab the username and password for collecting HW Info
            DatabaseAccess objDB = new DatabaseAccess(Application["connectAneDB"].ToString());

            objDB.Connection.Close();
            objDB.Connection.Open();

            // With CloseConnection, closing the reader also closes the connection.
            SqlDataReader dr = objDB.CredentialInfoCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // Only the first row of the credential result is read, for its principal and isp
            // columns.
            dr.Read();
            string hwUser = dr["principal"].ToString();
            string hwPwd = dr["isp"].ToString();
            dr.Close();

            // Decrypt the password
            ConnectionStringProtector objCrypto = new ConnectionStringProtector();
            // pwd, the decrypted form, goes to the remote commands. The stored, encrypted hwPwd is
            // what later reaches LegacyServerInfoQuery.
            String pwd = objCrypto.DecryptString(hwPwd);
            

            // Stays true until the remote command channel has answered
            Boolean fallBack = true;
            
            #region "Main Query"

            // Runs six remote commands against the entered system, each with the argument 2000.
            // Each output has "<p>" and newlines stripped before use; the command texts are
            // decoded at runtime.
            try
            {   
                sbStatus = RemoteCommandRunner.RunCommand(TextBoxSystem.Text, hwUser, pwd, StringDecoder.DecodeString(-1874469947), 2000);
                string manufacturer = sbStatus.ToString().Replace("<p>", string.Empty).Replace(System.Environment.NewLine, string.Empty);
                // Set as soon as the first command has answered and its output is cleaned. From
                // here on, a failure no longer leads to the WS-Management or WMI paths.
                fallBack = false;

                sbStatus.Clear();
                sbStatus = RemoteCommandRunner.RunCommand(TextBoxSystem.Text, hwUser, pwd, StringDecoder.DecodeString(-1874469972), 2000);
                string model = sbStatus.ToString().Replace("<p>", string.Empty).Replace(System.Environment.NewLine, string.Empty);

                sbStatus.Clear();
                sbStatus = RemoteCommandRunner.RunCommand(TextBoxSystem.Text, hwUser, pwd, StringDecoder.DecodeString(-1874469981), 2000);
                string operatingSystem = sbStatus.ToString().Replace("<p>", string.Empty).Replace(System.Environment.NewLine, string.Empty);

                sbStatus.Clear();
                sbStatus = RemoteCommandRunner.RunCommand(TextBoxSystem.Text, hwUser, pwd, StringDecoder.DecodeString(-1874469998), 2000);
                // The processor text is lowercased and a decoded substring is removed before the
                // usual "<p>" and newline stripping.
                string processorBrand = sbStatus.ToString().ToLower().Replace(StringDecoder.DecodeString(-1874470033), string.Empty).Replace("<p>", string.Empty).Replace(System.Environment.NewLine, string.Empty);

                sbStatus.Clear();
                sbStatus = RemoteCommandRunner.RunCommand(TextBoxSystem.Text, hwUser, pwd, StringDecoder.DecodeString(-1874470049), 2000);
                // The remote command's output is divided by 1024 and labelled MB, so it is taken
                // to be in KB; for example 8388608 becomes "8192.00 MB". As with the other outputs,
                // "<p>" and newlines are stripped before the number is read.
                decimal memSize = decimal.Parse(sbStatus.ToString().Replace("<p>", string.Empty).Replace(System.Environment.NewLine, string.Empty)) / 1024m;
                // The "F" format gives two decimals in the current culture.
                string Memory_Size = memSize.ToString("F") + " MB";
                Memory_Size = Memory_Size.Replace("<p>", string.Empty).Replace(System.Environment.NewLine, string.Empty);
                
                sbStatus.Clear();
                sbStatus = RemoteCommandRunner.RunCommand(TextBoxSystem.Text, hwUser, pwd, StringDecoder.DecodeString(-1874470119), 2000);
                // TryParse sets cpuCount to 0 on failure, so the clamp below is what keeps at
                // least 1. For example, "" becomes 0 and then 1, while "4" stays 4.
                int cpuCount = 1;
                Int32.TryParse(sbStatus.ToString().Replace("<p>", string.Empty).Replace(System.Environment.NewLine, string.Empty), out cpuCount);
                if (cpuCount < 1) { cpuCount = 1; }

                // Stores the six values against the entered system name.
                fUpdateMachineTable(processorBrand, operatingSystem, cpuCount.ToString(), Memory_Size, manufacturer, model);

                BindData();
                objCrypto.Dispose();
            }
            catch
            {
                // When fallBack is false, a command after the first one failed. The grid is
                // rebound and the method ends without storing anything and without trying the
                // other channels. When fallBack is true, control falls through to the fallback
                // region.
                if (!fallBack)
                {
                    BindData();
                    return;
                }
            }
            #endregion

            // After a successful main query, fallBack is false too, so the method ends here with
            // the row already stored and the grid rebound.
            if (!fallBack) { return; }

            #region "Fall back query"

            // The decrypted password is not needed past this point.
            objCrypto.Dispose();

            // The session key name is decoded at runtime. That session value is joined with
            // "principal" as "value\principal" for both impersonation and WS-Management.
            string domainKey = StringDecoder.DecodeString(-1874470678);
            // The fallback paths use the session credentials, not the principal and isp read from
            // the database above.
            unit_aspnetFunctions.ImpersonateUser(Session[domainKey].ToString(), Session["principal"].ToString(), Session["isp"].ToString());
            WsManSession wsMan = new WsManSession(TextBoxSystem.Text, Session[domainKey].ToString() + @"\" + Session["principal"].ToString(), Session["isp"].ToString());
            string identity = string.Empty;

            // If the WS-Management session cannot identify the target, the WMI path is taken;
            // otherwise WS-Management is used for every value.
            if (!wsMan.TryIdentify(out identity))
            {
                // The WS-Management session is not used on the WMI path, so it is released first.
                wsMan.Dispose();

                // Each value starts empty, and any value a query does not find is stored empty.
                int iStatus = 0;
                string sProcessorBrand = string.Empty;
                string sOperatingSystem = string.Empty;
                string sCpuCount = string.Empty;
                string sMemorySize = string.Empty;
                string sManufacturer = string.Empty;
                string sModel = string.Empty;
                string ErrorQuery = string.Empty;
                string sAltDomain = string.Empty;
                string sProcessorId = string.Empty;

                try
                {
                    // The first WMI query fills sProcessorBrand; its text and property name are
                    // decoded at runtime.
                    ObjectQuery query = new ObjectQuery(StringDecoder.DecodeString(-1874470689));
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);

                    // The target is trimmed, lowercased and cut at the first occurrence of a
                    // decoded separator before being compared with the local machine name.
                    string sTarget = TextBoxSystem.Text.Trim().ToLower();
                    if (sTarget.Contains(StringDecoder.DecodeString(-1874470735)))
                    {
                        sTarget = sTarget.Substring(0, sTarget.IndexOf(StringDecoder.DecodeString(-1874470735)));
                    }

                    // For the local machine, no server is set and the process's own identity is
                    // used. Only a remote target gets a server and credentials.
                    if (sTarget != System.Environment.MachineName.ToLower())
                    {
                        searcher.Scope.Path.Server = TextBoxSystem.Text;
                        GetTestingCreds(searcher, Session[domainKey].ToString());
                    }

                    try
                    {
                        // If several objects are returned, the last one with a non-null value
                        // decides sProcessorBrand.
                        foreach (ManagementObject moProcessor in searcher.Get())
                        {
                            if (moProcessor[StringDecoder.DecodeString(-1874470743)] != null)
                            {
                                sProcessorBrand = moProcessor[StringDecoder.DecodeString(-1874470743)].ToString();
                            }
                        }
                    }
                    catch (Exception exQuery)
                    {
                        // The upper-cased error message is searched for a decoded marker. On a
                        // match, the query is retried with a domain from application settings.
                        // Otherwise, values already stored by the service are used and the live
                        // queries stop.
                        if (exQuery.Message.ToUpper(CultureInfo.InvariantCulture).IndexOf(StringDecoder.DecodeString(-1874470764)) != -1)
                        {
                            // Retry with the account configured for the application
                            unit_aspnetFunctions.RevertToSelf();
                            sAltDomain = unit_aspnetFunctions.GetApplicationSetting(StringDecoder.DecodeString(-1874470781));
                            if (sTarget != System.Environment.MachineName.ToLower())
                            {
                                searcher.Scope.Path.Server = TextBoxSystem.Text;
                                GetTestingCreds(searcher, sAltDomain);
                            }
                            // An exception from this retry is not caught here; it reaches the
                            // outer catch and becomes an alert.
                            foreach (ManagementObject moRetry in searcher.Get())
                            {
                                if (moRetry[StringDecoder.DecodeString(-1874470743)].ToString() != null)
                                {
                                    sProcessorBrand = moRetry[StringDecoder.DecodeString(-1874470743)].ToString();
                                }
                            }
                        }
                        else
                        {
                            // Take the values the service has already stored for this system
                            LegacyServerInfoQuery legacyQuery = new LegacyServerInfoQuery();
                            ArrayList invalidServiceList = new ArrayList();
                            string sTempHardwareKey = string.Empty;
                            string sTempOSName = string.Empty;
                            DateTime sScanDate = DateTime.MinValue;

                            // Passes hwPwd as read from the database, still encrypted. Only the
                            // hardware fields are stored; the service list, hardware key, OS name,
                            // scan date and status are discarded.
                            legacyQuery.GetServerInfo(TextBoxSystem.Text,
                                hwUser,
                                hwPwd,
                                out sOperatingSystem,
                                out sManufacturer,
                                out sModel,
                                out sProcessorBrand,
                                out sMemorySize,
                                out sCpuCount,
                                out invalidServiceList,
                                out sTempHardwareKey,
                                out sTempOSName,
                                out sScanDate,
                                out iStatus);

                            unit_aspnetFunctions.RevertToSelf();
                            // The legacy values are stored and the grid rebound, then the method
                            // returns without running the remaining WMI queries.
                            fUpdateMachineTable(sProcessorBrand, sOperatingSystem, sCpuCount, sMemorySize, sManufacturer, sModel);
                            BindData();
                            return;
                        }
                    }

                    // Manufacturer and model come from the same objects. A failure reading the
                    // model stores "Not Captured in Database" instead of stopping the method.
                    query = new ObjectQuery(StringDecoder.DecodeString(-1874470807));
                    searcher.Query = query;
                    // Before each new query, the server and credentials are set again, which also
                    // impersonates again through GetTestingCreds.
                    if (sTarget != System.Environment.MachineName.ToLower())
                    {
                        searcher.Scope.Path.Server = TextBoxSystem.Text;
                        GetTestingCreds(searcher, Session[domainKey].ToString());
                    }
                    foreach (ManagementObject moSystem in searcher.Get())
                    {
                        if (moSystem[StringDecoder.DecodeString(-1874470868)] != null)
                        {
                            sManufacturer = moSystem[StringDecoder.DecodeString(-1874470868)].ToString();
                        }

                        try
                        {
                            if (moSystem[StringDecoder.DecodeString(-1874470878)] != null)
                            {
                                sModel = moSystem[StringDecoder.DecodeString(-1874470878)].ToString();
                            }
                        }
                        catch { sModel = "Not Captured in Database"; }
                    }

                    query = new ObjectQuery(StringDecoder.DecodeString(-1874470893));
                    searcher.Query = query;
                    if (sTarget != System.Environment.MachineName.ToLower())
                    {
                        searcher.Scope.Path.Server = TextBoxSystem.Text;
                        GetTestingCreds(searcher, Session[domainKey].ToString());
                    }
                    foreach (ManagementObject moOs in searcher.Get())
                    {
                        if (moOs[StringDecoder.DecodeString(-1874470429)].ToString() != null)
                        {
                            sOperatingSystem = moOs[StringDecoder.DecodeString(-1874470429)].ToString();
                        }
                    }

                    // The CPU count is the number of distinct processor IDs. For example, four
                    // objects carrying two distinct IDs give "2". An object without an ID reuses
                    // the previous ID, so it adds nothing.
                    ArrayList processorList = new ArrayList();
                    query = new ObjectQuery(StringDecoder.DecodeString(-1874470442));
                    searcher.Query = query;
                    if (sTarget != System.Environment.MachineName.ToLower())
                    {
                        searcher.Scope.Path.Server = TextBoxSystem.Text;
                        GetTestingCreds(searcher, Session[domainKey].ToString());
                    }
                    foreach (ManagementObject moCpu in searcher.Get())
                    {
                        if (moCpu[StringDecoder.DecodeString(-1874470478)] != null)
                        {
                            sProcessorId = moCpu[StringDecoder.DecodeString(-1874470478)].ToString();
                        }
                        if (!processorList.Contains(sProcessorId)) { processorList.Add(sProcessorId); }
                    }
                    sCpuCount = processorList.Count.ToString();
                    // Impersonation ends after the processor query; for a remote target, the
                    // memory query impersonates again through GetTestingCreds.
                    unit_aspnetFunctions.RevertToSelf();

                    query = new ObjectQuery(StringDecoder.DecodeString(-1874470502));
                    searcher.Query = query;
                    if (sTarget != System.Environment.MachineName.ToLower())
                    {
                        searcher.Scope.Path.Server = TextBoxSystem.Text;
                        GetTestingCreds(searcher, Session[domainKey].ToString());
                    }
                    foreach (ManagementObject moMemory in searcher.Get())
                    {
                        // The division is integer division before conversion to double. For
                        // example, 2097151 / 1024 gives 2047, stored as "2047.00 MB". The last
                        // object returned sets the size.
                        double memSize = int.Parse(moMemory[StringDecoder.DecodeString(-1874470548)].ToString()) / 1024;
                        sMemorySize = memSize.ToString("F") + " MB";
                    }
                    unit_aspnetFunctions.RevertToSelf();

                    fUpdateMachineTable(sProcessorBrand, sOperatingSystem, sCpuCount, sMemorySize, sManufacturer, sModel);
                }
                catch (Exception ex)
                {
                    // The full exception text is wrapped in decoded prefix and suffix strings, and
                    // its newlines become "<br/>" for the alert. The return skips storing and
                    // rebinding.
                    ErrorQuery = StringDecoder.DecodeString(-1874470575) + ex.ToString() + StringDecoder.DecodeString(-1874470612);
                    ErrorQuery = ErrorQuery.ToString().Replace(System.Environment.NewLine, "<br/>");

                    unit_aspnetFunctions.RevertToSelf();
                    Alerts.Show(ErrorQuery);
                    return;
                }
            }
            else
            {
                // These are assigned only inside the try. The finally releases the session and
                // ends impersonation even when an enumeration throws; such an exception then
                // leaves the handler.
                string wProcessorBrand, wManufacturer, wModel, wOperatingSystem, wCpuCount, wMemorySize;
                try
                {
                    List<string> results = null;
                    // Every WS-Management enumeration uses this one resource URI and reuses the
                    // query strings of the WMI path, decoded from the same values.
                    string sResourceUri = StringDecoder.DecodeString(-1874470620);
                    string sQuery = StringDecoder.DecodeString(-1874470689);
                    wsMan.EnumerateStrings(99, out results, sQuery, sResourceUri, TextBoxSystem.Text.Trim());
                    // Only the first enumerated result is read; an empty list leaves the value empty,
                    // as on the WMI path.
                    wProcessorBrand = results.Count > 0 ? WsManSession.ExtractValue(results[0], StringDecoder.DecodeString(-1874471195)).ToString() : string.Empty;
                    results.Clear();

                    sQuery = StringDecoder.DecodeString(-1874470807);
                    wsMan.EnumerateStrings(99, out results, sQuery, sResourceUri, TextBoxSystem.Text.Trim());
                    // Manufacturer and model are both read from the first result of the same
                    // enumeration.
                    wManufacturer = results.Count > 0 ? WsManSession.ExtractValue(results[0], StringDecoder.DecodeString(-1874471214)).ToString() : string.Empty;
                    wModel = results.Count > 0 ? WsManSession.ExtractValue(results[0], StringDecoder.DecodeString(-1874471230)).ToString() : string.Empty;
                    results.Clear();

                    sQuery = StringDecoder.DecodeString(-1874470893);
                    wsMan.EnumerateStrings(99, out results, sQuery, sResourceUri, TextBoxSystem.Text.Trim());
                    wOperatingSystem = results.Count > 0 ? WsManSession.ExtractValue(results[0], StringDecoder.DecodeString(-1874471251)).ToString() : string.Empty;
                    results.Clear();

                    List<string> processorList = new List<string>();
                    sQuery = StringDecoder.DecodeString(-1874470442);
                    wsMan.EnumerateStrings(99, out results, sQuery, sResourceUri, TextBoxSystem.Text.Trim());
                    // Processor IDs are collected without repeats, so the count below counts
                    // distinct IDs, as on the WMI path.
                    foreach (string item in results)
                    {
                        string wProcessorId = WsManSession.ExtractValue(item, StringDecoder.DecodeString(-1874471251)).ToString();
                        if (!processorList.Contains(wProcessorId)) { processorList.Add(wProcessorId); }
                    }
                    wCpuCount = processorList.Count.ToString();
                    results.Clear();

                    sQuery = StringDecoder.DecodeString(-1874470502);
                    wsMan.EnumerateStrings(99, out results, sQuery, sResourceUri, TextBoxSystem.Text.Trim());
                    // Integer division, as on the WMI path: 2097151 / 1024 gives 2047, stored as
                    // "2047.00 MB". An empty list leaves the size empty.
                    wMemorySize = results.Count > 0 ? (int.Parse(WsManSession.ExtractValue(results[0], StringDecoder.DecodeString(-1874471262)).ToString()) / 1024).ToString("F") + " MB" : string.Empty;
                    results.Clear();
                }
                finally
                {
                    wsMan.Dispose();
                    unit_aspnetFunctions.RevertToSelf();
                }

                // Stored only after the finally has run, so values are written only when every
                // enumeration completed.
                fUpdateMachineTable(wProcessorBrand, wOperatingSystem, wCpuCount, wMemorySize, wManufacturer, wModel);
            }
            #endregion

            // Reached after a completed WMI or WS-Management path. The legacy and error paths
            // return before this point.
            BindData();
        }

        /// <summary>
        /// This method stores the hardware information collected for the entered system.
        /// </summary>
        /// <param name="processorBrand">A System.String that contains the processor description.</param>
        /// <param name="operatingSystem">A System.String that contains the operating system description.</param>
        /// <param name="cpuCount">A System.String that contains the number of processors located on the system.</param>
        /// <param name="memSize">A System.String that contains the amount of memory located on the system.</param>
        /// <param name="manufacturer">A System.String that contains the system manufacturer.</param>
        /// <param name="model">A System.String that contains the system model.</param>
        private void fUpdateMachineTable(string processorBrand, string operatingSystem, string cpuCount, string memSize, string manufacturer, string model)
        {
            // The UPDATE text and parameter names are decoded at runtime. The row is keyed on the
            // text box's system name, not on the grid selection.
            DatabaseAccess objDB = new DatabaseAccess(Application["connectAneDB"].ToString());
            objDB.UpdateCommand.CommandText = StringDecoder.DecodeString(-1874471295);
            objDB.UpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874470978), manufacturer);
            // "<br/>" is removed from the processor text before it is stored.
            objDB.UpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874470996), processorBrand.Replace("<br/>", string.Empty));
            objDB.UpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874471016), model);
            objDB.UpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874476003), TextBoxSystem.Text);
            objDB.UpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874471029), operatingSystem);
            objDB.UpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874471047), cpuCount);
            objDB.UpdateCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874471065), memSize);

            // Opens the connection only if the new DatabaseAccess left it closed.
            if (objDB.Connection.State == ConnectionState.Closed) { objDB.Connection.Open(); }

            int rows = objDB.UpdateCommand.ExecuteNonQuery();
            objDB.Connection.Close();
            // An alert is shown only when no row was affected. The caller still rebinds afterwards
            // on the paths that continue.
            if (rows < 1)
            {
                Alerts.Show("Database location can't be updated at this time");
                return;
            }
        }
        
        /// <summary>
        /// This method will save edits to administrative notes located in the database.
        /// </summary>
        /// <param name="sender">A System.Object that contains the event data.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected void ButtonEditAdministrativeNote_Click(object sender, System.EventArgs e)
        {
            // The note is saved against the key of the selected grid row; the system text box only
            // has to be non-empty.
            DatabaseAccess objDB;
            String id = string.Empty;

            if (TextBoxSystem.Text == string.Empty)
            {
                Alerts.Show("Please enter a device name to JagoDataYokRefresh.");
                return;
            }
            else
            {
                //Highlight the row color and get the ID
                GetSelectedID(ref id, false);        
            }

            //find out the maximum charcters allowed for note
            objDB = new DatabaseAccess(Application["connectAneDB"].ToString());
            // FillSchema reads only the column metadata, to learn the note column's declared
            // maximum length.
            SqlDataAdapter da = new SqlDataAdapter("select AdministrativeNote from tbl_administrative_note", objDB.Connection);//to find max length
            DataSet ds = new DataSet();
            ds.Locale = CultureInfo.InvariantCulture;
            da.FillSchema(ds, SchemaType.Source);
            Int32 notelength = ds.Tables[0].Columns[0].MaxLength;

            // A note at or over the limit is cut to one character less than the limit and still
            // saved. For example, with a limit of 500, a 500-character note is stored as 499
            // characters, and the alert reports the limit.
            if (TextBoxAdministrativeNote.Text.Length >= notelength)
            {
                TextBoxAdministrativeNote.Text = TextBoxAdministrativeNote.Text.Remove(notelength - 1);
                Alerts.Show(string.Format("Note has exceeded max allowable {0} characters.", notelength));
            }

            // Do the editing of administrative notes
            objDB.UpdateCommand.CommandText = "UPDATE tbl_administrative_note SET AdministrativeNote=@AdministrativeNote WHERE SystemName_Id = @Id";
            // Parameters are added to UpdateCommand on this newly created DatabaseAccess instance.
            objDB.UpdateCommand.Parameters.AddWithValue("@AdministrativeNote", TextBoxAdministrativeNote.Text);
            objDB.UpdateCommand.Parameters.AddWithValue("@Id", id);

            if (objDB.Connection.State == ConnectionState.Closed) { objDB.Connection.Open(); }

            int rows = objDB.UpdateCommand.ExecuteNonQuery();
            objDB.Connection.Close();
            // The grid is rebound even when nothing was updated.
            if (rows < 1)
            {
                Alerts.Show("Database location can't be updated at this time");
            }

            BindData();
        }

        /// <summary>
        /// This method deletes an administrative note.
        /// </summary>
        /// <param name="sender">A System.Object that contains the event data.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected void ButtonDeleteAdministrativeNote_Click(object sender, System.EventArgs e)
        {
            DatabaseAccess objDB;
            String id = string.Empty;

            if (TextBoxSystem.Text == string.Empty)
            {
                Alerts.Show("Please enter a device name to JagoDataYokRefresh.");
                return;
            }
            else
            {
                // The DELETE is keyed on the selected grid row's ID; the system text box only has
                // to be non-empty.
                objDB = new DatabaseAccess(Application["connectAneDB"].ToString());
                objDB.DeleteCommand.CommandText = "DELETE FROM tbl_administrative_note WHERE SystemName_Id = @Id";

                //Highlight the row color and get the ID
                GetSelectedID(ref id, true);

                objDB.DeleteCommand.Parameters.AddWithValue("@Id", id);
            }

            if (objDB.Connection.State == ConnectionState.Closed) { objDB.Connection.Open(); }

            int rows = objDB.DeleteCommand.ExecuteNonQuery();
            objDB.Connection.Close();
            if (rows < 1)
            {
                Alerts.Show("Record could not be deleted at this time.");
            }

            // Both text boxes are cleared, and with no selection, BindData does not fill them
            // again.
            TextBoxSystem.Text = string.Empty;
            TextBoxAdministrativeNote.Text = string.Empty;

            BindData();
        }

        /// <summary>
        /// The browser confirm returns false when cancelled, which stops the button's postback.
        /// </summary>
        protected void ButtonDeleteAdministrativeNote_PreRender(Object sender, EventArgs e)
        {
            ((Button)sender).Attributes.Add("onclick", "return confirm('Are you sure you want to delete this Administrative Note?');");
        }

        protected void DataGridAdmNotes_PreRender(Object sender, EventArgs e)
        {
            try
            {
                DataGrid grid = (DataGrid)sender;

                if (grid.AllowPaging)
                {
                    if (!grid.AutoGenerateColumns)
                    {
                        Table DataGridAdmNotesTable = (Table)grid.Controls[0];
                        if (grid.PagerStyle.Position == PagerPosition.Bottom || grid.PagerStyle.Position == PagerPosition.TopAndBottom)
                        {
                            DataGridAdmNotesTable.Rows[0].Cells[0].Attributes.Add("colspan", DataGridAdmNotesTable.Rows[1].Cells.Count.ToString());
                        }
                        if (grid.PagerStyle.Position == PagerPosition.Top || grid.PagerStyle.Position == PagerPosition.TopAndBottom)
                        {
                            DataGridAdmNotesTable.Rows[0].Cells[0].Attributes.Add("colspan", DataGridAdmNotesTable.Rows[1].Cells.Count.ToString());
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        protected void DataGridAdmNotes_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {            
            // Only data rows are checked; header, footer and pager items are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                
                Label HSID = e.Item.FindControl("URLLabel") as Label;
                string currentHSID = HSID.Text;
                if (HSID != null)
                {
                    if (currentHSID.Contains(Application["CYVATRO.NETURL"].ToString()))
                    {
                    }
                    else if (currentHSID.Contains("http://"))
                    {
                        HSID.ForeColor = Color.Red;
                        HSID.ToolTip = string.Format("{0} does not contain '{1}' in the LOCATION column.  Administrative note Modifications may not work.", HSID.Text, Application["CYVATRO.NETURL"].ToString());
                    }
                }

            }

        }

        /// <summary>
        /// This method allows an administrator to select a system to find its corresponding administrative note from a drop down list.
        /// </summary>
        /// <param name="sender">A System.Object that contains the event data.</param>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected void DropDownListSystems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 0 is the "Select device" placeholder.
            if (DropDownListSystems.SelectedIndex == 0) { return; }

            // Items were added by text only, so SelectedValue is the system name.
            string selSystemName = DropDownListSystems.SelectedValue;

            // The table is reloaded before the search so the row index matches what the grid will
            // show.
            BindData();

            DataSet admNotes = DataSetAdministrativeNotes;
            Int32 DataRowIndex = -1;

            // Case-insensitive invariant comparison; the first matching row wins.
            for (Int32 i = 0; i < admNotes.Tables["AdministrativeNotesDataTable"].Rows.Count; i++)
            {
                if (admNotes.Tables["AdministrativeNotesDataTable"].Rows[i]["System Name"].ToString().ToLower(CultureInfo.InvariantCulture) == selSystemName.ToLower(CultureInfo.InvariantCulture))
                {
                    DataRowIndex = i;
                    break;
                }
            }
            // A name missing from the reloaded table gives an alert, and the grid stays on its
            // current page.
            if (DataRowIndex == -1)
            {
                Alerts.Show(string.Format("{0} is not in the administrative notes",selSystemName));
                return;
            }

            // Integer division gives the page. For example, row 37 with 15 rows per page is on
            // page 2, the third page.
            Int32 pageIndex = DataRowIndex / DataGridAdmNotes.PageSize;

            // Session.Add replaces an existing "page" entry. It stores an int here, which BindData
            // reads back through ToString.
            Session.Add("page", pageIndex);
            // Rebinds so the grid shows the page that holds the row.
            BindData();
            
            // The row's position within its page. For example, row 37 gives 37 % 15 = 7.
            DataGridAdmNotes.SelectedIndex = DataRowIndex%DataGridAdmNotes.PageSize;
            DataGridItem dgi = DataGridAdmNotes.SelectedItem;
            // Fills the text boxes, checks the row's radio button and selects the name in the
            // drop-down.
            PopulateEditingTxtboxes(dgi);

        }
	}//end of class
}//end of namespace
