/*
 * Lists service configuration records from the database in a paged grid and lets the user edit,
 * insert and delete them. Page_Load checks the session's auth flag, then on the first request
 * fills the grid through DataGridServicesConfig_Display and lists every loaded system name in a
 * drop-down. Choosing a row by radio button, by drop-down or after an insert copies that row's
 * labels into the edit text boxes and time drop-downs through GetDataGridSelectedIndexDetail. The
 * edit, insert and delete handlers read those controls back and run parameterized SQL. The grid
 * page lives in Session["CurrentPage"], which each rebind reads, so handlers store the page there
 * before calling the display method.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using HitWaitControl;
using System.Management;
using System.Globalization;

namespace cyvatro.net
{
    /// <summary>
    /// Grid state carries over between postbacks through view state and the session. The grid's
    /// SelectedIndex counts rows on the current page only, not rows in the whole table.
    /// </summary>
    public class TWebFormServicesConfiguration : System.Web.UI.Page
    {
        protected HtmlForm FormWebServicesConfiguration;
        protected WebUserControlMainTop UserControl1;
        protected Label LabelModule;
        protected Panel PanelURL;
        protected Button ButtonEditAdministrativeNote;
        protected Button ButtonDeleteAdministrativeNote;
        protected Button ButtonInsert;
        protected Label LabelSystem;
        protected TextBox TextBoxSystem;
        protected Label LabelNote;
        protected TextBox TextBoxAdministrativeNote;
        protected Label LabelContacts;
        protected TextBox TextBoxContacts;
        protected Label LabelServers;
        protected TextBox TextBoxServers;
        protected Label LabelComponents;
        protected TextBox TextBoxComponents;
        protected Label LabelMaintenance;
        protected DropDownList DropDownListDays;
        protected DropDownList DropDownListTimeFrom;
        protected Label LabelToTime;
        protected DropDownList DropDownListTimeTo;
        protected Label LabelEMail;
        protected TextBox TextBoxEMail;
        protected HitWaitBox HitWaitBox1;
        /// <summary>
        /// Bound to the ServicesConfig table with 15 rows per page. Each row template must hold the
        /// radio button and Label controls that are looked up by ID below.
        /// </summary>
        protected DataGrid DataGridServicesConfig;
        protected System.Web.UI.WebControls.Image ImageHelp;
        protected Panel PanelSelectService;
        /// <summary>
        /// Index 0 is a placeholder entry, and the entries that follow are system names in table
        /// order.
        /// </summary>
        protected DropDownList DropDownListSystems;
        protected Panel Panel1;
        /// <summary>
        /// Built in code and refilled from the database on each display, so it holds no rows across
        /// requests.
        /// </summary>
        protected DataSet DataSetServicesConfig;
        protected DataTable DataTable1;
        protected DataColumn DataColumn1;
        protected DataColumn DataColumn2;
        protected DataColumn DataColumn3;
        protected DataColumn DataColumn4;
        protected DataColumn DataColumn5;
        protected DataColumn DataColumn6;
        protected DataColumn DataColumn7;
        protected Panel Panel2;

        /// <summary>
        /// Builds the dataset with one table named ServicesConfig and seven columns, and attaches
        /// the grid's ItemCreated and PageIndexChanged handlers. BeginInit and EndInit bracket the
        /// setup so the property changes are applied as one initialization.
        /// </summary>
        private void InitializeComponent()
        {
            DataSetServicesConfig = new DataSet();
            DataSetServicesConfig.Locale = CultureInfo.InvariantCulture;
            DataTable1 = new DataTable();
            DataTable1.Locale = CultureInfo.InvariantCulture;
            DataColumn1 = new DataColumn();
            DataColumn2 = new DataColumn();
            DataColumn3 = new DataColumn();
            DataColumn4 = new DataColumn();
            DataColumn5 = new DataColumn();
            DataColumn6 = new DataColumn();
            DataColumn7 = new DataColumn();
            ((System.ComponentModel.ISupportInitialize)DataSetServicesConfig).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DataTable1).BeginInit();
            DataGridServicesConfig.ItemCreated += new DataGridItemEventHandler(DataGridServicesConfig_ItemCreated);
            DataGridServicesConfig.PageIndexChanged += new DataGridPageChangedEventHandler(DataGridServicesConfig_PageIndexChanged);
            DataSetServicesConfig.DataSetName = StringDecoder.DecodeString(-1874469107);
            DataSetServicesConfig.Locale = new CultureInfo("n" + StringDecoder.DecodeString(-1874469634));
            DataSetServicesConfig.Tables.Add(DataTable1);
            DataTable1.Columns.Add(DataColumn1);
            DataTable1.Columns.Add(DataColumn2);
            DataTable1.Columns.Add(DataColumn3);
            DataTable1.Columns.Add(DataColumn4);
            DataTable1.Columns.Add(DataColumn5);
            DataTable1.Columns.Add(DataColumn6);
            DataTable1.Columns.Add(DataColumn7);
            DataTable1.TableName = "ServicesConfig";
            DataColumn1.ColumnName = StringDecoder.DecodeString(-1874504309);
            DataColumn2.ColumnName = StringDecoder.DecodeString(-1874466966);
            DataColumn3.ColumnName = StringDecoder.DecodeString(-1874472667);
            DataColumn4.ColumnName = StringDecoder.DecodeString(-1874481409);
            DataColumn7.ColumnName = StringDecoder.DecodeString(-1874481973);
            ((System.ComponentModel.ISupportInitialize)DataSetServicesConfig).EndInit();
            ((System.ComponentModel.ISupportInitialize)DataTable1).EndInit();
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the grid handlers are attached before the
        /// page raises its later events.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (!DesignMode)
            {
                InitializeComponent();
                base.OnInit(e);
            }
        }

        /// <summary>
        /// Both branches leave Session[name] equal to value, whether or not the key was present
        /// before.
        /// </summary>
        private void SetSessionVar(string name, string value)
        {
            if (Session[name] == null)
                Session.Add(name, value);
            else
                Session[name] = value;
        }

        /// <summary>
        /// On a postback only the auth check and the style sheet script run here, because grid and
        /// drop-down state come back from view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Text.StringBuilder sbuilder = new System.Text.StringBuilder();

            // The comparison ignores case, so "false" or "False" also sends the user to the
            // sign-in page.
            if (Session["authflag"].ToString().ToUpper(CultureInfo.InvariantCulture) == "FALSE") { Response.Redirect("TWebFormAuthenticate.aspx"); }

            //change style sheet
            unit_aspnetFunctions.ChangeStyleSheet(ref sbuilder, unit_aspnetFunctions.GetApplicationSetting("StyleSheet"));
            // The script is registered under the key "startup", so a second registration with the
            // same type and key in this request would be ignored.
            ClientScript.RegisterStartupScript(this.GetType(), "startup", sbuilder.ToString());

            if (IsPostBack == false)
            {
                // The page defaults to 0 only when nothing is stored, so a page chosen earlier in
                // the session comes back.
                if (Session["CurrentPage"] == null)
                    SetSessionVar("CurrentPage", "0");
                DataGridServicesConfig_Display();

                // The placeholder goes in at index 0. DropDownListSystems_SelectedIndexChanged
                // treats index 0 as no choice.
                DropDownListSystems.Items.Clear();
                DropDownListSystems.Items.Add("Select a system..");

                // DataGridServicesConfig_Display has just set DataSource to the ServicesConfig
                // table, so the cast holds and the whole table is reached, not only the visible
                // page.
                DataSet ds = ((DataTable)DataGridServicesConfig.DataSource).DataSet;
                foreach (DataRow dr in ds.Tables["ServicesConfig"].Rows)
                {
                    DropDownListSystems.Items.Add(dr["SystemName"].ToString());
                }
                return;
            }
        }

        /// <summary>
        /// Radio buttons in separate grid rows sit in separate naming containers, so the browser
        /// does not group them. This handler clears every row's button and checks only the one
        /// whose ClientID matches the sender. The counter i is page-relative, so picking the third
        /// row on any page sets SelectedIndex to 2.
        /// </summary>
        protected void RowSelectChanged(object sender, EventArgs e)
        {
            String strid = string.Empty;
            RadioButton rd = (RadioButton)sender;
            strid = rd.ClientID;
            int i = -1;
            foreach (DataGridItem dgItem in DataGridServicesConfig.Items)
            {
                rd = dgItem.FindControl("RadioButtonServiceRow") as RadioButton;
                i++;
                rd.Checked = false;
                if (strid == rd.ClientID)
                {
                    rd.Checked = true;
                    GetDataGridSelectedIndexDetail(dgItem);
                    DataGridServicesConfig.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Copies one grid row into the edit controls. The row must contain Labels with each ID
        /// used here, or the cast or the Text read fails.
        /// </summary>
        private void GetDataGridSelectedIndexDetail(DataGridItem dgItem)
        {
            //update the admin note controls with this selected values
            TextBoxSystem.Text = ((Label)dgItem.FindControl("LabelServiceName")).Text.Trim();
            TextBoxAdministrativeNote.Text = ((Label)dgItem.FindControl("LabelAdministrativeNote_")).Text.Trim();
            TextBoxComponents.Text = ((Label)dgItem.FindControl("LabelAdmNoteComponents_")).Text.Trim();
            TextBoxServers.Text = ((Label)dgItem.FindControl("LabelAdminNoteServers_")).Text.Trim();
            TextBoxContacts.Text = ((Label)dgItem.FindControl("LabelAdministrativeContacts_")).Text.Trim();
            TextBoxEMail.Text = ((Label)dgItem.FindControl("LabelAdministrativeContEMail_")).Text.Trim();

            // FindByText returns null when the text is missing, and IndexOf(null) gives -1, which
            // clears the drop-down selection.
            ListItem selectedsystem = DropDownListSystems.Items.FindByText(TextBoxSystem.Text);
            DropDownListSystems.SelectedIndex = DropDownListSystems.Items.IndexOf(selectedsystem);

            ListItem d = DropDownListDays.Items.FindByText(((Label)dgItem.FindControl("LabelMaintenancePeriod_")).Text.Trim());
            DropDownListDays.SelectedIndex = DropDownListDays.Items.IndexOf(d);

            String time = ((Label)dgItem.FindControl("LabelMaintenanceTime_")).Text.Trim();

            // Stored times look like "9-17". Here fromTime becomes "9:00", which is shorter than 5
            // characters and is padded to "09:00". toTime becomes "17:00" and stays as it is.
            // These padded texts must match the drop-down entries exactly.
            if (time.Contains("-"))      //if the period is not all day e.g 12-14
            {
                String fromTime = time.Substring(0, time.IndexOf("-")) + ":00";
                if (fromTime.Length < 5)
                    fromTime = "0" + fromTime;
                ListItem f = DropDownListTimeFrom.Items.FindByText(fromTime);
                DropDownListTimeFrom.SelectedIndex = DropDownListTimeFrom.Items.IndexOf(f);
                String toTime = time.Substring(time.IndexOf("-")+1) + ":00";
                if (toTime.Length < 5)
                    toTime = "0" + toTime;
                ListItem t = DropDownListTimeTo.Items.FindByText(toTime);
                DropDownListTimeTo.SelectedIndex = DropDownListTimeTo.Items.IndexOf(t);
            }
            else
            {
                // A time with no dash is the whole-day value. Edit and insert treat index 0 of the
                // from-list as that value.
                DropDownListTimeFrom.SelectedIndex = 0;
                DropDownListTimeTo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sets Visible only when the browser name is not ANDROID in any letter case. For those
        /// browsers the call leaves the control unchanged.
        /// </summary>
        public void SetVisible(WebControl Control, bool Visible)
        {
            if (Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture) != "ANDROID")
            {
                    Control.Visible = Visible;
            }
        }
        
        //Renders a paging label in ItemStyle Mode:NextPreAndRecordCount
        protected void DataGridServicesConfig_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Only the pager row gets a label. For other item types this handler does nothing.
            if (e.Item.ItemType == ListItemType.Pager)
            {
                // The page index is zero-based, so add one for display. For example,
                // CurrentPageIndex 1 with PageCount 4 gives "You are on Page 2 of 4".
                int currentPage = DataGridServicesConfig.CurrentPageIndex + 1;

                TableCell pagerLocation;
                Label pagerLabel;

                //Find our custom label, there are none the first time we render a Pager ListItem
                pagerLabel = ((Label)e.Item.FindControl("PagerLabel"));
                // The pager row's first cell holds the page links, and the label is appended after
                // them.
                pagerLocation = e.Item.Cells[0];

                //If the label doesn't exist then create it
                if (pagerLabel == null)
                {
                    // The label is created only when FindControl finds none in this item, so one
                    // pager row gets at most one label.
                    pagerLabel = new Label();
                    pagerLabel.ID = "PagerLabel";
                    pagerLabel.Font.Size = FontUnit.XXSmall;
                    pagerLabel.Font.Name = "Verdana";

                    //Set the text for the pager label
                    pagerLabel.Text = "You are on Page " + currentPage.ToString() + " of " +
                    DataGridServicesConfig.PageCount.ToString();

                    if (pagerLocation != null) { pagerLocation.Controls.Add(pagerLabel);}
                }
            }
        }

        //Get ID of grid row to delete the act on specific grid item
        protected void GetSelectedID(ref string id, bool Delete)
        {
            // Walks the visible rows and stops at the page-relative SelectedIndex. The id stays as
            // passed in, which is empty from both callers, when no row is selected or the row has
            // no radio button.
            int index = -1;
            foreach (DataGridItem i in DataGridServicesConfig.Items)
            {
                RadioButton rd = i.FindControl("RadioButtonServiceRow") as RadioButton;
                index++;

                if (index == DataGridServicesConfig.SelectedIndex)
                {
                    if (rd != null)
                    {
                        id = ((Label)i.FindControl("LabelID")).Text;
                        rd.Checked = true;

                        // For a delete, the selection is dropped so the next display does not
                        // refill the edit boxes from whichever row moves into that position.
                        if (Delete == true)
                        {
                            DataGridServicesConfig.SelectedIndex = -1;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the whole table, binds the stored page, and then restores the selected row into
        /// the edit controls.
        /// </summary>
        private void DataGridServicesConfig_Display()
        {
            ImageHelp.ToolTip = string.Empty;
            // The decoded message goes to Alerts.LogError on every display.
            string message = StringDecoder.DecodeString(-1874505026);
            Alerts.LogError(message);
            // Each call opens a new data access helper from the connection string stored in
            // application state.
            DataAccess DBConnectionHelperObject = new DataAccess(Application["MyConnectionString"].ToString());
            // Clearing first keeps Fill from adding the rows again next to those already in the
            // table.
            DataSetServicesConfig.Tables["ServicesConfig"].Clear();
            DBConnectionHelperObject.cDataAdapterHelper.Fill(DataSetServicesConfig, "ServicesConfig");
            DataGridServicesConfig.PageSize = 15;
            DataGridServicesConfig.DataSource = DataSetServicesConfig.Tables["ServicesConfig"];
            try
            {
                // This throws when the session value is missing or not a number. DataBind also
                // rejects a page index past the last page, for example page 2 after a delete
                // leaves 30 rows at 15 per page. The catch falls back to page 0 but leaves the
                // session value as it was.
                DataGridServicesConfig.CurrentPageIndex = int.Parse(Session["CurrentPage"].ToString());
                DataGridServicesConfig.DataBind();
            }
            catch
            {
                DataGridServicesConfig.CurrentPageIndex = 0;
                DataGridServicesConfig.DataBind();
            }

            try
            {
                // SelectedItem is null when SelectedIndex is -1, and then the edit controls keep
                // their current text.
                DataGridItem selectedItem = DataGridServicesConfig.SelectedItem;
                if (selectedItem != null)
                {
                    RadioButton rd = (RadioButton)selectedItem.FindControl("RadioButtonServiceRow");
                    rd.Checked = true;
                    GetDataGridSelectedIndexDetail(selectedItem);
                }
            }
            catch
            {
                // If restoring the selection throws, the first row on the page is selected and
                // shown instead.
                DataGridServicesConfig.SelectedIndex = 0;
                DataGridItem firstItem = DataGridServicesConfig.SelectedItem;
                if (firstItem != null)
                {
                    RadioButton rd = (RadioButton)firstItem.FindControl("RadioButtonServiceRow");
                    rd.Checked = true;
                    GetDataGridSelectedIndexDetail(firstItem);
                }
            }
        }

        protected void DataGridServicesConfig_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            //edit the current page index and the new page index
            DataGridServicesConfig.EditItemIndex = -1;
            DataGridServicesConfig.CurrentPageIndex = e.NewPageIndex;
            // The page is stored in the session because DataGridServicesConfig_Display takes the
            // page index from there, not from the grid.
            SetSessionVar("CurrentPage", e.NewPageIndex.ToString());

            //update datagrid with the new grid data
            DataGridServicesConfig_Display();
        }

        protected void ButtonAutoUpdate_Click(object sender, EventArgs e)
        { }  

        /// <summary>
        /// Validates the form, then updates the selected row by its ID and rebinds the grid.
        /// </summary>
        protected void ButtonEditAdministrativeNote_Click(object sender, EventArgs e)
        {
            DataAccess DBConnectionHelperObject;

            if (TextBoxSystem.Text == string.Empty)
            {
                Alerts.Show("Service system cannot be empty!");
                return;
            }

            if (TextBoxComponents.Text == string.Empty)
            {
                Alerts.Show("Service Components is mandatory!");
                return;
            }

            // Equal start and end times are rejected, for example 10:00 to 10:00, unless both are
            // "00:00". The operator & evaluates both sides, and on these bools the result matches
            // &&.
            if (DropDownListTimeFrom.SelectedValue == DropDownListTimeTo.SelectedValue &
                DropDownListTimeFrom.SelectedValue != "00:00")
            {
                Alerts.Show("Start time must not be equal to end time!");
                return;
            }

            //get ID
            string id = string.Empty;
            // When no row is selected the id stays empty. The UPDATE then matches nothing and the
            // failure message below appears.
            GetSelectedID(ref id, false);
            DBConnectionHelperObject = new DataAccess(Application["MyConnectionString"].ToString());

            DBConnectionHelperObject.cCommandHelper.CommandText = "UPDATE ServicesConfig SET SystemName = @SystemName,"
                                                                    + "AdministrativeNote_ = @AdministrativeNote, "
                                                                    + "AdmNoteComponents_ = @AdmNoteComponents,"
                                                                    + "AdminNoteServers_= @AdminNoteServers,"
                                                                    + "AdministrativeContacts_= @AdministrativeContacts,"
                                                                    + "AdministrativeContEMail_= @AdministrativeContEMail,"
                                                                    + "MaintenancePeriod_=@MaintenancePeriod,"
                                                                    + "MaintenanceTime_=@MaintenanceTime"
                                                                + " WHERE ID=@IDValue";

            // Parameters are added in the same order as their placeholders in the SQL text. This
            // matters for providers that bind by position, such as OleDb.
            DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@SystemName", TextBoxSystem.Text);
            DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@AdministrativeNote", TextBoxAdministrativeNote.Text);
            DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@AdmNoteComponents", TextBoxComponents.Text);
            DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@AdminNoteServers", TextBoxServers.Text);
            DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@AdministrativeContacts", TextBoxContacts.Text);
            DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@AdministrativeContEMail", TextBoxEMail.Text);
            DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@MaintenancePeriod", DropDownListDays.SelectedValue);

            string timefrom = DropDownListTimeFrom.SelectedValue;
            string timeto = DropDownListTimeTo.SelectedValue;
            // Index 0 stores the drop-down value unchanged. Otherwise "09:00" and "17:00" become 9
            // and 17 and are stored as "9-17". int.Parse drops the leading zero, and
            // GetDataGridSelectedIndexDetail pads it back.
            if (DropDownListTimeFrom.SelectedIndex != 0)
            {
                int intFrom = int.Parse(timefrom.Substring(0, timefrom.IndexOf(":")));
                int intTo = int.Parse(timeto.Substring(0, timeto.IndexOf(":")));
                DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@MaintenanceTime", intFrom + "-" + intTo);
            }
            else
                DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@MaintenanceTime", timefrom);            

            DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@IDValue", id);
            
            
            // The connection is opened only if it is closed, so a helper that is already open is
            // reused as it is.
            if (DBConnectionHelperObject.Connection.State == ConnectionState.Closed)
                DBConnectionHelperObject.Connection.Open();
            
            int rows = DBConnectionHelperObject.cCommandHelper.ExecuteNonQuery();
            DBConnectionHelperObject.Connection.Close();
            // A result of zero rows, for example when the record was deleted in the meantime,
            // shows a message. The grid is still refreshed.
            if (rows < 1)
            {
                Alerts.Show("Database update fails. Please contact administrator");
            }
            DataGridServicesConfig_Display();
        }
     
        /// <summary>
        /// Deletes the row selected in the grid, clears part of the edit form and rebinds the grid.
        /// </summary>
        protected void ButtonDeleteAdministrativeNote_Click(object sender, EventArgs e)
        {
            DataAccess DBConnectionHelperObject;

            if (TextBoxSystem.Text == string.Empty)
            {
                Alerts.Show("Service system cannot be empty!");
                return;
            }

            DBConnectionHelperObject = new DataAccess(Application["MyConnectionString"].ToString());

            DBConnectionHelperObject.cCommandDeleteHelper.CommandText = "DELETE FROM ServicesConfig WHERE ID = @IDvalue";

            string id = string.Empty;
            // Delete is true here, so GetSelectedID also resets SelectedIndex to -1 after it reads
            // the id.
            GetSelectedID(ref id, true);
            DBConnectionHelperObject.cCommandDeleteHelper.Parameters.AddWithValue("@IDvalue", id);

            if (DBConnectionHelperObject.Connection.State == ConnectionState.Closed)
                DBConnectionHelperObject.Connection.Open();

            int rows = DBConnectionHelperObject.cCommandDeleteHelper.ExecuteNonQuery();
            DBConnectionHelperObject.Connection.Close();
            if (rows < 1)
            {
                Alerts.Show("An error was encountered while attempting to delete the grid item!");
            }

            // SelectedIndex is now -1, so the display call below finds no SelectedItem and leaves
            // these boxes empty instead of refilling them.
            TextBoxSystem.Text = string.Empty;
            TextBoxAdministrativeNote.Text = string.Empty;
            TextBoxComponents.Text = string.Empty;
            TextBoxServers.Text = string.Empty;
            DataGridServicesConfig_Display();
        }

        /// <summary>
        /// The client-side confirm returns false when the user cancels, which stops the button's
        /// postback.
        /// </summary>
        protected void ButtonDeleteAdministrativeNote_PreRender(object sender, EventArgs e)
        {
            //display delete confirmation
            ((Button)sender).Attributes.Add("onClick", "Javascript:return confirm('Are you sure you want to delete this record?'); ;");   
        }

        //Set attributes for datagrid pager
        protected void DataGridServicesConfig_PreRender(object sender, System.EventArgs e)
        {
            // Widens the pager cell so it spans as many columns as the second table row has. Any
            // exception, such as a table with fewer than two rows, is swallowed and the grid
            // renders unchanged.
            try
            {
                DataGrid grd = (DataGrid)sender;
                if (grd.AllowPaging && !grd.AutoGenerateColumns)
                {
                    Table pagerTable;

                    // A paged DataGrid renders as a single Table, which is its first child
                    // control.
                    pagerTable = (Table)grd.Controls[0];

                    if (grd.PagerStyle.Position == PagerPosition.Bottom || grd.PagerStyle.Position == PagerPosition.TopAndBottom)
                    {
                        pagerTable.Rows[0].Cells[0].Attributes.Add("ColSpan", pagerTable.Rows[1].Cells.Count.ToString());
                    }
                    if (grd.PagerStyle.Position == PagerPosition.Top || grd.PagerStyle.Position == PagerPosition.TopAndBottom)
                    {
                        pagerTable.Rows[0].Cells[0].Attributes.Add("ColSpan", pagerTable.Rows[1].Cells.Count.ToString());
                    }
                }

            }
            catch (Exception) { } 
               
        }

        protected void DataGridServicesConfig_ItemDataBound(object sender, DataGridItemEventArgs e)
        {            
        }

        protected void DropDownListSystems_SelectedIndexChanged(object sender, EventArgs e)
        {            
            // Index 0 is the placeholder, so choosing it changes nothing.
            if (DropDownListSystems.SelectedIndex == 0)
                return;

            string SelectedSystem = DropDownListSystems.SelectedValue;      //selected system name

            //Repopulate the grid with all records
            DataGridServicesConfig_Display();

            DataSet ds = ((DataTable)DataGridServicesConfig.DataSource).DataSet;
            int itemIndex = -1;
            // The search ignores case and stops at the first matching SystemName, so with
            // duplicate names the earliest row wins.
            for (int r = 0; r < ds.Tables["ServicesConfig"].Rows.Count; r++)
            {
                //find the item index that matches the selected system
                if (ds.Tables["ServicesConfig"].Rows[r]["SystemName"].ToString().ToLower(CultureInfo.InvariantCulture)
                    == SelectedSystem.ToLower(CultureInfo.InvariantCulture))
                {
                    itemIndex = r;
                    break;
                }
            }

            if(itemIndex == -1)
            {
                Alerts.Show(String.Format("System'{0}' was not found in the grid configuration", SelectedSystem));
                return;
            }

            // Page and row come from the table position. For example, with PageSize 15, itemIndex
            // 32 gives page 2 and row 32 % 15 = 2 on that page.
            int pageIndex = itemIndex / DataGridServicesConfig.PageSize;

            // Session.Add replaces an existing key, and the int it stores is later turned back
            // with ToString and int.Parse.
            Session.Add("CurrentPage", pageIndex);

            // Binds the page that holds the found row before the page-relative index is set below.
            DataGridServicesConfig_Display();

            DataGridServicesConfig.SelectedIndex = itemIndex % DataGridServicesConfig.PageSize;

            //Get detail for the NEWLY selected grid 
            DataGridItem myDataGridItem = DataGridServicesConfig.SelectedItem;
            // SelectedItem is the row at that index on the newly bound page.
            GetDataGridSelectedIndexDetail(myDataGridItem);

        }
        
        protected void DataGridAdmNotes_ItemCreated(object sender, DataGridItemEventArgs e)
        {
        }

        protected void ButtonSystemInfo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Inserts a record from the form and then pages through the grid to select the row whose
        /// system name matches.
        /// </summary>
        protected void ButtonInsert_Click(object sender, EventArgs e)
        {
            bool itemexists = false;
            int page = 0;

            // Only the system name is required here. Other empty fields are stored as empty
            // strings.
            if (TextBoxSystem.Text == string.Empty)
            {
                Alerts.Show("Service system cannot be empty!");
                return;
            }

            DataAccess DBConnectionHelperObject;

            DBConnectionHelperObject = new DataAccess(Application["MyConnectionString"].ToString());
            DBConnectionHelperObject.cCommandHelper.CommandText = "insert into ServicesConfig (SystemName"
                + ", AdministrativeNote_"
                + ", AdmNoteComponents_"
                + ", AdminNoteServers_"
                + ", AdministrativeContacts_"
                + ", AdministrativeContEMail_"
                + ", MaintenanceTime_"
                + ", MaintenancePeriod_"
                + ") values (@SystemValue, @AdmNoteValue, @AdmNoteComponentsValue, @AdminNoteServersValue"
                + ", @ContactsValue, @EMailValue, @TimeValue, @DayValue"
                + ")";

            DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@SystemValue", TextBoxSystem.Text);
            // Building the time value can throw if a drop-down value has no digits before its
            // colon. The catch shows a message and returns before any connection is opened.
            try
            {
                DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@AdmNoteValue", TextBoxAdministrativeNote.Text);
                DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@AdmNoteComponentsValue", TextBoxComponents.Text);
                DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@AdminNoteServersValue", TextBoxServers.Text);
                DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@ContactsValue", TextBoxContacts.Text);
                DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@EMailValue", TextBoxEMail.Text);
                // The maintenance time is stored as the edit stores it: "9-17", or the all-day
                // value as it is.
                string timefrom = DropDownListTimeFrom.SelectedValue;
                string timeto = DropDownListTimeTo.SelectedValue;
                DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@TimeValue", DropDownListTimeFrom.SelectedIndex != 0
                    ? int.Parse(timefrom.Substring(0, timefrom.IndexOf(":"))) + "-" + int.Parse(timeto.Substring(0, timeto.IndexOf(":")))
                    : timefrom);
                DBConnectionHelperObject.cCommandHelper.Parameters.AddWithValue("@DayValue", DropDownListDays.SelectedValue);
            }
            catch
            {
                Alerts.Show("System insert exception. Please contact administrator.");                
                return;
            }
                                    
            if (DBConnectionHelperObject.Connection.State == ConnectionState.Closed)
                DBConnectionHelperObject.Connection.Open();
            try
            {
                // A result below 1 means nothing was inserted. Only a successful insert goes on to
                // the search for the new row.
                if (DBConnectionHelperObject.cCommandHelper.ExecuteNonQuery() < 1)
                {
                    Alerts.Show("System insert exception. Please contact administrator.");
                }
                else
                {
                    DataGridServicesConfig.SelectedIndex = -1;

                    page = 0;

                    // Starting at page 0, each pass stores the page in the session, rebinds, and
                    // checks that page's rows. The loop ends after the first match or after the
                    // last page. PageCount is read again each pass, so it follows the latest bind.
                    while (page < DataGridServicesConfig.PageCount)
                    {
                        if (itemexists == true)
                            break;
                        Session.Add("CurrentPage", page);
                        DataGridServicesConfig_Display();
                        foreach (DataGridItem dgItem in DataGridServicesConfig.Items)
                        {
                            Label lblSystem = dgItem.FindControl("LabelServiceName") as Label;
                            // The match compares trimmed texts with case, so with duplicate system
                            // names the first one found on the earliest page is selected, which is
                            // not always the new row.
                            if (lblSystem.Text.Trim() == TextBoxSystem.Text.Trim())
                            {
                                // ItemIndex counts rows on the current page, which matches how
                                // SelectedIndex is used throughout this page.
                                DataGridServicesConfig.SelectedIndex = dgItem.ItemIndex;
                                RadioButton rd = (RadioButton)dgItem.FindControl("RadioButtonServiceRow");
                                rd.Checked = true;
                                itemexists = true;
                                break;
                            }
                        }
                        ++page;
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception text is added to the shown message.
                Alerts.Show("System insert exception. Please contact administrator." + ex.Message);
            }
            finally
            {
                // The connection is closed whether the insert and search succeed or throw. The
                // earlier return happens before the connection is opened.
                DBConnectionHelperObject.Connection.Close();
            }
        }
    }
}
