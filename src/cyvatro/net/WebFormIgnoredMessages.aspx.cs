/*
 * Maintains the IgnoreMessages table, whose rows pair a log-entry text with an ignore-until date.
 * GetData fills DataSetIgnoredMessages through IgnoreListAdapter, binds a paged grid to it and
 * lists every LogEntry in a drop-down headed by a prompt. Picking a row by its radio button or by
 * the drop-down copies its text and date into the filter and date boxes. The insert, edit and
 * delete handlers run parameterised SQL built from those boxes and the selected grid row, then
 * rebind. The page shown is carried between requests in Session["PageIndex"], and the chosen row
 * through the grid's SelectedIndex.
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
using System.Globalization;
using System.Text;

namespace cyvatro.net
{
    public class TWebFormIgnoredMessages : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Panel PanelFilter;
        protected System.Data.DataSet DataSetIgnoredMessages;
        protected System.Data.DataTable DataTable1;
        protected System.Data.DataColumn DataColumn1;
        protected System.Data.DataColumn DataColumn2;
        protected System.Data.DataColumn DataColumn3;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label LabelDescription;
        protected System.Web.UI.WebControls.Panel PanelURL;
        protected System.Web.UI.WebControls.Button ButtonEditFilter;
        protected System.Web.UI.WebControls.Button ButtonDeleteFilter;
        protected System.Web.UI.WebControls.Button ButtonInsertFilter;
        protected System.Web.UI.WebControls.Label LabelFilter;
        protected System.Web.UI.WebControls.TextBox TextBoxFilter;
        protected System.Web.UI.WebControls.Label LabelUntil;
        protected System.Web.UI.WebControls.TextBox TextBoxIgnoreUntil;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorIgnoreUntil;
        protected WebUserControlMainTop UserControl1;
        protected HitWaitControl.HitWaitBox HitWaitBox1;
        protected System.Web.UI.WebControls.DataGrid DataGridIgnMessages;
        protected System.Web.UI.WebControls.Image ImageHelp;
        protected System.Web.UI.WebControls.Panel PanelSelectIgnoreList;
        protected System.Web.UI.WebControls.DropDownList DropDownListIgnoreList;

        #region Event Handling Stuff

        protected void Page_Load(object sender, EventArgs e)
        {
            // Users whose EditorAccessLevel is "NO" in any letter case are sent to Default.aspx
            // before anything else runs.
            if (Session["EditorAccessLevel"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NO")
            {
                Response.Redirect("Default.aspx");
            }

            //Get the stylesheet
            System.Text.StringBuilder StringBuilderStyleSheetString = new System.Text.StringBuilder();
            unit_aspnetFunctions.ChangeStyleSheet(ref StringBuilderStyleSheetString, unit_aspnetFunctions.GetApplicationSetting("StyleSheet"));
            ClientScript.RegisterStartupScript(this.GetType(), "StyleToChange", StringBuilderStyleSheetString.ToString());



            // The grid is bound only on the first request; on a postback its rows come back from
            // view state, which lets the handlers read the labels inside them.
            if (!IsPostBack)
            {
                GetData();
          
            }
        }

        /// <summary>
        /// Makes the per-row radio buttons act as one group. The sender is recognised by its
        /// ClientID, every row's button is cleared and only the sender's is set again. The chosen
        /// row's text and date fill the boxes, its position becomes the grid's SelectedIndex, and
        /// the drop-down moves to the entry with the same text.
        /// </summary>
        protected void RowSelectChanged(object sender, EventArgs e)
        {
            string strSelectedID = string.Empty;
            RadioButton chkRow = (RadioButton)sender;
            strSelectedID = chkRow.ClientID;
            int I = -1;
            foreach (System.Web.UI.WebControls.DataGridItem Row in DataGridIgnMessages.Items)
            {
                chkRow = Row.FindControl("RadioButtonSelectMessage") as RadioButton;
                I++;
                chkRow.Checked = false;
                if (strSelectedID == chkRow.ClientID)
                {
                    chkRow.Checked = true;
                    TextBoxFilter.Text = (Row.FindControl("LabelMessageText") as Label).Text;
                    TextBoxIgnoreUntil.Text = (Row.FindControl("LabelUntill") as Label).Text;
                    //Strip the time (if any) from the date
                    TextBoxIgnoreUntil.Text = DateTime.Parse(TextBoxIgnoreUntil.Text).ToString("d");

                    //Set the grid as well
                    DataGridIgnMessages.SelectedIndex = I;


                    //Also update the select control
                    ListItem o=DropDownListIgnoreList.Items.FindByText(TextBoxFilter.Text);
                    // With no entry of that text, FindByText returns null, IndexOf then gives -1,
                    // and the drop-down selection is cleared.
                    DropDownListIgnoreList.SelectedIndex=DropDownListIgnoreList.Items.IndexOf(o);
           
                }
            }
        }

        /// <summary>
        /// For the pager row only, adds a label reading "Page n of m" to its first cell; with
        /// CurrentPageIndex 1 and three pages it reads "Page 2 of 3". The FindControl check keeps
        /// the label from being added twice to the same row.
        /// </summary>
        protected void DataGridIgnMessages_ItemCreated(object sender, DataGridItemEventArgs e)
        {

            if (e.Item.ItemType == ListItemType.Pager)
            {
                int displayPage = DataGridIgnMessages.CurrentPageIndex + 1;
                Label YourCurrentPage = (Label)e.Item.FindControl("lblDisplayPage");
                if (YourCurrentPage == null)
                {
                    YourCurrentPage = new Label();
                    YourCurrentPage.ID = "lblDisplayPage";
                    YourCurrentPage.Font.Size = FontUnit.XXSmall;
                    YourCurrentPage.Font.Name = "Verdana";
                    YourCurrentPage.Text = "Page " + displayPage + " of " + DataGridIgnMessages.PageCount;
                    TableCell oTableCell = e.Item.Cells[0];
                    if (oTableCell != null)
                    {
                        oTableCell.Controls.Add(YourCurrentPage);
                    }


                }
            }
        }

        /// <summary>
        /// Stores the new page in Session["PageIndex"], where GetData reads it, and binds again
        /// rather than setting the grid's page here.
        /// </summary>
        protected void DataGridIgnMessages_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            DataGridIgnMessages.EditItemIndex = -1;
            Session.Add("PageIndex", e.NewPageIndex.ToString());
            GetData();
        }




        #endregion








        protected override void OnInit(EventArgs e)
        {
            if (!this.DesignMode) { InitializeComponent(); base.OnInit(e); }
        }
        private void InitializeComponent()
        {
            this.DataSetIgnoredMessages = new System.Data.DataSet();
            this.DataSetIgnoredMessages.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.DataTable1 = new System.Data.DataTable();
            this.DataTable1.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.DataColumn1 = new System.Data.DataColumn();
            this.DataColumn2 = new System.Data.DataColumn();
            this.DataColumn3 = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.DataSetIgnoredMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTable1)).BeginInit();
            this.DataGridIgnMessages.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridIgnMessages_ItemCreated);
            // 
            // DataGridIgnMessages
            this.DataGridIgnMessages.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridIgnMessages_PageIndexChanged);
            // 
            // DataSetIgnoredMessages
            // 
            this.DataSetIgnoredMessages.DataSetName = "DataSetIgnoredMessages";
            this.DataSetIgnoredMessages.Locale = new System.Globalization.CultureInfo("en-US");
            this.DataSetIgnoredMessages.Tables.AddRange(new System.Data.DataTable[] {
            this.DataTable1});
            // 
            // DataTable1
            // 
            // 
            // DataColumn1
            // 
            this.DataColumn1.ColumnName = "id";
            this.DataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.DataColumn1,
            this.DataColumn2});
            this.DataTable1.TableName = "IgnoreMessages";
            // 
            // DataColumn2
            // 
            this.DataColumn2.ColumnName = "LogEntry";
            this.DataColumn2.ColumnName = "IgnoreUntil";
            ((System.ComponentModel.ISupportInitialize)(this.DataSetIgnoredMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTable1)).EndInit();

        }
        /// <summary>
        /// Reloads the list, rebinds the grid and the drop-down, then restores the selected grid
        /// row into its radio button and the boxes. It is called after each change and twice by the
        /// drop-down handler, so it must be repeatable within one request.
        /// </summary>
        protected void GetData()
        {


            DataAccess oDBfunctions = new DataAccess(Application["ConnectionString"].ToString());


            // The same DataSet is reused when GetData runs more than once in a request, and
            // clearing first keeps Fill from appending the rows a second time.
            DataSetIgnoredMessages.Tables["IgnoreMessages"].Clear();
            
            //Add tooltip help
            ImageHelp.ToolTip = "Modify the contents of the ignore message selectable list"+Environment.NewLine;
            ImageHelp.ToolTip += "using the 'Edit' (alter selected message in select list) and"  +Environment.NewLine;
            ImageHelp.ToolTip += "'Delete' (delete selected item from select list) buttons.";


            oDBfunctions.IgnoreListAdapter.Fill(DataSetIgnoredMessages, "IgnoreMessages");
            DataGridIgnMessages.DataSource = DataSetIgnoredMessages.Tables["IgnoreMessages"];
            try
            {
                // Session["PageIndex"] holds a string from PageIndexChanged or an int from the
                // drop-down handler, and ToString covers both. When it is missing, does not parse,
                // or names a page past the last one, the exception lands in the catch, which binds
                // the first page instead.
                DataGridIgnMessages.CurrentPageIndex = int.Parse(Session["PageIndex"].ToString());
                DataGridIgnMessages.PageSize = 15;
                DataGridIgnMessages.DataBind();


            }
            catch
            {
                DataGridIgnMessages.CurrentPageIndex = 0;
                DataGridIgnMessages.DataBind();
            }



           DropDownListIgnoreList.Items.Clear();
            // The prompt sits at index 0, so the row at table index n is drop-down item n + 1; the
            // drop-down handler returns at once when index 0 is chosen.
            DropDownListIgnoreList.Items.Add("Select a message");
            
            foreach (DataRow DataRowID in DataSetIgnoredMessages.Tables["IgnoreMessages"].Rows)
            {
                // Items are added by text alone, so each Value equals its Text; the insert and
                // edit handlers compare Value with the filter box and depend on that.
                DropDownListIgnoreList.Items.Add(DataRowID["LogEntry"].ToString());
            }


            try
            {
                // SelectedItem is set only when SelectedIndex points at a row on the current page;
                // any error while restoring the selection is swallowed.
                if (DataGridIgnMessages.SelectedItem != null)
                {

                    RadioButton chkRowTmp = (RadioButton)DataGridIgnMessages.SelectedItem.FindControl("RadioButtonSelectMessage");
                    chkRowTmp.Checked = true;

                    FetchFilterAndUntil(DataGridIgnMessages.SelectedItem);
                }

            }
            catch
            {
            }

        }
        /// <summary>
        /// Finds the current-page row at the grid's SelectedIndex and copies its LabelMessageText2
        /// text into LogEntry. If no row matches, as with SelectedIndex -1, LogEntry keeps the
        /// value passed in. With blnDelete the selection is cleared, since that row is about to go.
        /// </summary>
        private void FetchFilter(ref string LogEntry, bool blnDelete)
        {
            int I = -1;
            foreach (System.Web.UI.WebControls.DataGridItem Row in DataGridIgnMessages.Items)
            {
                RadioButton chkRow = Row.FindControl("RadioButtonSelectMessage") as RadioButton;
                I++;
                if (I != DataGridIgnMessages.SelectedIndex || chkRow == null) continue;

                LogEntry = (Row.FindControl("LabelMessageText2") as Label).Text;

                chkRow.Checked = true;
                if (blnDelete) DataGridIgnMessages.SelectedIndex = -1;
                break;
            }
        }
        /// <summary>
        /// An empty filter or a date that does not parse ends the handler before the database is
        /// touched; otherwise the new row is inserted and then selected in the grid and the
        /// drop-down.
        /// </summary>
        protected void ButtonInserSetting_Click(object sender, EventArgs e)
        {


            if (TextBoxFilter.Text == string.Empty)
            {
                Alerts.Show("Please specify a value in the Filter text box");
                return;
            }
            DataAccess oDBfunctions = new DataAccess(Application["ConnectionString"].ToString());
            oDBfunctions.IgnoreListCommand.CommandText = "INSERT INTO IgnoreMessages (LogEntry, IgnoreUntil) VALUES (@LogEntry,@IgnoreUntil)";


            oDBfunctions.IgnoreListCommand.Parameters.AddWithValue("@LogEntry", TextBoxFilter.Text);

            try
            {
                // DateTime.Parse follows the current culture's date order, so the same typed text
                // can mean different days under different cultures.
                oDBfunctions.IgnoreListCommand.Parameters.AddWithValue("@IgnoreUntil", DateTime.Parse(TextBoxIgnoreUntil.Text));
            }
            catch
            {
                Alerts.Show("Please specify a valud for the Ignore Until Date");
                return;
            }
             

            if (oDBfunctions.Connection.State == ConnectionState.Closed)
                oDBfunctions.Connection.Open();


            try
            {
                if (oDBfunctions.IgnoreListCommand.ExecuteNonQuery() < 1)
                {
                    Alerts.Show("No Changes made");
                }
            }
            catch (Exception e2)
            {
                Alerts.Show("No Changes made" + e2.Message);
            }
            finally
            {
                oDBfunctions.Connection.Close();
            }

            // The old selection is cleared and the grid bound again, then the new row is found by
            // its text so it can be selected and checked.
            DataGridIgnMessages.SelectedIndex = -1;
            GetData();

            // Only rows on the current page are searched, and the first whose label text equals
            // the filter box exactly is selected.
            foreach (System.Web.UI.WebControls.DataGridItem Row in DataGridIgnMessages.Items)
            {
                Label oLabel = Row.FindControl("LabelMessageText2") as Label;
                if (oLabel.Text == TextBoxFilter.Text)
                {


                    DataGridIgnMessages.SelectedIndex = Row.ItemIndex;

                    RadioButton chkRowTmp = (RadioButton)Row.FindControl("RadioButtonSelectMessage");
                    chkRowTmp.Checked = true;

                    break;
                }
            }

            // The drop-down handler, called directly, searches all pages, stores the page holding
            // the row and selects it there; with duplicate texts it runs once per match.
            for (int I = 0; I < this.DropDownListIgnoreList.Items.Count; I++)
            {
                ListItem o = this.DropDownListIgnoreList.Items[I];
                if (o.Value.ToString() == TextBoxFilter.Text)
                {
                    o.Selected = true;
                    DropDownListIgnoreList_SelectedIndexChanged(null,new EventArgs());
                    
                }
            }

        }
            
        /// <summary>
        /// The row deleted is the one selected in the grid, whose text FetchFilter reads, not the
        /// filter box's text; the box only has to be non-empty.
        /// </summary>
        protected void ButtonDeleteURL_Click(object sender, EventArgs e)
        {
            DataAccess oDBfunctions;
            string strLogEntry = string.Empty;

 
            if (TextBoxFilter.Text == string.Empty)
            {
                Alerts.Show("Please specify a value in the Filter text box");
                return;
            }
            oDBfunctions = new DataAccess(Application["ConnectionString"].ToString());
            oDBfunctions.IgnoreListDeleteCommand.CommandText = "DELETE FROM IgnoreMessages WHERE LogEntry=@LogEntry ";

            // FetchFilter must run before the parameter is added, as the parameter takes the value
            // it writes; with no row selected, strLogEntry stays empty.
            FetchFilter(ref strLogEntry, true);
            oDBfunctions.IgnoreListDeleteCommand.Parameters.AddWithValue("@LogEntry", strLogEntry);

            if (oDBfunctions.Connection.State == ConnectionState.Closed)
                oDBfunctions.Connection.Open();

            int X;
            try
            {
                X = oDBfunctions.IgnoreListDeleteCommand.ExecuteNonQuery();
            }
            finally
            {
                oDBfunctions.Connection.Close();
            }
            // X is set only when ExecuteNonQuery returns; if it throws, finally closes the
            // connection and the exception leaves the handler.
            if (X < 1)
            {
                Alerts.Show("No Changes made");
            }

            TextBoxFilter.Text = string.Empty;
            GetData();
        }
        protected void ButtonEditURL_Click(object sender, EventArgs e)
        {
            DataAccess oDBfunctions;
            string strLogEntry = string.Empty;

            if (TextBoxFilter.Text == string.Empty)
            {
                Alerts.Show("Please specify a value in the Filter text box");
                return;
            }

            FetchFilter(ref strLogEntry, false);

            oDBfunctions = new DataAccess(Application["ConnectionString"].ToString());
            oDBfunctions.IgnoreListCommand.CommandText = "UPDATE IgnoreMessages SET LogEntry=@LogEntry, IgnoreUntil=@IgnoreUntil WHERE LogEntry=@strLogEntry ";


            oDBfunctions.IgnoreListCommand.Parameters.AddWithValue("@LogEntry", TextBoxFilter.Text);

            try
            {
                oDBfunctions.IgnoreListCommand.Parameters.AddWithValue("@IgnoreUntil", DateTime.Parse(TextBoxIgnoreUntil.Text));
            }
            catch
            {
                Alerts.Show("Please specify a valud for the Ignore Until Date");
                return;
            }

            oDBfunctions.IgnoreListCommand.Parameters.AddWithValue("@strLogEntry", strLogEntry);
            if (oDBfunctions.Connection.State == ConnectionState.Closed)
                oDBfunctions.Connection.Open();

            int X;
            try
            {
                X = oDBfunctions.IgnoreListCommand.ExecuteNonQuery();
            }
            finally
            {
                oDBfunctions.Connection.Close();
            }
            if (X < 1)
            {
                Alerts.Show("No Changes made");
            }
            GetData();


            for (int I = 0; I < this.DropDownListIgnoreList.Items.Count; I++)
            {
                ListItem o = this.DropDownListIgnoreList.Items[I];
                if (o.Value.ToString() == TextBoxFilter.Text)
                {
                    o.Selected = true;
                    DropDownListIgnoreList_SelectedIndexChanged(null, new EventArgs());

                }
            }

        }
 

        protected void ButtonDeleteURL_PreRender(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.Button ButtonDeleteURL = (System.Web.UI.WebControls.Button)sender;
            // Returning false from onclick stops the postback, so the delete handler runs only
            // after the user confirms.
            ButtonDeleteURL.Attributes.Add("onclick", "javascript:return confirm(\"Are you sure you want to delete this ignored message? \"" + ")");
        }



        protected void LabelDescription_Load(object sender, EventArgs e)
        {

        }



        protected void ButtonInsertURL_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Finds the chosen text in the table without regard to case, rebinds at the page holding
        /// it, selects that row and fills the boxes from it.
        /// </summary>
        protected void DropDownListIgnoreList_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (DropDownListIgnoreList.SelectedIndex == 0) return;
            string sValueSelected=DropDownListIgnoreList.SelectedValue;

            GetData();


            DataSet DataSet1 = DataSetIgnoredMessages;
            int X=-1;

            for (int I=0;I<DataSet1.Tables["IgnoreMessages"].Rows.Count;I++)
            {
            
                if (DataSet1.Tables["IgnoreMessages"].Rows[I]["LogEntry"].ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture) == sValueSelected.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                {
                    X = I;
                    break;
                }
            }

            if (X == -1)
            {
                Alerts.Show(string.Format("Couldn't find a match for {0}",sValueSelected));
                return;
            }

            //Now set the appropriate page
            int iPage =X / DataGridIgnMessages.PageSize;

            // With PageSize 15 and a match at table row 32, the page is 32 / 15 = 2 and the row
            // within it is 32 % 15 = 2, the third row of the third page.
            Session.Add("PageIndex", iPage);
            DataGridIgnMessages.SelectedIndex = -1;
            GetData();

            DataGridIgnMessages.SelectedIndex = X % DataGridIgnMessages.PageSize;
            System.Web.UI.WebControls.DataGridItem oItem=DataGridIgnMessages.SelectedItem;

            RadioButton rdSelect = (RadioButton)oItem.FindControl("RadioButtonSelectMessage");
            rdSelect.Checked = true;


            FetchFilterAndUntil(oItem);

        }

        /// <summary>
        /// Given a row in the DataGrid, Fetch the filter and until date
        /// and populate the filter and Untill textbox controls
        /// </summary>
        /// <param name="oItem"></param>
        private void FetchFilterAndUntil(System.Web.UI.WebControls.DataGridItem oItem)
        {
            // The date label's text is cut below to the current culture's short date pattern.
            TextBoxFilter.Text =(oItem.FindControl("LabelMessageText") as Label).Text;
            TextBoxIgnoreUntil.Text = (oItem.FindControl("LabelUntill") as Label).Text;
             //Strip the time (if any) from the date
            TextBoxIgnoreUntil.Text = DateTime.Parse(TextBoxIgnoreUntil.Text).ToString("d");

        
        }


    }//Class

}//Namespace
