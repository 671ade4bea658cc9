/*
 * Admin page that lists stored user settings rows in a paged grid and lets an administrator
 * insert, update or delete them. Each row ties a username and role to a comma-separated list of
 * either systems (hostnames) or modules. Page_Load checks the session admin flag, then on the
 * first request GetData fills and binds the grid and GetUsersWithSettings builds the username
 * drop-down from that same bound table. Choosing a row by radio button, by drop-down or after an
 * insert runs through FillFormFields or RowSelectChanged, which copy the row's labels into the
 * form and call FillListBoxes to split the saved list between an available and a selected list
 * box. The save handlers join the selected list box back into one string, write it with
 * parameterized SQL and rebind, with the grid page carried across requests in
 * Session["lastindex"], which GetData reads on every bind.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Globalization;

namespace cyvatro.net
{
    /// <summary>
    /// The mode is held by two radio buttons: system mode stores Custom "1" with a hostname list,
    /// module mode stores Custom "2" with a module-name list, and the two panels and list-box pairs
    /// follow that choice.
    /// </summary>
    public class TWebFormUserSettings : System.Web.UI.Page
    {
        protected WebUserControlMainTop UserControl1;
        protected System.Web.UI.WebControls.Panel PanelUserSettings;
        protected System.Web.UI.WebControls.Button ButtonEditUserSettings;
        protected System.Web.UI.WebControls.Button ButtonDeleteUserSettings;
        protected System.Web.UI.WebControls.Button ButtonInsertUserSettings;
        protected System.Web.UI.WebControls.Label LabelFilter;
        protected System.Web.UI.WebControls.TextBox TextBoxUsername;
        protected System.Web.UI.WebControls.Label LabelUserrole;
        protected System.Web.UI.WebControls.DropDownList DropDownListUserrole;
        protected System.Web.UI.WebControls.RadioButton RadioButtonSelectBasedOnSystem;
        protected System.Web.UI.WebControls.RadioButton RadioButtonSelectBasedOnModule;
        protected System.Web.UI.WebControls.Label LabelDescription;
        protected System.Web.UI.WebControls.Panel PanelModules;
        protected System.Web.UI.WebControls.Label LabelModules;
        protected System.Web.UI.WebControls.Label LabelSelected;
        protected System.Web.UI.WebControls.ListBox ListBoxModules;
        protected System.Web.UI.WebControls.ListBox ListBoxSelectedModules;
        protected System.Web.UI.WebControls.Button ButtonAddOne;
        protected System.Web.UI.WebControls.Button ButtonAddAll;
        protected System.Web.UI.WebControls.Button ButtonRemoveOne;
        protected System.Web.UI.WebControls.Button ButtonRemoveAll;
        protected System.Web.UI.WebControls.Panel PanelSystems;
        protected System.Web.UI.WebControls.Label LabelSystems;
        protected System.Web.UI.WebControls.Label LabelSelectedSystems;
        protected System.Web.UI.WebControls.ListBox ListBoxServers;
        protected System.Web.UI.WebControls.ListBox ListBoxSelectedServers;
        protected System.Web.UI.WebControls.Button ButtonAddOneSystem;
        protected System.Web.UI.WebControls.Button ButtonAddAllSystems;
        protected System.Web.UI.WebControls.Button ButtonRemoveOneServer;
        protected System.Web.UI.WebControls.Button ButtonRemoveAllSystems;
        protected HitWaitControl.HitWaitBox HitWaitBox1;
        /// <summary>
        /// Each grid row holds labels found by ID (LabelUserSettingsID, LabelUsername,
        /// LabelUserrole, LabelCustom, LabelSetting) and a RadioButtonSelected, which the selection
        /// and save code read instead of the data table.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DataGridUsers;
        protected System.Web.UI.WebControls.Image ImageHelp;
        protected System.Web.UI.WebControls.Panel PanelSelectUser;
        /// <summary>
        /// Entry 0 is the "Select..." placeholder; the rest are usernames taken from the bound
        /// table, one per row, so a name stored in two rows appears twice.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList DropDownListUser;
        /// <summary>
        /// GetData assigns a new DataSet to this field on every call, so the grid binds to the
        /// adapter-filled table rather than the one built in InitializeComponent.
        /// </summary>
        protected System.Data.DataSet DataSetUserSettings;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Data.DataTable DataTable1;
        protected System.Data.DataColumn DataColumn1;
        protected System.Data.DataColumn DataColumn2;
        protected System.Data.DataColumn DataColumn3;
        protected System.Data.DataColumn DataColumn4;
        protected System.Data.DataColumn DataColumn5;
        protected System.Web.UI.WebControls.Panel PanelCenter;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.Panel Panel4;
        protected System.Web.UI.WebControls.Panel Panel5;

        /// <summary>
        /// Builds a DataSet with a "UserSettings" table of five columns and hooks the grid's
        /// ItemCreated and PageIndexChanged events; the second Locale assignment on the DataSet
        /// replaces the invariant culture set a few lines earlier.
        /// </summary>
        private void InitializeComponent()
        {
            this.DataSetUserSettings = new System.Data.DataSet();
            this.DataSetUserSettings.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.DataTable1 = new System.Data.DataTable();
            this.DataTable1.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.DataColumn1 = new System.Data.DataColumn();
            this.DataColumn2 = new System.Data.DataColumn();
            this.DataColumn3 = new System.Data.DataColumn();
            this.DataColumn4 = new System.Data.DataColumn();
            this.DataColumn5 = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.DataSetUserSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTable1)).BeginInit();
            this.DataGridUsers.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridUsers_ItemCreated);
            this.DataGridUsers.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridUsers_PageIndexChanged);
            // 
            // DataSetUserSettings
            // 
            this.DataSetUserSettings.DataSetName = "NewDataSet";
            this.DataSetUserSettings.Locale = new System.Globalization.CultureInfo("n" + "b-NO");
            this.DataSetUserSettings.Tables.AddRange(new System.Data.DataTable[] {
            this.DataTable1});
            // 
            // DataTable1
            // 
            this.DataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.DataColumn1,
            this.DataColumn2,
            this.DataColumn3,
            this.DataColumn4,
            this.DataColumn5});
            this.DataTable1.TableName = "UserSettings";
            // 
            // DataColumn1
            // 
            this.DataColumn1.ColumnName = "ModuleSetting";
            // 
            // DataColumn2
            // 
            this.DataColumn2.ColumnName = "Username";
            // 
            // DataColumn3
            // 
            this.DataColumn3.ColumnName = "Custom";
            // 
            // DataColumn4
            // 
            this.DataColumn4.ColumnName = "DROWSSAP";
            // 
            // DataColumn5
            // 
            this.DataColumn5.ColumnName = "SystemSetting";
            ((System.ComponentModel.ISupportInitialize)(this.DataSetUserSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTable1)).EndInit();

        }
        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the grid's event handlers are attached
        /// before the page raises Init and before grid items are created.
        /// </summary>
        override protected void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }
		#endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();

            // Response.Redirect ends the response, so a session flag of "false" in any letter case
            // stops the rest of the page from running.
            if (Session["ADMINISTRATOR"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FALSE") 
            {
                Response.Redirect("/HitWaitBox/WebForm_Insufficient_Permissions.aspx");
            }
            
            // ChangeStyleSheet writes script into str for the configured stylesheet, and the
            // script is registered to run when the page loads in the browser.
            unit_aspnetFunctions.ChangeStyleSheet(ref str,unit_aspnetFunctions.GetApplicationSetting("CUSTOM_STYLESHEET"));
            this.ClientScript.RegisterStartupScript(this.GetType(),"onloadscript",str.ToString());
    
            // On postbacks the grid and list boxes come back from view state, and the event
            // handlers rebind only when they need fresh data.
            if(!IsPostBack)
            {
                GetData();
                GetUsersWithSettings();
            }
        }

        //The goal of this method is to populate a drop
        //down list with a list of users that have saved settings (from the UserSettings table in HitWaitBoxSettings).
        //This way, on the page there can be a drop down - the end user will not need to memorize or potentiallly misspell a potential username.
        private void GetUsersWithSettings()
        {
            // The placeholder has to sit at index 0 because DropDownListUser_SelectedIndexChanged
            // treats index 0 as "no user chosen".
            DropDownListUser.Items.Clear();
            DropDownListUser.Items.Add("Select...");
            // The grid's DataSource is not kept across postbacks, so GetData must run earlier in
            // the same request or this cast gets no table.
            System.Data.DataSet myDataSet = ((System.Data.DataTable)DataGridUsers.DataSource).DataSet;

            foreach(System.Data.DataRow myRow in myDataSet.Tables["UserSettings"].Rows)
            {
                DropDownListUser.Items.Add(myRow["Username"].ToString());
            }

        }

        protected void GetData()
        {
            System.Web.UI.WebControls.DataGridItem myDataGridItem = null;

            // Each call reloads all rows from the database and discards the previous DataSet.
            DataSetUserSettings = new DataSet("UserSettings");
            DataSetUserSettings.Locale = System.Globalization.CultureInfo.InvariantCulture;
            DatabaseAccess myunit = new DatabaseAccess(Application["DBServer"].ToString());
            ImageHelp.ToolTip = "Help";
            Alerts.AddUserParameters("0");
            // The adapter and its query belong to DatabaseAccess; its rows land in a table named
            // "UserSettings", the name the later lookups use.
            myunit.Unit_Resource_Adapter.Fill(DataSetUserSettings, "UserSettings");

            DataGridUsers.DataSource = DataSetUserSettings.Tables["UserSettings"];
            // The page-math in the insert and drop-down handlers divides by this same PageSize, so
            // changing it here keeps them consistent.
            DataGridUsers.PageSize = 15;
            try
            {
                // Restores the page saved in the session; the catch falls back to page 0 when the
                // session value is missing or not a number, or when the binding throws.
                DataGridUsers.CurrentPageIndex = int.Parse(Session["lastindex"].ToString());
                DataGridUsers.DataBind();
            }
            catch
            {
                DataGridUsers.CurrentPageIndex = 0;
                DataGridUsers.DataBind();
            }
            DataGridUsers.DataBind();
            try
            {
                // SelectedItem follows SelectedIndex, which comes from view state or was set by
                // the caller just before GetData; when a row is selected its values are pushed
                // into the form.
                myDataGridItem = DataGridUsers.SelectedItem;
                if (myDataGridItem != null) 
                {
                    System.Web.UI.WebControls.RadioButton tempRadioButton = (RadioButton)myDataGridItem.FindControl("RadioButtonSelected");
                    tempRadioButton.Checked = true;
                    FillFormFields(myDataGridItem);
                }
            }
            catch
            {
                // If showing the selected row throws, the first row on the page is selected and
                // shown instead.
                DataGridUsers.SelectedIndex = 0;
                System.Web.UI.WebControls.DataGridItem myDataGridItem1 = DataGridUsers.SelectedItem;
                if (myDataGridItem1 != null) 
                {
                    System.Web.UI.WebControls.RadioButton tempRadioButton = (RadioButton)myDataGridItem1.FindControl("RadioButtonSelected");
                    tempRadioButton.Checked = true;
                    FillFormFields(myDataGridItem1);
                }
            }
        }

        /// <summary>
        /// Walks the grid rows counting positions; at the row whose position equals SelectedIndex
        /// it checks that row's radio button and writes its LabelUserSettingsID text into
        /// myUserName. If no position matches, for example SelectedIndex -1, myUserName keeps its
        /// incoming value. Passing true clears the selection after the ID is read, so the delete
        /// handler's rebind does not reselect a row at that position.
        /// </summary>
        private void highlightSelectedRow(ref string myUserName, bool showAlertOnError)
        {
            int rowCount = -1;
            foreach (System.Web.UI.WebControls.DataGridItem tempDataGridItem1 in DataGridUsers.Items)
            {
                System.Web.UI.WebControls.RadioButton tempRadioButton = tempDataGridItem1.FindControl("RadioButtonSelected") as RadioButton;
                rowCount++;

                if (rowCount == DataGridUsers.SelectedIndex && tempRadioButton != null)
                {
                    myUserName = (tempDataGridItem1.FindControl("LabelUserSettingsID") as Label).Text;
                    tempRadioButton.Checked = true;

                    if (showAlertOnError == true)
                    {
                        DataGridUsers.SelectedIndex = -1;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// intType 1 loads hostnames into the systems lists and intType 2 loads module names into
        /// the module lists; all four list boxes are cleared first, so the other mode's lists end
        /// up empty.
        /// </summary>
        private void FillListBoxes(int intType ,string moduleOrSystemData)
        {
            ListBoxModules.Items.Clear();
            ListBoxSelectedModules.Items.Clear();
            ListBoxServers.Items.Clear();
            ListBoxSelectedServers.Items.Clear();
            string[] moduleArray = null;
            string delimiter;

            switch (intType)
            {
                // System mode: every hostname from the resource command becomes an available entry
                // before the saved list is applied.
                case 1:
                    PanelModules.Visible = false;
                    PanelSystems.Visible = true;
                    ListBoxServers.Items.Clear();
                    DatabaseAccess unit_int = new DatabaseAccess(Application["DBServer"].ToString());
                    // The connection is opened only when closed, and
                    // CommandBehavior.CloseConnection closes it again when the reader is closed
                    // below.
                    if (unit_int.Connection.State == System.Data.ConnectionState.Closed)
                    {
                        unit_int.Connection.Open();
                    }

                    System.Data.SqlClient.SqlDataReader TheSqlDataReader = unit_int.Unit_Resource_Command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (TheSqlDataReader.Read())
                    {
                        ListBoxServers.Items.Add(TheSqlDataReader["Hostname"].ToString());
                    }
                    TheSqlDataReader.Close();

                    // The saved list is applied only when the system radio button is already
                    // checked, which is why callers set the radio buttons before calling here.
                    if (RadioButtonSelectBasedOnSystem.Checked)
                    {
                        delimiter = ",";
                        // For "srvA,srvB" both names are added to the selected list and removed
                        // from the available one. An empty string splits into one empty item,
                        // which lands as a blank entry in the selected list.
                        moduleArray = moduleOrSystemData.Split(delimiter.ToCharArray());
                        foreach (string tempStr in moduleArray)
                        {
                            ListBoxSelectedServers.Items.Add(tempStr);
                            ListBoxServers.Items.Remove(tempStr);
                        }
                    }

                    break;

                case 2:
                    ListBoxModules.Items.Clear();
                    // The placeholder is added before the database names, so it stays the first
                    // available module.
                    ListBoxModules.Items.Add("No Module selected");
                    DatabaseAccess myunit_Resource_Interface1 = new DatabaseAccess(Application["DBServer"].ToString());
                    myunit_Resource_Interface1.Unit_Modules_Command.CommandText = "SELECT ModuleID, ModuleName FROM Modules ORDER BY ModuleName";
                    myunit_Resource_Interface1.Connection.Open();

                    System.Data.SqlClient.SqlDataReader unit_module_reader = myunit_Resource_Interface1.Unit_Modules_Command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (unit_module_reader.Read())
                    {
                        ListBoxModules.Items.Add(unit_module_reader["ModuleName"].ToString());
                    }
                    unit_module_reader.Close();

                    // Module mode also sets the panel visibility here, because the module
                    // handler's call reaches this point with the radio button already checked.
                    if (RadioButtonSelectBasedOnModule.Checked == true)
                    {
                        delimiter = ",";
                        PanelModules.Visible = true;
                        PanelSystems.Visible = false;
                        moduleArray = moduleOrSystemData.Split(delimiter.ToCharArray());
                        foreach (string tempStr in moduleArray)
                        {
                            ListBoxSelectedModules.Items.Add(tempStr);
                            ListBoxModules.Items.Remove(tempStr);
                        }
                    }

                    break;

                // Any other type leaves all four list boxes empty.
                default:

                    break;
            }

        }

        /// <summary>
        /// The new page index is saved to the session because GetData reads Session["lastindex"]
        /// and would otherwise reset the page chosen here.
        /// </summary>
        protected void DataGridUsers_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.DataGridUsers.EditItemIndex = -1;
            this.DataGridUsers.CurrentPageIndex = e.NewPageIndex;
            Session["lastindex"] = e.NewPageIndex;
            GetData();
        }

        /// <summary>
        /// Every selected system goes back to the available list and the selected list is emptied;
        /// the entries are moved as text.
        /// </summary>
        protected void ButtonRemoveAllSystems_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < ListBoxSelectedServers.Items.Count; i++)
            {
                ListBoxServers.Items.Add(ListBoxSelectedServers.Items[i].ToString());
            }
            ListBoxSelectedServers.Items.Clear();
        }

        protected void ButtonRemoveOneServer_Click(object sender, System.EventArgs e)
        {
            // SelectedValue is empty when nothing is selected, so the click does nothing.
            if (this.ListBoxSelectedServers.SelectedValue == string.Empty)
            {
                return;
            }

            this.ListBoxServers.Items.Add(this.ListBoxSelectedServers.SelectedValue.ToString());
            this.ListBoxSelectedServers.Items.Remove(this.ListBoxSelectedServers.SelectedValue);
        }

        /// <summary>
        /// Moves every available system into the selected list, then empties the available list.
        /// </summary>
        protected void ButtonAddAllSystems_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.ListBoxServers.Items.Count; i++)
            {
                this.ListBoxSelectedServers.Items.Add(this.ListBoxServers.Items[i].ToString());
            }
            this.ListBoxServers.Items.Clear();
        }

        /// <summary>
        /// Moves the highlighted available system into the selected list; nothing happens when none
        /// is highlighted.
        /// </summary>
        protected void Button1_Click(object sender, System.EventArgs e)
        {
            if (this.ListBoxServers.SelectedValue == string.Empty)
            {
                return;
            }

            this.ListBoxSelectedServers.Items.Add(this.ListBoxServers.SelectedValue.ToString());
            this.ListBoxServers.Items.Remove(this.ListBoxServers.SelectedValue);
        }

        protected void RadioButtonSelectBasedOnModule_CheckedChanged(object sender, System.EventArgs e)
        {

            // Switching modes throws away the current selection: the lists are reloaded with an
            // empty saved list, and both branches below make the same call whether or not a row is
            // selected.
            if (this.RadioButtonSelectBasedOnModule.Checked == true)
            {
                //
                // Select based on modules
                //

                this.PanelModules.Visible = true;
                this.PanelSystems.Visible = false;

                if (this.DataGridUsers.SelectedIndex != -1)
                {
                    // With the module radio checked, the empty string leaves one blank entry in
                    // the selected list; the save handlers skip blank entries.
                    FillListBoxes(2, string.Empty);
                }
                else
                {
                    // This is a workaround
                    // so if there is not selecteditem index we still reset the listboxes DE6169
                    FillListBoxes(2, string.Empty);
                }
            }
        }

        protected void RadioButtonSelectBasedOnSystem_CheckedChanged(object sender, System.EventArgs e)
        {

            // Same reset as the module handler, for the systems lists.
            if (this.RadioButtonSelectBasedOnSystem.Checked == true)
            {
                //
                // Select based on systems
                //
                this.PanelModules.Visible = false;
                this.PanelSystems.Visible = true;

                if (this.DataGridUsers.SelectedIndex != -1)
                {
                    FillListBoxes(1, string.Empty);
                }
                else
                {
                    // This is a workaround
                    // so if there is not selecteditem index we still reset the listboxes DE6169
                    FillListBoxes(1, string.Empty);
                }
            }
        }

          
        // To make radiobuttons behave like radiobtuttonlist..
        protected void RowSelectChanged(System.Object sender, System.EventArgs e)
        {
            // The sender's ClientID is what tells which grid row's radio button was clicked.
            string ClientID = string.Empty;
            System.Web.UI.WebControls.RadioButton tempRadioButton = (RadioButton)sender;
            ClientID = tempRadioButton.ClientID;
            int rowCount = -1;

            // Actually the RadioButtons will behave in such a way that it look like only one RadioButton can be selected per Row,
            // when in truth a RadioButton from every row can be selected.
            // All the change event handler does is to make sure that previously selected RadioButtons is always unselected.            

            foreach (System.Web.UI.WebControls.DataGridItem tempDataGridItem in this.DataGridUsers.Items)
            {
                tempRadioButton = tempDataGridItem.FindControl("RadioButtonSelected") as RadioButton;
                rowCount++;

                // Every row's radio button is cleared first, so only the clicked one stays
                // checked.
                tempRadioButton.Checked = false;

                if (ClientID == tempRadioButton.ClientID)
                {
                    tempRadioButton.Checked = true;

                    // These steps copy the row into the form the same way FillFormFields does;
                    // radio buttons are set before FillListBoxes because that method reads them.
                    this.TextBoxUsername.Text = (tempDataGridItem.FindControl("LabelUsername") as Label).Text;
                    this.DropDownListUserrole.SelectedValue = (tempDataGridItem.FindControl("LabelUserrole") as Label).Text;
                    if ((tempDataGridItem.FindControl("LabelCustom") as Label).Text == "1")
                    {
                        this.RadioButtonSelectBasedOnSystem.Checked = true;
                        this.RadioButtonSelectBasedOnModule.Checked = false;
                        FillListBoxes(1, (tempDataGridItem.FindControl("LabelSetting") as Label).Text);
                    }
                    if ((tempDataGridItem.FindControl("LabelCustom") as Label).Text == "2")
                    {
                        this.RadioButtonSelectBasedOnModule.Checked = true;
                        this.RadioButtonSelectBasedOnSystem.Checked = false;
                        FillListBoxes(2, (tempDataGridItem.FindControl("LabelSetting") as Label).Text);
                    }
                    // SelectedIndex is the row's position on the current page, the value
                    // highlightSelectedRow matches when the edit and delete handlers need the row
                    // ID.
                    this.DataGridUsers.SelectedIndex = rowCount;

                    // FindByText returns null when the username is not in the drop-down, and
                    // IndexOf then gives -1.
                    System.Web.UI.WebControls.ListItem unit_TheListItem = this.DropDownListUser.Items.FindByText(this.TextBoxUsername.Text);
                    this.DropDownListUser.SelectedIndex = this.DropDownListUser.Items.IndexOf(unit_TheListItem);
                }
            }
        }

        /// <summary>
        /// The fixed key allows only one alert per request, so later messages in the same request
        /// are not shown.
        /// </summary>
        void ShowJavascriptMsg(string msg)
        {
            if (!ClientScript.IsStartupScriptRegistered("jsShowError"))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "jsShowError", "<script type=\"text/javascript\" language=\"javascript\">alert('" + msg + "');</script>");
            }
        } 

        /// <summary>
        /// Adds a label to the pager cell showing the one-based page number and the page count; for
        /// CurrentPageIndex 0 of 3 pages the text is "Side 1 av 3".
        /// </summary>
        protected void DataGridUsers_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Pager)
            {
                int pageIndex = this.DataGridUsers.CurrentPageIndex + 1;

                System.Web.UI.WebControls.Label labelPageIndex = (System.Web.UI.WebControls.Label)e.Item.FindControl("LabelPageIndex");
                System.Web.UI.WebControls.TableCell pagerCell = e.Item.Cells[0];

                // The label is created only when the pager item has none with that ID yet.
                if (labelPageIndex == null)
                {
                    labelPageIndex = new System.Web.UI.WebControls.Label();

                    labelPageIndex.ID = "LabelPageIndex";
                    labelPageIndex.Font.Size = System.Web.UI.WebControls.FontUnit.XXSmall;
                    labelPageIndex.Font.Name = "MS Sans Serif";
                    labelPageIndex.Text = "&nbsp;Side " + pageIndex.ToString() + " av " + this.DataGridUsers.PageCount.ToString();

                    if (pagerCell != null)
                    {
                        pagerCell.Controls.Add(labelPageIndex);
                    }
                }
            }
        }


        /// <summary>
        /// Inserts a new row from the form, then reloads and moves the grid to the page and row
        /// holding that username.
        /// </summary>
        protected void ButtonInsertUserSettings_Click(object sender, System.EventArgs e)
        {
            if (this.TextBoxUsername.Text == string.Empty)
            {
                Alerts.Show("Username must be specified");
                return;
            }
            try
            {
                DatabaseAccess myunit_Resource_Interface = new DatabaseAccess(Application["DBServer"].ToString());

                myunit_Resource_Interface.Unit_Save_Command.CommandText = "INSERT INTO UserSettings (ModuleSetting,Username,SystemSetting,Custom) VALUES(@ModuleSetting,@Username,@SystemSetting,@Custom);";
                myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@Username", TextBoxUsername.Text);
                myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@SystemSetting", DropDownListUserrole.SelectedValue);
                string moduleSetting = string.Empty;
                // Joins the selected list of the active mode, skipping blanks: entries "A", "" and
                // "B" give "A,B".
                foreach (ListItem item in (RadioButtonSelectBasedOnSystem.Checked ? ListBoxSelectedServers : ListBoxSelectedModules).Items)
                    if (item.Text != string.Empty) moduleSetting += (moduleSetting.Length > 0 ? "," : string.Empty) + item.Text;
                myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@ModuleSetting", moduleSetting);
                if (RadioButtonSelectBasedOnSystem.Checked)
                {
                    // int.Parse("1").ToString() gives "1"; the module branch below gives "2".
                    // These are the LabelCustom values that FillFormFields and RowSelectChanged
                    // test for.
                    myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@Custom", int.Parse("1").ToString());
                }
                if (RadioButtonSelectBasedOnModule.Checked)
                {
                    myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@Custom", int.Parse("2").ToString());
                }

                if (myunit_Resource_Interface.Connection.State == System.Data.ConnectionState.Closed)
                {
                    myunit_Resource_Interface.Connection.Open();
                }
                int savedRows;
                try
                {
                    savedRows = myunit_Resource_Interface.Unit_Save_Command.ExecuteNonQuery();
                }
                finally
                {
                    // The finally closes the connection even when ExecuteNonQuery throws; the
                    // outer catch then shows the message.
                    myunit_Resource_Interface.Connection.Close();
                }
                if (savedRows >= 1)
                {
                    // GetUsersWithSettings runs after GetData because it reads the table GetData
                    // binds.
                    GetData();
                    GetUsersWithSettings();

                    System.Data.DataSet myDataSet = ((System.Data.DataTable)this.DataGridUsers.DataSource).DataSet;
                    int foundIndex = -1;
                    for (int rowIndex = 0; rowIndex < myDataSet.Tables["UserSettings"].Rows.Count; rowIndex++)
                    {
                        // Usernames are compared case-insensitively with invariant lowercasing,
                        // and the first matching row wins.
                        if (myDataSet.Tables["UserSettings"].Rows[rowIndex]["Username"].ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture) == this.TextBoxUsername.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            foundIndex = rowIndex;
                            break;
                        }
                    }

                    if (foundIndex == -1)
                    {
                        Alerts.Show("Settings for selected username could not be found.");
                    }
                    else
                    {
                        // The row index in the table maps to page and row: index 37 with PageSize
                        // 15 gives page 2 and row 7 on that page.
                        int pageIndex = foundIndex / DataGridUsers.PageSize;

                        // The page goes into the session so the following GetData lands on it;
                        // with SelectedIndex set, that GetData also fills the form.
                        Session.Add("lastindex", pageIndex);
                        this.DataGridUsers.CurrentPageIndex = pageIndex;
                        this.DataGridUsers.SelectedIndex = foundIndex % DataGridUsers.PageSize;

                        GetData();
                    }
                }
                else
                {
                    Alerts.Show("User Settings not saved. An error occured!");
                }
            }
            catch (System.Exception myException)
            {
                Alerts.Show("An error occurred while inserting. Exception:" + myException.Message);
            }
        }

        /// <summary>
        /// Updates the selected grid row by its ID with the form's values, then rebinds whether or
        /// not the update worked.
        /// </summary>
        protected void ButtonEditUserSettings_Click(object sender, System.EventArgs e)
        {
            string myModuleSettingData = string.Empty;
            string myUserName = string.Empty;
            if (this.TextBoxUsername.Text == string.Empty)
            {
                Alerts.Show("Username must be specified");
                return;
            }
            try
            {
                DatabaseAccess myunit_Resource_Interface = new DatabaseAccess(Application["DBServer"].ToString());

                // The WHERE clause uses the row ID, so the username itself can be changed by this
                // update.
                myunit_Resource_Interface.Unit_Save_Command.CommandText = "UPDATE UserSettings SET ModuleSetting = @ModuleSetting, Username = @Username ,SystemSetting = @SystemSetting, Custom = @Custom  WHERE UserSettingsID=@UserSettingsID ;";
                myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@Username", TextBoxUsername.Text);
                myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@SystemSetting", DropDownListUserrole.SelectedValue);

                if (RadioButtonSelectBasedOnSystem.Checked == true)
                {
                    myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@Custom", int.Parse("1", CultureInfo.InvariantCulture).ToString());
                    int rowIndex = 0;
                    for (; rowIndex < this.ListBoxSelectedServers.Items.Count; rowIndex++)
                    {
                        if (this.ListBoxSelectedServers.Items[rowIndex].ToString() != string.Empty)
                        {
                            // Each entry is put in front of the text built so far: "A", "B", "C"
                            // become "C,B,A," and then "C,B,A" after the trailing comma is
                            // removed, the reverse of the list order.
                            myModuleSettingData = this.ListBoxSelectedServers.Items[rowIndex].ToString() + "," + myModuleSettingData;
                        }
                    }
                    // The trailing comma left by the loop is removed; an empty result stays empty.
                    if (myModuleSettingData.Length > 0 && myModuleSettingData.LastIndexOf(',') == (myModuleSettingData.Length - 1)) // if last character is a comma then strip it off
                    {
                        myModuleSettingData = myModuleSettingData.Substring(0, myModuleSettingData.Length - 1);
                    }
                    myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@ModuleSetting", myModuleSettingData);
                }
                if (RadioButtonSelectBasedOnModule.Checked)
                {
                    myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@Custom", int.Parse("2").ToString(CultureInfo.InvariantCulture));
                    int rowIndex = 0;
                    for (; rowIndex < this.ListBoxSelectedModules.Items.Count; rowIndex++)
                    {
                        if (this.ListBoxSelectedModules.Items[rowIndex].ToString() != string.Empty)
                        {
                            myModuleSettingData = this.ListBoxSelectedModules.Items[rowIndex].ToString() + "," + myModuleSettingData;
                        }
                    }

                    if (myModuleSettingData.Length > 0 && myModuleSettingData.LastIndexOf(',') == (myModuleSettingData.Length - 1)) // if last character is a comma then strip it off
                    {
                        myModuleSettingData = myModuleSettingData.Substring(0, myModuleSettingData.Length - 1);
                    }
                    myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@ModuleSetting", myModuleSettingData);
                }
                // false keeps SelectedIndex so that the GetData at the end shows the same row
                // again; myUserName receives the row's LabelUserSettingsID text, not a username.
                this.highlightSelectedRow(ref myUserName, false);

                myunit_Resource_Interface.Unit_Save_Command.Parameters.AddWithValue("@UserSettingsID", myUserName);

                if (myunit_Resource_Interface.Connection.State == System.Data.ConnectionState.Closed)
                {
                    myunit_Resource_Interface.Connection.Open();
                }
                int savedRows;
                try
                {
                    savedRows = myunit_Resource_Interface.Unit_Save_Command.ExecuteNonQuery();
                }
                finally
                {
                    myunit_Resource_Interface.Connection.Close();
                }
                // Zero affected rows means no row had that ID.
                if (savedRows < 1)
                {
                    Alerts.Show("User Settings not saved. An error occured!");
                }
            }
            catch (System.Exception myException)
            {
                Alerts.Show("An error occurred while editing. Exception:" + myException.Message);
            }
            // Runs after success and after a caught error, so the grid always shows the stored
            // data afterwards.
            GetData();
        }

        /// <summary>
        /// Every selected module goes back to the available list and the selected list is emptied.
        /// </summary>
        protected void ButtonRemoveAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < ListBoxSelectedModules.Items.Count; i++)
            {
                ListBoxModules.Items.Add(ListBoxSelectedModules.Items[i].ToString());
            }
            ListBoxSelectedModules.Items.Clear();
        }

        /// <summary>
        /// Moves the highlighted selected module back to the available list; nothing happens when
        /// none is highlighted.
        /// </summary>
        protected void ButtonRemoveOne_Click(object sender, System.EventArgs e)
        {
            if (this.ListBoxSelectedModules.SelectedValue == string.Empty)
            {
                return;
            }
            this.ListBoxModules.Items.Add(this.ListBoxSelectedModules.SelectedValue.ToString());
            this.ListBoxSelectedModules.Items.Remove(this.ListBoxSelectedModules.SelectedValue);
        }

        /// <summary>
        /// Moves every available module, including the "No Module selected" entry, into the
        /// selected list.
        /// </summary>
        protected void ButtonAddAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < ListBoxModules.Items.Count; i++)
            {
                ListBoxSelectedModules.Items.Add(ListBoxModules.Items[i].ToString());
            }
            ListBoxModules.Items.Clear();
        }

        /// <summary>
        /// Moves the highlighted available module into the selected list; nothing happens when none
        /// is highlighted.
        /// </summary>
        protected void ButtonAddOne_Click(object sender, System.EventArgs e)
        {
            if (this.ListBoxModules.SelectedValue == string.Empty)
            {
                return;
            }
            this.ListBoxSelectedModules.Items.Add(this.ListBoxModules.SelectedValue.ToString());
            this.ListBoxModules.Items.Remove(this.ListBoxModules.SelectedValue);
        }

        /// <summary>
        /// The confirm runs in the browser before the postback; choosing Cancel returns false and
        /// the click is not submitted.
        /// </summary>
        protected void ButtonDeleteUserSettings_PreRender(object sender, System.EventArgs e)
        {
            object s = sender;
            ((System.Web.UI.WebControls.Button)s).Attributes.Add("onclick","javascript:return confirm('Are you sure to delete the settings?')");
        }


        /// <summary>
        /// Deletes the grid row that is currently selected, identified by its ID label, not by the
        /// typed username, then clears the username box and rebinds the grid and drop-down.
        /// </summary>
        protected void ButtonDeleteUserSettings_Click(object sender, System.EventArgs e)
        {
            string myUserName = string.Empty;
            if (this.TextBoxUsername.Text == string.Empty)
            {
                Alerts.Show("Username must be specified");
                return;
            }
            DatabaseAccess myunit_Resource_Interface = new DatabaseAccess(Application["DBServer"].ToString());
            myunit_Resource_Interface.Unit_Delete_Command.CommandText = "DELETE FROM UserSettings WHERE UserSettingsID=@UserSettingsID ;";

            // true clears SelectedIndex after the ID is read, so the GetData below selects
            // nothing.
            this.highlightSelectedRow(ref myUserName, true);

            myunit_Resource_Interface.Unit_Delete_Command.Parameters.AddWithValue("@UserSettingsID", myUserName);

            if (myunit_Resource_Interface.Connection.State == System.Data.ConnectionState.Closed)
            {
                myunit_Resource_Interface.Connection.Open();
            }
            int deletedRows;
            try
            {
                deletedRows = myunit_Resource_Interface.Unit_Delete_Command.ExecuteNonQuery();
            }
            finally
            {
                myunit_Resource_Interface.Connection.Close();
            }
            // Zero deleted rows, for example when no grid row was selected, shows an alert, but
            // the form is still cleared and reloaded.
            if (deletedRows < 1)
            {
                Alerts.Show("Unable to delete settings for the selected username");
            }

            this.TextBoxUsername.Text = string.Empty;
            this.GetData();
            this.GetUsersWithSettings();
        }

        protected void ListBoxSelectedModules_Unload(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Only for a paged grid with explicit columns: the cell count of the rendered table's
        /// second row is written as a "columns" attribute on the first cell of the first row, and
        /// both position checks write to that same cell.
        /// </summary>
        protected void DataGridUsers_PreRender(object sender, System.EventArgs e)
        {
            DataGrid grid = (DataGrid)sender;

            // add a attribute to paging to determine the number of table columns 
            if (grid.AllowPaging)
            {
                if (grid.AutoGenerateColumns == false)
                {
                    System.Web.UI.WebControls.Table dataGridTable = (System.Web.UI.WebControls.Table)grid.Controls[0];

                    if (grid.PagerStyle.Position == System.Web.UI.WebControls.PagerPosition.Bottom || grid.PagerStyle.Position == System.Web.UI.WebControls.PagerPosition.TopAndBottom)
                    {
                        dataGridTable.Rows[0].Cells[0].Attributes.Add("columns", dataGridTable.Rows[1].Cells.Count.ToString());
                    }
                    if (grid.PagerStyle.Position == System.Web.UI.WebControls.PagerPosition.Top || grid.PagerStyle.Position == System.Web.UI.WebControls.PagerPosition.TopAndBottom)
                        dataGridTable.Rows[0].Cells[0].Attributes.Add("columns", dataGridTable.Rows[1].Cells.Count.ToString());
                }
            }
        }

        //Handle the selection from the drop down list
        protected void DropDownListUser_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Index 0 is the "Select..." placeholder, so the grid is only rebound.
            if (DropDownListUser.SelectedIndex == 0)
            {
                GetData();
                return;
            }
            string targetUser = DropDownListUser.SelectedValue;
            GetData();

            System.Data.DataSet myDataSet = ((System.Data.DataTable)this.DataGridUsers.DataSource).DataSet; int foundIndex = -1; int rowIndex;

            // Finds the first row whose username matches the chosen one case-insensitively, the
            // same rule the insert handler uses.
            for (rowIndex = 0 ; rowIndex < myDataSet.Tables["UserSettings"].Rows.Count ; rowIndex++)
            {
                if (myDataSet.Tables["UserSettings"].Rows[rowIndex]["Username"].ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture) == targetUser.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                {
                    foundIndex = rowIndex;
                    break;
                }
            }

            if (foundIndex == -1)
            {
                Alerts.Show(string.Format("Could not find settings for selected username '{0}'", targetUser));
                return;
            }

            //If settings for the target user are found, then make sure the result is highlighted
            int pageIndex = foundIndex / DataGridUsers.PageSize;
            
            //Make sure the PAGEINDEX IS CORRECT
            Session.Add("lastindex", pageIndex);
            // GetData reads the page just stored in the session, so the grid is on the target
            // user's page before the row is selected.
            this.GetData();
            
            // Row position within the page: index 20 with PageSize 15 gives row 5 on page 1.
            this.DataGridUsers.SelectedIndex = foundIndex % DataGridUsers.PageSize;

            // Highlight the settings for the target user
            System.Web.UI.WebControls.DataGridItem foundUserRow = this.DataGridUsers.SelectedItem;

            FillFormFields(foundUserRow);
        }

        /// <summary>
        /// Copies a grid row into the form: username, role, mode radio buttons, and the systems or
        /// modules lists. The radio buttons are set before FillListBoxes because that method
        /// applies the saved list only for the checked mode; a Custom value other than "1" or "2"
        /// leaves the lists as they were.
        /// </summary>
        private void FillFormFields(System.Web.UI.WebControls.DataGridItem foundUserRow)
        {
            this.TextBoxUsername.Text = (foundUserRow.FindControl("LabelUsername") as Label).Text;
            this.DropDownListUserrole.SelectedValue = (foundUserRow.FindControl("LabelUserrole") as Label).Text;
            if ((foundUserRow.FindControl("LabelCustom") as Label).Text == "1")
            {
                this.RadioButtonSelectBasedOnSystem.Checked = true;
                this.RadioButtonSelectBasedOnModule.Checked = false;
                FillListBoxes(1, (foundUserRow.FindControl("LabelSetting") as Label).Text);
            }
            if ((foundUserRow.FindControl("LabelCustom") as Label).Text == "2")
            {
                this.RadioButtonSelectBasedOnModule.Checked = true;
                this.RadioButtonSelectBasedOnSystem.Checked = false;
                FillListBoxes(2, (foundUserRow.FindControl("LabelSetting") as Label).Text);
            }

            System.Web.UI.WebControls.RadioButton tempRadioButton = (System.Web.UI.WebControls.RadioButton)foundUserRow.FindControl("RadioButtonSelected");
            tempRadioButton.Checked = true;
        }
    }
}
