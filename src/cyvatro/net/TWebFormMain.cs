/*
 * Code-behind for a page that lists monitoring messages grouped by system: a master GridView shows
 * one row per row of the message query, and each row holds a nested DataGrid with that system's
 * messages. GetWBMessages fills and binds the master grid, and its RowDataBound handler calls
 * ExpandDataGrid for each row, which builds a detail query from session settings and binds the
 * nested grid. State lives in Session keys such as DetailsType, MessageType, FilterString,
 * Ordering, ExpandDataGridSP, CurrentPage, CurrentGridPage and ObjectNameArray. The event handlers
 * write those keys and then call GetWBMessages or ExpandDataGrid again. The lock, unlock and
 * acknowledge handlers run update commands on the ticked message rows and then refresh. A hash of
 * the rendered grid, stored in Session, decides whether a notification popup script is sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace cyvatro.net
{
    public partial class TWebFormMain : System.Web.UI.Page
    {
        /// <summary>
        /// Called from OnInit before base.OnInit, so the data objects exist before any load or
        /// event handler runs. The data set is given the en-GB locale after the invariant one, and
        /// any table later created inside it takes that locale for string comparisons and Select
        /// expressions. This includes the WBMessages table that ExpandDataGrid fills. The
        /// standalone message table gets eighteen columns: InitialUpdate is typed as DateTime,
        /// Locked as bool, and the columns given no DataType hold strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.DataSetDatagridMain = new System.Data.DataSet();
            this.DataSetDatagridMain.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.DataTableMessages = new System.Data.DataTable();
            this.DataTableMessages.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.DataColumn1 = new System.Data.DataColumn();
            this.DataColumn2 = new System.Data.DataColumn();
            this.DataColumn3 = new System.Data.DataColumn();
            this.DataColumn4 = new System.Data.DataColumn();
            this.DataColumn5 = new System.Data.DataColumn();
            this.DataColumn6 = new System.Data.DataColumn();
            this.DataColumn7 = new System.Data.DataColumn();
            this.DataColumn8 = new System.Data.DataColumn();
            this.DataColumn9 = new System.Data.DataColumn();
            this.DataColumn10 = new System.Data.DataColumn();
            this.DataColumn11 = new System.Data.DataColumn();
            this.DataColumn12 = new System.Data.DataColumn();
            this.DataColumn13 = new System.Data.DataColumn();
            this.DataColumn14 = new System.Data.DataColumn();
            this.DataColumn15 = new System.Data.DataColumn();
            this.DataColumn16 = new System.Data.DataColumn();
            this.DataColumn17 = new System.Data.DataColumn();
            this.DataColumn18 = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.DataSetDatagridMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTableMessages)).BeginInit();
            // 
            // DataSetDatagridMain
            // 
            this.DataSetDatagridMain.DataSetName = "DataSetMain";
            this.DataSetDatagridMain.Locale = new System.Globalization.CultureInfo("en-GB");
            this.DataSetDatagridMain.Tables.Add("DataTableMain");
            // 
            // DataTableMessages
            // 
            this.DataTableMessages.Columns.AddRange(new System.Data.DataColumn[] {
            this.DataColumn1,
            this.DataColumn2,
            this.DataColumn3,
            this.DataColumn4,
            this.DataColumn5,
            this.DataColumn6,
            this.DataColumn7,
            this.DataColumn8,
            this.DataColumn9,
            this.DataColumn10,
            this.DataColumn11,
            this.DataColumn12,
            this.DataColumn13,
            this.DataColumn14,
            this.DataColumn15,
            this.DataColumn16,
            this.DataColumn17,
            this.DataColumn18});
            this.DataTableMessages.TableName = "WBMessages";
            // 
            // DataColumn1
            // 
            this.DataColumn1.ColumnName = "Priority";
            // 
            // DataColumn2
            // 
            this.DataColumn2.ColumnName = "SystemName";
            // 
            // DataColumn3
            // 
            this.DataColumn3.ColumnName = "ObjectName";
            // 
            // DataColumn4
            // 
            this.DataColumn4.ColumnName = "InitialUpdate";
            this.DataColumn4.DataType = typeof(System.DateTime);
            // 
            // DataColumn5
            // 
            this.DataColumn5.ColumnName = "ObjectID";
            // 
            // DataColumn6
            // 
            this.DataColumn6.ColumnName = "OperatorName";
            // 
            // DataColumn7
            // 
            this.DataColumn7.ColumnName = "AckTime";
            // 
            // DataColumn8
            // 
            this.DataColumn8.ColumnName = "AckOperator";
            // 
            // DataColumn9
            // 
            this.DataColumn9.ColumnName = "SolvedTime";
            // 
            // DataColumn10
            // 
            this.DataColumn10.ColumnName = "SolvedOperator";
            // 
            // DataColumn11
            // 
            this.DataColumn11.ColumnName = "SystemID";
            // 
            // DataColumn12
            // 
            this.DataColumn12.ColumnName = "Description";
            // 
            // DataColumn13
            // 
            this.DataColumn13.ColumnName = "State";
            // 
            // DataColumn14
            // 
            this.DataColumn14.ColumnName = "MessageID";
            // 
            // DataColumn15
            // 
            this.DataColumn15.ColumnName = "SolvedMessage";
            // 
            // DataColumn16
            // 
            this.DataColumn16.ColumnName = "Locked";
            this.DataColumn16.DataType = typeof(bool);
            // 
            // DataColumn17
            // 
            this.DataColumn17.ColumnName = "TimeStamp";
            // 
            // DataColumn18
            // 
            this.DataColumn18.ColumnName = "LockedBy";
            ((System.ComponentModel.ISupportInitialize)(this.DataSetDatagridMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataTableMessages)).EndInit();

        }

        /// <summary>
        /// Depth-first, pre-order search: the root's own ID is tested before its children, and the
        /// first match in child order wins. When several controls share an ID, as the DataGridMain
        /// in each master row does, the one in the earliest row is returned. Returns null when
        /// nothing matches; Root itself must not be null.
        /// </summary>
        public static Control FindControlRecursive(Control Root, string Id)
        {
            if (Root.ID == Id)
                return Root;

            foreach (Control Ctl in Root.Controls)
            {
                Control FoundCtl = FindControlRecursive(Ctl, Id);
                if (FoundCtl != null)
                    return FoundCtl;
            }
            return null;
        }

        /// <summary>
        /// Runs once per master row during GridViewMaster.DataBind; header, footer and pager rows
        /// are skipped. For each data row it picks the status image from the priority text, wraps
        /// the system name and binds the row's nested DataGrid, so one detail query runs for each
        /// bound master row.
        /// </summary>
        protected void GridViewMaster_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Image ImageStatusControl = (Image)e.Row.Cells[0].FindControl("ImageStatus");
                Label SystemNameControl = (Label)e.Row.Cells[0].FindControl("LabelMasterSystemName");
                Label Priority = (Label)e.Row.Cells[0].FindControl("LabelMasterPriority");
                // The keyword checks below are separate ifs, not else-ifs, so when the lowercased
                // text holds several keywords the last matching block sets the image. For example
                // "(new) critical security" ends with the security image. When no keyword matches,
                // the image keeps whatever URL the markup gave it.
                string PriorityText = Priority.Text;
                // Select a proper icon that matches the error and its proprity
                if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("(new)"))
                {
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("normal"))
                    {
                        ImageStatusControl.ImageUrl = "resources/st02.gif";
                        ImageStatusControl.AlternateText = "(new) Normal";
                    }
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("critical"))
                    {
                        ImageStatusControl.ImageUrl = "resources/st04.gif";
                        ImageStatusControl.AlternateText = "(new) Critical";
                    }
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("warning"))
                    {
                        ImageStatusControl.ImageUrl = "resources/st03.gif";
                        ImageStatusControl.AlternateText = "(new) Warning";
                    }
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("informational"))
                    {
                        ImageStatusControl.ImageUrl = "resources/st00.gif";
                        ImageStatusControl.AlternateText = "(new) informational";
                    }
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("clear"))
                    {
                        ImageStatusControl.ImageUrl = "resources/st07.gif";
                        ImageStatusControl.AlternateText = "(new) Cleared";
                    }
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("security"))
                    {
                        ImageStatusControl.ImageUrl = "resources/security.gif";
                        ImageStatusControl.AlternateText = "(new) Security Alert";
                    }
                }
                else
                {
                    // Text without "(new)" is checked against the acknowledged-state keywords, and
                    // again the last match wins. For example "acknowledged being maintained" ends
                    // with on.gif, not the plain acknowledged image.
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("acknowledged"))
                    {
                        ImageStatusControl.ImageUrl = "resources/st06.gif";
                        ImageStatusControl.AlternateText = "(acknowledged)";
                    }
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("being maintained"))
                    {
                        ImageStatusControl.ImageUrl = "resources/on.gif";
                        ImageStatusControl.AlternateText = "(acknowledged) (being maintained)";
                    }
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("silenced"))
                    {
                        ImageStatusControl.ImageUrl = "resources/StatusSilenced.gif";
                        ImageStatusControl.AlternateText = "(acknowledged) (silenced)";
                    }
                    if (PriorityText.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("shelved"))
                    {
                        ImageStatusControl.ImageUrl = "resources/st21.gif";
                        ImageStatusControl.AlternateText = "(acknowledged) (shelved)";
                    }
                }
                // Make long texts breakable
                SystemNameControl.Text = unit_aspnetFunctions.BreakLongWords(SystemNameControl.Text, 30, "<BR>");
                // The link text goes into ExpandDataGrid unchanged as the @address value. The
                // other grid events pass it through RetrieveMainDataGridObjectName, which
                // lowercases it and removes "n/a" and "unknown". Passing true restores the
                // checkbox ticks saved in Session["ObjectNameArray"].
                DataGrid CurrentDataGrid = (DataGrid)e.Row.FindControl("DataGridMain");
                LinkButton ObjectNameControl = (LinkButton)e.Row.Cells[0].FindControl("LinkButtonSystemObjectName");
                this.ExpandDataGrid(true, CurrentDataGrid, ObjectNameControl.Text);
            }
        }

        /// <summary>
        /// Works in two modes. With cutOff the text is cut every charCount characters regardless of
        /// spaces: "ABCDEFGHIJ" with 7 and "&lt;br&gt;" gives "ABCDEFG&lt;br&gt;HIJ", and a length
        /// that is an exact multiple gets no trailing break. Without cutOff it splits on single
        /// spaces and emits breakText before a word once the running count, one extra per word for
        /// its space, exceeds charCount. Trailing whitespace is trimmed. Empty input returns an
        /// empty string, and null input throws.
        /// </summary>
        public static string WordWrap(string input, int charCount, bool cutOff, string breakText) 
        {
            StringBuilder sb = new StringBuilder(input.Length + 100);
            int iEnd = 0;
            if (cutOff)
            {
                // Infinite long word, cut it
                for (; iEnd < input.Length; iEnd += charCount)
                {
                    // Only a chunk that leaves more text behind is followed by breakText.
                    // charCount must be positive, or iEnd never advances.
                    if (input.Length > iEnd + charCount) 
                    {
                        sb.Append(input.Substring(iEnd, charCount));
                        sb.Append(breakText);
                    }
                    else
                        sb.Append(input.Substring(iEnd)); // Done
                }
            }
            else
            {
                // Normal wordwrap: break on spaces
                string[] words = input.Split(' ');
                // Example without cutOff, charCount 5, input "aa bb cc": "aa" counts 3, then "bb"
                // brings it to 6, which exceeds 5, so a break goes before "bb". The counter then
                // restarts at zero without counting "bb", and "cc" brings it only to 3, giving "aa
                // <br>bb cc". The first word never gets a break in front, however long it is.
                for (int i = 0; i < words.Length; i++)
                {
                    iEnd += words[i].Length + 1;
                    if (i != 0 && iEnd > charCount)
                    {
                        sb.Append(breakText);
                        iEnd = 0;
                    }
                    sb.Append(words[i] + " ");
                }
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// Rewrites CompleteName in place through ref, cutting it into pieces of at most
        /// ReferenceValue characters joined by BreakText. A piece is shortened to end before its
        /// last space, unless that space is the piece's first character. Names shorter than
        /// ReferenceValue are left untouched, and ReferenceValue must be positive. Example with
        /// ReferenceValue 4: "abcdefghij" becomes "abcd", "efgh" and "ij" joined by BreakText. For
        /// "ab cd efgh" the first piece is "ab", and the space at the cut starts the next piece.
        /// </summary>
        private void BreakLongWord(ref string CompleteName, int ReferenceValue, string BreakText)
        {
            if (CompleteName.Length < ReferenceValue)
            {
                return;
            }
            string TempNameResult = string.Empty;
            int DevidedBy = CompleteName.Length;
            int Div = DevidedBy / ReferenceValue;
            int I = 0;
            while (I < CompleteName.Length)
            {
                string CutNamePart = string.Empty;
                int NewPos = ReferenceValue + I;
                if (NewPos < CompleteName.Length)
                {
                    CutNamePart = CompleteName.Substring(I, ReferenceValue);
                }
                else if (I <= CompleteName.Length)
                {
                    CutNamePart = CompleteName.Substring(I);
                }
                // A space at index 0 and no space at all are handled alike: the index is forced to
                // 0, then to ReferenceValue, so the piece is kept whole.
                int LongestWordPartIndex = CutNamePart.LastIndexOf(" ");
                // Check if string contains a <space> -character
                if (LongestWordPartIndex < 0)
                {
                    LongestWordPartIndex = 0;
                }
                if (LongestWordPartIndex > 0)
                {
                    CutNamePart = CutNamePart.Substring(0, LongestWordPartIndex);
                }
                if (LongestWordPartIndex == 0)
                {
                    LongestWordPartIndex = ReferenceValue;
                }
                if (TempNameResult.Length == 0)
                {
                    TempNameResult = CutNamePart;
                }
                else
                {
                    TempNameResult = TempNameResult + BreakText + CutNamePart;
                }
                I = I + LongestWordPartIndex;
            }
            CompleteName = TempNameResult;
        }

        /// <summary>
        /// Stores value under Key in either case: an existing non-null entry is replaced through
        /// the indexer, otherwise Session.Add creates it. The handlers use it for every settings
        /// key that the refresh methods read back.
        /// </summary>
        private void WriteToSession(string Key, object value)
        {
            if (Session[Key] != null)
            {
                Session[Key] = value;
            }
            else
            {
                Session.Add(Key, value);
            }
        }

        /// <summary>
        /// Runs on every request before the control events. Session["LoggedOn"] must be set, and on
        /// first load so must Session["Profile"] and Session["FilterString"], because ToString on a
        /// missing entry throws. The first-load branch sets defaults, fills the quick selector and
        /// binds the grids; the closing block runs on postbacks too.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            StringBuilder CssStyleSheet = new StringBuilder();
            // Redirect ends the current response by default, so nothing below runs for a user
            // marked as logged off. The comparison ignores case, so "False" and "false" both
            // redirect.
            if (Session["LoggedOn"].ToString().ToUpper(CultureInfo.InvariantCulture) == "FALSE")
            {
                Response.Redirect("login.aspx");
            }
            // The stylesheet script is rebuilt from the StyleSheet application setting on every
            // request, because startup scripts registered in one response are not sent again with
            // the next.
            unit_aspnetFunctions.ChangeStyleSheet(ref CssStyleSheet, unit_aspnetFunctions.GetApplicationSetting("StyleSheet"));
            ClientScript.RegisterStartupScript(this.GetType(), "ChangeStyleSheet", CssStyleSheet.ToString());

            if (IsPostBack == false)
            {
                // Defaults fill only missing keys, so a page reopened in the same session keeps
                // its earlier view and nested page.
                if (Session["DetailsType"] == null)
                {
                    WriteToSession("DetailsType", "0");
                }
                if (Session["CurrentPage"] == null)
                {
                    WriteToSession("CurrentPage", "0");
                }
                // A profile containing "West" anywhere, compared case-sensitively, gets the
                // acknowledge, lock and unlock buttons disabled on first load.
                if (Session["Profile"].ToString().IndexOf("West") != -1)
                {
                    ButtonAcknowledge.Enabled = false;
                    ButtonLock.Enabled = false;
                    ButtonUnlock.Enabled = false;
                }
                {
                    Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
                    Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
                }
                Response.AppendHeader("Pragma", "No-cache");

                // The quick selector is refilled from the WBAlias data on each first load; its
                // first entry is a prompt, not a system.
                DropDownListQuickSystemSelector.Items.Clear();
                DropDownListQuickSystemSelector.Items.Add("Select system:");
                DataSet ds = new DataSet();
                dataAccess.odbcData.Fill(ds, "WBAlias");
                string currentFilter = Session["FilterString"].ToString();
                // A FilterString without '*' is used as a DataTable.Select expression, and systems
                // named "unknown" in any case are left out. A filter containing '*' is not
                // applied, and every row is listed, unknown ones included. Select runs on the
                // underlying table, so a filter on the default view would not apply here.
                if (currentFilter.IndexOf('*') == -1)
                {
                    DataView dv = ds.Tables[0].DefaultView;
                    DataRow[] dr = dv.Table.Select(currentFilter);
                    foreach (DataRow row in dr)
                    {
                        if (row["SystemName"].ToString().ToLower() != "unknown")
                        {
                            DropDownListQuickSystemSelector.Items.Add(row["SystemName"].ToString());
                        }
                    }
                }
                else
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        DropDownListQuickSystemSelector.Items.Add(row["SystemName"].ToString());
                    }
                }
                // First load binds with true. GridViewMaster has no rows yet, so nothing new is
                // captured, and ticks saved earlier in the session are restored.
                this.GetWBMessages(true);
            }
            {
                try
                {
                    // HeaderRow can be null, for example when the grid has not been bound with
                    // rows, and Session["MessageView"] may be missing. Both cases throw inside the
                    // try, are ignored, and leave the header checkbox unchanged. The checkbox is
                    // enabled only for the "Current" view.
                    HtmlInputCheckBox HeaderCheckBox = (HtmlInputCheckBox)GridViewMaster.HeaderRow.FindControl("HeaderCheckBox");
                    if (HeaderCheckBox != null)
                    {
                        if (Session["MessageView"].ToString() == "Current")
                        {
                            HeaderCheckBox.Disabled = false;
                        }
                        else
                        {
                            HeaderCheckBox.Disabled = true;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Left empty so that RenderControl on GridViewMaster in getMessageMD5 does not throw. The
        /// base Page implementation rejects controls rendered outside the server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        /// <summary>
        /// Compile a checksum from the GridView so that we can tell
        /// whether it has contents from a previous render or not.
        /// This is such overkill ....
        /// </summary>
        /// <returns></returns>
        private string getMessageMD5()
        {
            // Change the object graph into a stream
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(string));
            // The grid is rendered to HTML, that markup is XML-serialized as a string, and the
            // resulting bytes are hashed with SHA-1 and Base64-encoded into a 28-character text.
            // Any change in the rendered rows, images, labels or paging changes the value, which
            // GetWBMessages compares with Session["MessageMD5"].
            StringBuilder builder = new StringBuilder();
            StringWriter writer = new StringWriter(builder);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(writer);
            // The markup produced here goes only into the hash, not into the response. It is taken
            // after GetWBMessages has bound the grid, so it reflects this request's data.
            this.GridViewMaster.RenderControl(htmlWriter);
            MemoryStream memoryStream = new MemoryStream();
            serializer.Serialize(memoryStream, builder.ToString());
            byte[] bytes = memoryStream.ToArray();

            // Create the SHA1 object from the bytes
            SHA1CryptoServiceProvider hash =
                new SHA1CryptoServiceProvider();
            byte[] data = hash.ComputeHash(bytes);
            string serializedObjectHash = Convert.ToBase64String(data);

            // Clear up resources
            hash.Clear();
            hash.Dispose();
            htmlWriter.Close();
            htmlWriter.Dispose();
            writer.Close();
            writer.Dispose();
            memoryStream.Close();
            memoryStream.Dispose();

            return serializedObjectHash;
        }

        /// <summary>
        /// Central refresh, used by page load and by the handlers that change the view. It picks
        /// the message query from DetailsType, TableType and MessageType, and saves checkbox ticks
        /// when useCached is true. It then fills and binds GridViewMaster with the session filter
        /// and page and refills the system dropdown. Finally it reads the update time, raises the
        /// notification popup when the grid hash changed, and syncs the radio buttons and countdown
        /// script. Session["DetailsType"] and Session["FilterString"] must hold values.
        /// </summary>
        private void GetWBMessages(bool useCached)
        {
            // Handle Historic request
            int iType = int.Parse(Session["DetailsType"].ToString());
            // The table list, the rows and the parameters are all cleared because dsWbMessages and
            // its command belong to the per-request dataAccess object. Without this, a second call
            // in the same request would keep the previous table and the previous @type value.
            dataAccess.dsWbMessages.Tables.Clear();
            dataAccess.dsWbMessages.Clear();

            dataAccess.cmdWbMessages.SelectCommand.Parameters.Clear();

            // Set type of messages: current, acknowledged or solved
            string sTableType = "WBMessages";
            if (Session["TableType"] != null)
            {
                sTableType = Session["TableType"].ToString();
            }
            // DetailsType 0 and 1 set the command text and add @type. Value 2 sets neither here:
            // the solved view gets its text from the MessageType branch below, because
            // RadioButtonSelectSolved_CheckedChanged writes MessageType "1" together with
            // DetailsType "2".
            if (iType == 0)
            {
                if (sTableType == "WBMessages")
                    dataAccess.cmdWbMessages.SelectCommand.CommandText =
                        "SELECT * FROM wbmessages ";
                else
                    dataAccess.cmdWbMessages.SelectCommand.CommandText =
                        "SELECT * FROM wbmessages ";
                dataAccess.cmdWbMessages.SelectCommand.Parameters.AddWithValue("@type", iType);
            }
            if (iType == 1)
            {
                if (sTableType == "WBMessages")
                    dataAccess.cmdWbMessages.SelectCommand.CommandText =
                        "SELECT * FROM wbmessages ";
                else
                    dataAccess.cmdWbMessages.SelectCommand.CommandText =
                        "SELECT * FROM wbmessages ";
                dataAccess.cmdWbMessages.SelectCommand.Parameters.AddWithValue("@type", iType);
            }
            // MessageType "1" replaces the text chosen above but leaves any @type parameter in
            // place.
            if (Session["MessageType"] != null && Session["MessageType"].ToString() == "1")
            {
                if (sTableType == "WBMessages")
                    dataAccess.cmdWbMessages.SelectCommand.CommandText =
                        "SELECT * FROM wbmessages2 ";
                else
                    dataAccess.cmdWbMessages.SelectCommand.CommandText =
                        "SELECT * FROM wbmessages2 ";
            }

            // save HeaderCheckbox check status to session
            if (useCached)
            {
                // Before the grid is rebound, the checkboxes of every nested grid are recorded in
                // row order. A ticked item adds its message ID text, and an unticked one adds the
                // string "False" as a filler. The capture must come before DataBind, because
                // RowDataBound calls ExpandDataGrid(true, ...), which ticks again every item whose
                // ID appears in this list. The list is written after each master row, so the last
                // write holds all rows.
                ArrayList ObjectnameArray = new ArrayList();
                foreach (GridViewRow row in GridViewMaster.Rows)
                {
                    DataGrid CurrentDataGrid = (DataGrid)row.FindControl("DataGridMain");
                    foreach (DataGridItem item in CurrentDataGrid.Items)
                    {
                        HtmlInputCheckBox checkbox = item.FindControl("CheckBoxDataGridMain") as HtmlInputCheckBox;
                        if (checkbox != null && checkbox.Checked == true)
                        {
                            // add the name of the selected object to the arraylist:
                            Label MessageID = item.FindControl("LabelDataGridMessageID") as Label;
                            ObjectnameArray.Add(MessageID.Text);
                        }
                        else
                        {
                            ObjectnameArray.Add(false.ToString());
                        }
                    }
                    this.WriteToSession("ObjectNameArray", ObjectnameArray);
                }
            }

            // Get the results
            dataAccess.cmdWbMessages.Fill(dataAccess.dsWbMessages);
            // A filter with no '*' is set as the row filter of the default view that the grid
            // binds; a filter containing '*' binds every row.
            string myGoodMessageFilter = Session["FilterString"].ToString();

            if (dataAccess.dsWbMessages.Tables[0].Rows.Count > 0)
            {
                GridViewMaster.Visible = true;
                PanelOK.Visible = false;
                if (myGoodMessageFilter.IndexOf('*') == -1)
                {
                    dataAccess.dsWbMessages.Tables[0].DefaultView.RowFilter = myGoodMessageFilter;
                    GridViewMaster.DataSource = dataAccess.dsWbMessages.Tables[0].DefaultView;
                }
                else
                {
                    GridViewMaster.DataSource = dataAccess.dsWbMessages.Tables[0].DefaultView;
                }
                // Just to make sure a valid page index is set
                try
                {
                    // CurrentGridPage may be missing, since ToString on null throws, or may not be
                    // a number. Any exception from the parse or the bind falls back to the first
                    // page. The stored value may be a string or an int, because both print as
                    // digits.
                    GridViewMaster.PageIndex = int.Parse(Session["CurrentGridPage"].ToString());
                    GridViewMaster.DataBind();
                }
                catch
                {
                    GridViewMaster.PageIndex = 0;
                    GridViewMaster.DataBind();
                }

                // The system dropdown gets one entry per matching message row, so a system with
                // several messages appears several times. Select runs on the table, so the filter
                // is applied again as an expression rather than taken from the view.
                DropDownListSystems.Items.Clear();
                DataView DataView = (DataView)GridViewMaster.DataSource;
                if (myGoodMessageFilter.IndexOf('*') == -1)
                {
                    DataRow[] dr = DataView.Table.Select(myGoodMessageFilter);
                    foreach (DataRow row in dr)
                    {
                        DropDownListSystems.Items.Add(row["SystemName"].ToString());
                    }
                }
                else
                {
                    foreach (DataRow row in DataView.Table.Rows)
                    {
                        DropDownListSystems.Items.Add(row["SystemName"].ToString());
                    }
                }
                // Sorting happens before the prompt is inserted, so "Select system" stays at index
                // 0, the index DropDownListSystems_SelectedIndexChanged ignores.
                SortDropDownList(DropDownListSystems);
                DropDownListSystems.Items.Insert(0, "Select system");
                DropDownListSystems.Enabled = true;
                DropDownListSortSystems.Enabled = true;
            }
            else
            {
                // With no rows, the OK panel replaces the grid and both dropdowns are disabled.
                PanelOK.Visible = true;
                GridViewMaster.Visible = false;
                DropDownListSystems.Enabled = false;
                DropDownListSortSystems.Enabled = false;
            }

            // This is the number of waiting items that pop up
            // as a returned value from the stored procedure that counts the messages
            // The Data from the stored procedure are displayed separately
            if (dataAccess.Connection.State == System.Data.ConnectionState.Closed)
            {
                // cmdWbCount needs an open connection, whereas the adapter Fill calls above open
                // and close a closed connection themselves.
                dataAccess.Connection.Open();
            }
            SqlDataReader dr1 = dataAccess.cmdWbCount.ExecuteReader();
            dr1.Read();
            // The first row's wmessagecount column is cast to DateTime and used below as the last
            // update time. A missing row or a non-date value throws here.
            DateTime lastUpdateTime = (DateTime)dr1["wmessagecount"];
            DateTime lastChangeTime = DateTime.MinValue;
            // The application entry is shared by all sessions. When it is absent,
            // DateTime.MinValue lets the database time win the comparison below.
            object o =
                Application["HighestAlarmTimestamp"];
            if (o != null)
            {
                lastChangeTime = Convert.ToDateTime(o);
            }

            dataAccess.Connection.Close();

            //-------- Try to compile a combined checksum (or unique key) each time the page is loaded
            // This includes the GridView contents, the messages and the popup window
            string newMessageMD5 = this.getMessageMD5();
            if (Session["MessageMD5"] != null)
            {
                string oldMessageMD5 = Session["MessageMD5"].ToString();
                if (newMessageMD5 != oldMessageMD5)
                {
                    this.stupidMethod();
                }
            }

            //-------- Compile a new checksum and save it to session
            Session.Add("MessageMD5", newMessageMD5);

            // Previous highest message timestamp: get it from stored proc result set
            this.WriteToSession("HighestAlarmTimestamp",
                lastUpdateTime);

            // The label shows the application-wide timestamp when it is later than the database
            // time, otherwise the database time just stored in the session. For example, an
            // application value of 10:05 and a database value of 10:00 show 10:05.
            if (lastChangeTime > lastUpdateTime)
            {
                if (Application["HighestAlarmTimestamp"] != null)
                {

                    LabelLastUpdate.Text = "Updated: " +
                        Application["HighestAlarmTimestamp"].ToString();
                }
            }
            else
            {
                LabelLastUpdate.Text = "Updated: " +
                    Session["HighestAlarmTimestamp"].ToString();
            }

            {
                // A database time one hour or more in the past adds a warning image with ID
                // didNotAcceptUpdate to PanelTop, unless one is already there. That check matters
                // because several handlers run GetWBMessages more than once per request. With the
                // clock at 12:00, a time of exactly 11:00 already counts as stale, because the
                // test is <=. Dynamically added controls are not recreated on later postbacks, so
                // the image is added again on each stale request.
                if (lastUpdateTime <= System.DateTime.Now.AddHours(-1))
                {
                    // The data seems to be very old; add informational text
                    bool bThereIsAlready = false;

                    foreach (System.Web.UI.Control controlLoop in this.PanelTop.Controls)
                    {
                        if (controlLoop.ID == "didNotAcceptUpdate")
                        {
                            // Avoid adding multiple warning images
                            bThereIsAlready = true;
                            break;
                        }
                    }

                    if (!bThereIsAlready)
                    {
                        Image newControl = new Image();
                        newControl.ImageUrl = "Resources/stars.gif";
                        newControl.ToolTip = "Hit Wait-Box has not been updated for at least one hour";
                        newControl.ID = "didNotAcceptUpdate";
                        this.PanelTop.Controls.Add(newControl);
                        this.LabelLastUpdate.ToolTip = "Hit Wait-Box has not been updated for at least one hour";
                    }
                }

                // The radio buttons are set from DetailsType, so the visible choice follows the
                // DetailsType used for the query.
                if (iType == 2)
                {
                    // Goto solved
                    RadioButtonSelectAcknowledged.Checked = false;
                    RadioButtonSelectCurrent.Checked = false;
                    RadioButtonSelectSolved.Checked = true;
                }

                if (iType == 1)
                {
                    // Goto acknowledged
                    RadioButtonSelectAcknowledged.Checked = true;
                    RadioButtonSelectCurrent.Checked = false;
                    RadioButtonSelectSolved.Checked = false;
                }

                if (iType == 0)
                {
                    // Goto currently active
                    RadioButtonSelectAcknowledged.Checked = false;
                    RadioButtonSelectSolved.Checked = false;
                    RadioButtonSelectCurrent.Checked = true;
                }
                // PreSetCountdownTimer reads RadioButtonSelectCurrent.Checked, so it must run
                // after the radio buttons are set above.
                this.PreSetCountdownTimer();
            }

        }

        /// <summary>
        /// Registers a startup script that calls a client function named openMessageNotification,
        /// blurs the messageNotification window and focuses this one. For browsers reported as IE
        /// it also moves that window to screen position 5000, 5000. RegisterStartupScript keeps
        /// only the first script per type and key, so a request with several refreshes sends this
        /// script once. Script tags are added by the call.
        /// </summary>
        private void stupidMethod()
        {
            string BrowserType = Request.Browser.Browser.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture);

            StringBuilder MessageNotificationBuilder = new StringBuilder();
            if (BrowserType == "IE")
            {
                MessageNotificationBuilder.Append(Environment.NewLine +
                    "openMessageNotification()" + Environment.NewLine);
                MessageNotificationBuilder.Append("messageNotification.moveTo(5000, 5000);" + Environment.NewLine);
                MessageNotificationBuilder.Append("messageNotification.blur();" + Environment.NewLine);
                MessageNotificationBuilder.Append("self.focus();" + Environment.NewLine);
            }
            else
            {
                MessageNotificationBuilder.Append(Environment.NewLine +
                    "openMessageNotification()" + Environment.NewLine);
                MessageNotificationBuilder.Append("messageNotification.blur();" + Environment.NewLine);
                MessageNotificationBuilder.Append("self.focus();" + Environment.NewLine);
            }
            ClientScript.RegisterStartupScript(this.GetType(), "openMessageNotificationScript", MessageNotificationBuilder.ToString(), true);
        }

        /// <summary>
        /// Acts only for the Current view and only when Application["TimerStatus"] is set. Its text
        /// is registered as-is under the key "counting" without added script tags, so the stored
        /// text must carry its own. LabelRealTime is hidden unless that text contains "disabled" in
        /// any case.
        /// </summary>
        private void PreSetCountdownTimer()
        {
            if (RadioButtonSelectCurrent.Checked && Application["TimerStatus"] != null)
            {
                if (!ClientScript.IsStartupScriptRegistered("counting"))
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "counting", Application["TimerStatus"].ToString());
                }
                if (!Application["TimerStatus"].ToString().ToLower().Contains("disabled"))
                {
                    LabelRealTime.Visible = false;
                }
            }
        }

        /// <summary>
        /// Maps Session["Ordering"] to exactly ASC or DESC, ignoring case and treating any other
        /// value as ASC, so only these two words are concatenated into the detail SQL. The key must
        /// exist.
        /// </summary>
        private string GetSortOrder()
        {
            return Session["Ordering"].ToString().ToUpper(CultureInfo.InvariantCulture) == "DESC" ? "DESC" : "ASC";
        }

        private void ExpandDataGrid(bool useCached, DataGrid myDataGrid, string mySystemName)
        {
            // The default column list. MessageType "1" switches to a list that adds Description
            // and the shelve columns and returns LockedBy under the name Locked, so the two fills
            // produce differently shaped tables.
            String subQuery = "SELECT MessageID, ObjectID, SystemID, ObjectName, SystemName, OperatorName, DateTime, State, Locked, LockTime, LockedBy, AckTime, AckOperator, SolvedMessage, SolvedTime, SolvedOperator FROM WBMesaAlarmMessageHist susbsond ";
            String tempDate = "susbsond";
            if (Session["MessageType"] != null)
            {
                if (Session["MessageType"].ToString() == "1")
                {
                    subQuery = "SELECT MessageID, ObjectID, SystemID, ObjectName, SystemName, DateTime, Description, State, OperatorName, LockedBy as Locked, LockTime, LockedBy, AckTime, AckOperator, SolvedMessage, SolvedTime, SolvedOperator, ShelveTime, ShelvePeriod, ShelveOperator FROM WBMesaAlarmMessageHist susbsond ";
                }
            }

            string myStoredProc = String.Empty;
            ArrayList ObjectArrayList = new ArrayList();
            this.ExpandPanel();
            // The parameters are looked up by name, so cmdWbDetails must already define @address,
            // @type and @limit. DetailsType 0 looks back five years; any other type looks back
            // Application["MessageHistoryDays"] days, so "30" sets @limit to now minus 30 days.
            // Both keys must hold integers.
            int iType = int.Parse(Session["DetailsType"].ToString());
            dataAccess.cmdWbDetails.SelectCommand.Parameters["@address"].Value = mySystemName;
            dataAccess.cmdWbDetails.SelectCommand.Parameters["@type"].Value = iType;
            if (iType == 0)
            {
                dataAccess.cmdWbDetails.SelectCommand.Parameters["@limit"].Value = System.DateTime.Now.AddYears(-5);
            }
            else
            {
                dataAccess.cmdWbDetails.SelectCommand.Parameters["@limit"].Value =
                    System.DateTime.Now.AddDays(
                    -1 * int.Parse(Application["MessageHistoryDays"].ToString()));
            }
            // ExpandDataGridSP picks the WHERE clause and is also the header cell index in
            // DataGridMain_ItemDataBound. 3 and 10 exclude the manual-snapclear, cleared and
            // solved states, and 4 filters by address only, with no type or date. 5, 6 and 7 keep
            // manual-snapclear, cleared and solved respectively, and 8 keeps locked rows. 9 and
            // any other number add nothing, leaving no WHERE or ORDER BY. Apart from constants,
            // only the ASC/DESC word is concatenated; values travel as parameters. A missing or
            // non-numeric value throws.
            int StoredProc = int.Parse(Session["ExpandDataGridSP"].ToString());
            switch (StoredProc)
            {
                case 3:
                    myStoredProc =
                        " where susbsond.address = @address AND susbsond.type = @Type AND " + tempDate +
                        ".DateTime >= @Limit AND State <> 'manual-snapclear' and State <> 'cleared' and State <> 'solved' ORDER BY DateTime " +
                        this.GetSortOrder();
                    break;
                case 4:
                    myStoredProc = " where susbsond.address = @address ORDER BY DateTime " + this.GetSortOrder();
                    break;
                case 5:
                    myStoredProc =
                        " where susbsond.address = @address AND susbsond.type = @Type AND " + tempDate +
                        ".DateTime >= @Limit AND (State = 'manual-snapclear') ORDER BY DateTime " +
                        this.GetSortOrder();
                    break;
                case 6:
                    myStoredProc =
                        " where susbsond.address = @address AND susbsond.type = @Type AND " + tempDate +
                        ".DateTime >= @Limit AND (State = 'cleared') ORDER BY DateTime " +
                        this.GetSortOrder();
                    break;
                case 7:
                    myStoredProc =
                        " where susbsond.address = @address AND susbsond.type = @Type AND " + tempDate +
                        ".DateTime >= @Limit AND (State = 'solved') ORDER BY DateTime " +
                        this.GetSortOrder();
                    break;
                case 8:
                    myStoredProc =
                        " where susbsond.address = @address AND susbsond.type = @Type AND " + tempDate +
                        ".DateTime >= @Limit AND (Locked = 1) ORDER BY DateTime " +
                        this.GetSortOrder();
                    break;
                case 10:
                    myStoredProc =
                        " where susbsond.address = @address AND susbsond.type = @Type AND " + tempDate +
                        ".DateTime >= @Limit AND (State <> 'manual-snapclear' and State <> 'cleared' and State <> 'solved') ORDER BY DateTime " +
                        this.GetSortOrder();
                    break;
                case 9:
                    break;
            }
            dataAccess.cmdWbDetails.SelectCommand.CommandText = subQuery + myStoredProc;
            // Dropping every table, not just its rows, lets Fill create WBMessages afresh with the
            // columns of whichever query was chosen. Filling an existing table would add the other
            // query shape's columns to it.
            if (DataSetDatagridMain.Tables["WBMessages"] != null)
            {
                DataSetDatagridMain.Tables["WBMessages"].Clear();
            }
            DataSetDatagridMain.Tables.Clear();
            dataAccess.cmdWbDetails.Fill(DataSetDatagridMain, "WBMessages");
            myDataGrid.DataSource = DataSetDatagridMain.Tables["WBMessages"];
            // MessageRowCount is mapped to its row-count list entry. Any unlisted value, including
            // the "0" written for the last entry, selects index 8. This mapping is the reverse of
            // DropDownListSelectRowcount_SelectedIndexChanged.
            switch (int.Parse(Session["MessageRowCount"].ToString()))
            {
                case 5:
                    DropDownListSelectRowcount.SelectedIndex = 0;
                    break;
                case 10:
                    DropDownListSelectRowcount.SelectedIndex = 1;
                    break;
                case 15:
                    DropDownListSelectRowcount.SelectedIndex = 2;
                    break;
                case 20:
                    DropDownListSelectRowcount.SelectedIndex = 3;
                    break;
                case 30:
                    DropDownListSelectRowcount.SelectedIndex = 4;
                    break;
                case 40:
                    DropDownListSelectRowcount.SelectedIndex = 5;
                    break;
                case 50:
                    DropDownListSelectRowcount.SelectedIndex = 6;
                    break;
                case 100:
                    DropDownListSelectRowcount.SelectedIndex = 7;
                    break;
                default:
                    DropDownListSelectRowcount.SelectedIndex = 8;
                    break;
            }
          
            // Index 8 shows every row on one page: the page size becomes the row count, with a
            // minimum of 1 so an empty result still has a valid size. For example, 12 rows give
            // PageSize 12 and 0 rows give 1.
            myDataGrid.PageSize = DropDownListSelectRowcount.SelectedIndex != 8 ? int.Parse(Session["MessageRowCount"].ToString())
                : Math.Max(1, DataSetDatagridMain.Tables["WBMessages"].Rows.Count);
            // Just to make sure a valid page index is set
            try
            {
                // CurrentPage is shared by every nested grid. A page beyond this grid's page count
                // makes DataBind throw, and the catch rebinds at page 0. For example, a stored 3
                // on a grid with two pages shows its first page.
                myDataGrid.CurrentPageIndex = int.Parse(Session["CurrentPage"].ToString());
                myDataGrid.DataBind();
            }
            catch
            {
                myDataGrid.CurrentPageIndex = 0;
                myDataGrid.DataBind();
            }
            // Each displayed item is compared with every saved entry, and a match ticks its
            // checkbox and applies the styled-cells class. The "False" filler entries match no
            // numeric message ID. Items on other pages are not in Items, so their ticks remain
            // only in the saved list.
            if (useCached && Session["ObjectNameArray"] != null)
            {
                ObjectArrayList = (ArrayList)Session["ObjectNameArray"];
				foreach (DataGridItem item in myDataGrid.Items)
				{
					for (int x = 0; x < ObjectArrayList.Count; x++)
					{
						Label MessageID = item.FindControl("LabelDataGridMessageID") as Label;
						if (ObjectArrayList[x].ToString() == MessageID.Text)
						{
							HtmlInputCheckBox checkbox = item.FindControl("CheckBoxDataGridMain") as HtmlInputCheckBox;
							checkbox.Checked = true;
							item.CssClass = "styled-cells";
						}
					}
				}
            }
        }

        /// <summary>
        /// Loads the ExpandPanel.js embedded resource and registers it as a startup script under
        /// "ExpandPanelScript" without added script tags, so the resource must include them.
        /// RegisterStartupScript keeps only the first script per type and key, so the calls from
        /// every ExpandDataGrid run add it once.
        /// </summary>
        private void ExpandPanel()
        {
            string script = unit_aspnetFunctions.GetEmbeddedResource("ExpandPanel.js");
            if (!ClientScript.IsStartupScriptRegistered("ExpandPanel"))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "ExpandPanelScript", script.ToString());
            }
        }

        /// <summary>
        /// Closes and disposes the per-request connection at the end of the page life cycle, after
        /// rendering, whether the handlers left it open or closed.
        /// </summary>
        protected override void OnUnload(EventArgs e)
        {
            this.dataAccess.Connection.Close();
            this.dataAccess.Connection.Dispose();
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the data set exists during the Init
        /// event. Outside the designer, a new DataAccess is built from
        /// Application["ConnectionString"] on every request. Every query and update in this class
        /// goes through it.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
            if (!this.DesignMode)
            {
                this.dataAccess = new DataAccess(Application["ConnectionString"].ToString());
            }
        }

        protected void ButtonLock_Click(object sender, System.EventArgs e)
        {
            Session.Remove("MessageMD5");

            foreach (GridViewRow row in GridViewMaster.Rows)
            {
                DataGrid CurrentDataGrid = (DataGrid)row.FindControl("DataGridMain");
                int Counter = 0;
                bool ErrorInFirstOperation = false;
                foreach (DataGridItem item in CurrentDataGrid.Items)
                {
                    HtmlInputCheckBox checkbox = item.FindControl("CheckBoxDataGridMain") as HtmlInputCheckBox;
                    if (checkbox != null && checkbox.Checked == true)
                    {
                        // there is a checkbox in each row, lock or unlock only the selected ones
                        Label Priority = item.FindControl("LabelDataGridPriority") as Label;
                        if (Priority.Text.ToUpper(CultureInfo.InvariantCulture) == "INFORMATIONAL" &&
                            ((Label)item.FindControl("LabelDataGridLockedBy")).Text.ToLower(CultureInfo.InvariantCulture).IndexOf(Session["Domain"].ToString().ToLower(CultureInfo.InvariantCulture) + "\\" + Session["UserName"].ToString().ToLower(CultureInfo.InvariantCulture)) == -1)
                        {
                            ErrorInFirstOperation = true;
                            continue;
                        }
                        Label MessageID = item.FindControl("LabelDataGridMessageID") as Label;
                        int ObjectId = int.Parse(MessageID.Text);
                        dataAccess.cmdLockObject.Parameters["@MessageID"].Value = ObjectId.ToString();
                        // Set Locked to true or false, depending on button type:
                        if (sender is Button)
                        {
                            // If the sender is not a Button, @locked keeps the value set for an
                            // earlier item.
                            if (((Button)sender).CommandName == "Lock")
                            {
                                dataAccess.cmdLockObject.Parameters["@locked"].Value = '1';
                            }
                            else
                            {
                                dataAccess.cmdLockObject.Parameters["@locked"].Value = '0';
                            }
                        }

                        dataAccess.cmdLockObject.Parameters["@LockedBy"].Value = Session["Domain"].ToString()
                            + '\\' + Session["UserName"].ToString();
                        // The connection opened for the first item is reused for the rest. Each
                        // update must affect exactly one row; any other count is logged as a
                        // warning instead of being shown.
                        if (dataAccess.Connection.State != ConnectionState.Open)
                        {
                            dataAccess.Connection.Open();
                        }
                        if (dataAccess.cmdLockObject.ExecuteNonQuery() != 1)
                        {
                            unit_aspnetFunctions.LogEvent("HitWaitBox", "HitWaitBox",
                                "Tried to lock (or unlock using locked=0) an object using command " + ((Button)sender).CommandName +
                                ", but failed for some reason. The Locked property of this item does not match the method and it probably is because of a race condition. MessageID="
                                + ObjectId.ToString(),
                                System.Diagnostics.EventLogEntryType.Warning, 10);
                        }
                        else
                        {
                            Counter++;
                        }
                    }
                }

                // Close, Open and the conditional Close leave the connection closed before the
                // refresh, whose adapters open it themselves.
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                if (dataAccess.Connection.State == System.Data.ConnectionState.Open)
                {
                    dataAccess.Connection.Close();
                }
                // Clear the datagrid
                DataSetDatagridMain.Clear();
                // Passing false skips saving the current ticks. Rebinding GridViewMaster still
                // restores ticks from the list an earlier refresh saved, because RowDataBound
                // always passes true.
                this.GetWBMessages(false);
                // Verify the user about (possibly incomplete) lock operation
                if (ErrorInFirstOperation)
                {
                    Alerts.Show("Some informational items were already locked in this operation and thus left unchanged (when processing in " +
                        "descending priority, this statement is probably erroneous).");
                }
            }
        }

        /// <summary>
        /// Opens a window named _SEARCH: browsers reported as IE get a fixed web-search address,
        /// other browsers an empty window. The grids are then refreshed without saving ticks.
        /// </summary>
        protected void ImageButtonSearchCyvaTro_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Request.Browser.Browser.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IE")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "tInject", "window.open('https://www.google.com/search?hl=en&q=HP+TeMIP%2FWait+box+messages', '_SEARCH', 'toolbar=yes,menubar=yes,location=yes,scrollbars=yes');", true);
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "tInject", "window.open('', '_SEARCH');", true);
            }
            this.GetWBMessages(false);
        }

        /// <summary>
        /// Translates the selected row-count entry into Session["MessageRowCount"]. Indexes 0 to 7
        /// give 5, 10, 15, 20, 30, 40, 50 and 100, and index 8 gives "0", which ExpandDataGrid
        /// reads back as all rows on one page. Any other index leaves the setting unchanged.
        /// </summary>
        protected void DropDownListSelectRowcount_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int Cursel = DropDownListSelectRowcount.SelectedIndex;
            switch (Cursel)
            {
                case (0):
                    this.WriteToSession("MessageRowCount", "5");
                    break;
                case (1):
                    this.WriteToSession("MessageRowCount", "10");
                    break;
                case (2):
                    this.WriteToSession("MessageRowCount", "15");
                    break;
                case (3):
                    this.WriteToSession("MessageRowCount", "20");
                    break;
                case (4):
                    this.WriteToSession("MessageRowCount", "30");
                    break;
                case (5):
                    this.WriteToSession("MessageRowCount", "40");
                    break;
                case (6):
                    this.WriteToSession("MessageRowCount", "50");
                    break;
                case (7):
                    this.WriteToSession("MessageRowCount", "100");
                    break;
                case (8):
                    this.WriteToSession("MessageRowCount", "0");
                    break;
            }
            this.GetWBMessages(true);
        }

        /// <summary>
        /// Acknowledges messages in one of two ways. A ticked header checkbox sends one cmdWbFast
        /// call covering all rows; otherwise each ticked item is checked and updated with
        /// cmdWbUpdate. The stored hash is removed first, so the refresh after the updates raises
        /// no notification.
        /// </summary>
        protected void ButtonAcknowledge_Click(object sender, System.EventArgs e)
        {
            Session.Remove("MessageMD5");

            // The grid has no header row while there are no messages.
            HtmlInputCheckBox HeaderCheckBox = GridViewMaster.HeaderRow == null ? null : (HtmlInputCheckBox)GridViewMaster.HeaderRow.FindControl("HeaderCheckBox");
            if (HeaderCheckBox != null && HeaderCheckBox.Checked == true)
            {
                // Update all rows
                if (dataAccess.Connection.State != ConnectionState.Open)
                {
                    dataAccess.Connection.Open();
                }
                dataAccess.cmdWbFast.Parameters.Clear();
                dataAccess.cmdWbFast.Parameters.AddWithValue("@operatorName", Session["Domain"].ToString()
                    + '\\' + Session["UserName"].ToString());
                
                SqlParameter param = new SqlParameter(@"@ackTime", SqlDbType.DateTime);
                param.Value = DateTime.Now;
                dataAccess.cmdWbFast.Parameters.Add(param);

                // ExecuteNonQuery returns -1 when the server reports no row count, for example
                // under SET NOCOUNT ON, so -1 gets the "nothing or unknown" message. Any other
                // value, 0 included, is reported as the number of lines.
                int i = dataAccess.cmdWbFast.ExecuteNonQuery();
                if (i == -1)
                {
                    unit_aspnetFunctions.LogEvent("HitWaitBox", "HitWaitBox",
                        "Tried to acknowledge (ack) an object, but failed for some reason",
                        System.Diagnostics.EventLogEntryType.Warning, 10);
                    Alerts.Show("It was found that nothing was acknowledged at once (this selects all rows);" +
                        "it could be that acknowledgement count could not be retrieved or that no rows were acknowlegded.");
                }
                else
                {
                    Alerts.Show(String.Format("Acknowledged {0} lines.", i));
                }
                // The header box renders unticked after the bulk acknowledge.
                HeaderCheckBox.Checked = false;
                DataSetDatagridMain.Clear();
                this.GetWBMessages(false);
            }
            else
            {
                // Per-item path: informational items are skipped and flagged. Only items whose
                // object name equals one of the seven listed names, ignoring case, are
                // acknowledged; other ticked items are skipped without a flag.
                foreach (GridViewRow row in GridViewMaster.Rows)
                {
                    DataGrid CurrentDataGrid = (DataGrid)row.FindControl("DataGridMain");
                    int Counter = 0;
                    bool ErrorInFirstOperation = false;
                    foreach (DataGridItem item in CurrentDataGrid.Items)
                    {
                        HtmlInputCheckBox checkbox = item.FindControl("CheckBoxDataGridMain") as HtmlInputCheckBox;
                        if (checkbox != null && checkbox.Checked == true)
                        {
                            // there is a checkbox in each row, acknowledge only the selected ones

                            // Verify if the user tried to ack an informational item, if so, notify user
                            Label Priority = item.FindControl("LabelDataGridPriority") as Label;
                            if (Priority.Text.ToUpper(CultureInfo.InvariantCulture) == "INFORMATIONAL")
                            {
                                ErrorInFirstOperation = true;
                                continue;
                            }

                            // Only the special objects listed below are acknowledged:
                            Label ObjectName = item.FindControl("LabelDataGridObjectName") as Label;
                            if (ObjectName.Text.ToUpper(CultureInfo.InvariantCulture) == "CONTROL OBJECT" ||
                                ObjectName.Text.ToUpper(CultureInfo.InvariantCulture) == "CPT.STATUS" ||
                                ObjectName.Text.ToUpper(CultureInfo.InvariantCulture) == "GENERIC EXCEPTION EVENT" ||
                                ObjectName.Text.ToUpper(CultureInfo.InvariantCulture) == "NETWORK PROBE (PING)" ||
                                ObjectName.Text.ToUpper(CultureInfo.InvariantCulture) == "OS.UNAVAILABLE" ||
                                ObjectName.Text.ToUpper(CultureInfo.InvariantCulture) == "PROBESNC.SNC_MANAGED_APPLIC" ||
                                ObjectName.Text.ToUpper(CultureInfo.InvariantCulture) == "PROCESS.STATUS")
                            {
                                Label MessageID = item.FindControl("LabelDataGridMessageID") as Label;
                                int ObjectId = int.Parse(MessageID.Text);
                                dataAccess.cmdWbUpdate.Parameters["@MessageID"].Value = ObjectId.ToString();
                                dataAccess.cmdWbUpdate.Parameters["@AckOperator"].Value = Session["Domain"].ToString()
                                    + '\\' + Session["UserName"].ToString();
                                dataAccess.cmdWbUpdate.Parameters["@AckTime"].Value = DateTime.Now;
                                if (dataAccess.Connection.State != ConnectionState.Open)
                                {
                                    dataAccess.Connection.Open();
                                }
                                // Exactly one affected row counts as success; any other result is
                                // logged as a warning that includes the message ID.
                                if (dataAccess.cmdWbUpdate.ExecuteNonQuery() != 1)
                                {
                                    unit_aspnetFunctions.LogEvent("HitWaitBox", "HitWaitBox",
                                        "Tried to acknowledge (ack) an object, but failed for some reason; messageID=" + ObjectId.ToString(),
                                        System.Diagnostics.EventLogEntryType.Warning, 10);
                                }
                                else
                                {
                                    Counter++;
                                }
                            }
                        }
                    }

                    // As in ButtonLock_Click, the connection is closed and the refresh and alert
                    // run once per master row.
                    if (dataAccess.Connection.State == System.Data.ConnectionState.Open)
                    {
                        dataAccess.Connection.Close();
                    }
                    // Clear the datagrid
                    DataSetDatagridMain.Clear();
                    this.GetWBMessages(false);
                    // Verify the user about (possibly incomplete) ack operation
                    if (ErrorInFirstOperation)
                    {
                        Alerts.Show("Only manually triggered alerts can be acknowledged" +
                            " (security alerts, informational messages, etc. are silently but safely ignored).");
                    }
                }
            }
        }

        /// <summary>
        /// When the user clicks on the radio button that 
        /// user wants to see only acknowledged messages, 
        /// it is tested if the currently active button was ack or not. 
        /// If changed from Current button or history was displayed and 
        /// user goest to Acknowledged, then details are saved, filters set 
        /// and data displayed. Same for "Current" button as well.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadioButtonSelectAcknowledged_CheckedChanged(object sender, System.EventArgs e)
        {
            //
            // Reset all buttons
            //
            ButtonAcknowledge.Enabled = false;
            ButtonLock.Enabled = false;
            ButtonUnlock.Enabled = false;

            // MessageType goes back to "0", so GetWBMessages and ExpandDataGrid use their first
            // query forms rather than the solved ones.
            WriteToSession("MessageType", "0");
            
            // DetailsType becomes 1 when this button is checked, otherwise 0. Nested grids restart
            // at their first page, but the master grid page is kept.
            if (RadioButtonSelectAcknowledged.Checked) 
            {
                this.WriteToSession("DetailsType", "1");
            }
            else
            {
                WriteToSession("DetailsType", "0");
            }
            WriteToSession("CurrentPage", "0");
            this.GetWBMessages(false);
        }

        protected void RadioButtonSelectCurrent_CheckedChanged(object sender, System.EventArgs e)
        {
            //
            // Reset all buttons
            //
            ButtonAcknowledge.Enabled = true;
            // The current view enables the three action buttons that the acknowledged and solved
            // handlers disable.
            ButtonLock.Enabled = true;
            ButtonUnlock.Enabled = true;

            WriteToSession("MessageType", "0");
            
            // DetailsType follows RadioButtonSelectAcknowledged: 1 if it is still checked,
            // otherwise 0. Both the nested and the master page indexes reset to the first page.
            if (RadioButtonSelectAcknowledged.Checked) 
            {
                this.WriteToSession("DetailsType", "1");
            }
            else
            {
                this.WriteToSession("DetailsType", "0");
            }
            WriteToSession("CurrentPage", "0");
            WriteToSession("CurrentGridPage", "0");
            this.GetWBMessages(false);
        }

        /// <summary>
        /// Refreshes with useCached true, so the ticks made before clicking survive the rebind.
        /// </summary>
        protected void ButtonUpdateNow_Click(object sender, System.EventArgs e)
        {
            GetWBMessages(true);
        }

        /// <summary>
        /// Handles a description-link command: CommandName carries the message ID and
        /// CommandArgument the object name. The ID is stored in Session["SelectedMessageID"] as an
        /// int. A window named _DETAILS then opens either HelpMessage.html, for six listed object
        /// names, or FormSearchInternet.aspx. A non-numeric CommandName, or any other error, shows
        /// an alert instead of opening a window.
        /// </summary>
        public void ClickLinkDescription(Object sender, CommandEventArgs e)
        {
            // Open the detail DIV -> triggers Javascript code in the datagrid controls 
            // This method does not service any OnClick events.
            this.ExpandPanel();
            // Get description and magic:
            try
            {
                String myURL = e.CommandArgument.ToString();
                int MessageID = int.Parse(e.CommandName.ToString());
                WriteToSession("SelectedMessageID", MessageID);

                if (myURL.ToUpper(CultureInfo.InvariantCulture) == "CONTROL OBJECT" ||
                    myURL.ToUpper(CultureInfo.InvariantCulture) == "GENERIC EXCEPTION EVENT" ||
                    myURL.ToUpper(CultureInfo.InvariantCulture) == "NETWORK PROBE (PING)" ||
                    myURL.ToUpper(CultureInfo.InvariantCulture) == "PROBESNC.SNC_MANAGED_APPLIC" ||
                    myURL.ToUpper(CultureInfo.InvariantCulture) == "OS.UNAVAILABLE" ||
                    myURL.ToUpper(CultureInfo.InvariantCulture) == "PROCESS.STATUS")
                {
                    // Display special help text for these objects

                    if (Request.Browser.Browser.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IE")
                    {
                        // IE: Use width=1,height=1 to avoid flicker
                        ClientScript.RegisterStartupScript(this.GetType(), "tInject", "window.open('HelpMessage.html', '_DETAILS', 'width=1,height=1,toolbar=no,menubar=no,location=no,scrollbars=yes');", true);
                    }
                    else
                    {
                        // Do not use width/height in Firefox, it will open a small window
                        ClientScript.RegisterStartupScript(this.GetType(), "tInject", "window.open('HelpMessage.html', '_DETAILS', 'toolbar=no,menubar=no,location=no,scrollbars=yes');", true);
                    }
                    return;
                }

                // Every script here uses the key tInject, and RegisterStartupScript accepts one
                // script per type and key in a response. The script also calls methods on client
                // variables wnSourceTest and wnDetails.
                if (Request.Browser.Browser.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IE")
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "tInject", "window.open('FormSearchInternet.aspx', '_DETAILS', 'toolbar=no,menubar=no,location=no,scrollbars=yes');wnSourceTest.moveTo(5000,5000);wnSourceTest.blur();wnSourceTest.focus();wnDetails.blur();wnDetails.focus();", true);
                }
                else
                {
                    // Do not use width/height in Firefox, it will open a small window
                    ClientScript.RegisterStartupScript(this.GetType(), "tInject", "window.open('FormSearchInternet.aspx', '_DETAILS', 'toolbar=no,menubar=no,location=yes,scrollbars=yes');wnSourceTest.blur();wnSourceTest.focus();wnDetails.blur();wnDetails.focus();", true);
                }
            }
            catch
            {
                Alerts.Show("Executing click item failed.");
            }
        }

        /// <summary>
        /// FindControlRecursive returns the first DataGridMain in depth-first order, which is the
        /// grid of the first master row. That grid is rebound without restoring ticks, for the
        /// system named in that row.
        /// </summary>
        protected void ButtonClose_Click(object sender, System.EventArgs e)
        {
            // The grid sits in a row of GridViewMaster, out of reach of a page-level lookup.
            DataGrid CurrentDataGrid = (DataGrid)FindControlRecursive(this, "DataGridMain");
            ExpandDataGrid(false, CurrentDataGrid, RetrieveMainDataGridObjectName(CurrentDataGrid));
        }

        /// <summary>
        /// Toggles the ignored-systems box. CommandName "Show", in any case, fills IgnoredMessages
        /// with an HTML table of SystemName(ObjectID) rows from cmdIgnoredMessages and switches the
        /// command to "Hide". Any other name hides and empties the box and switches back to "Show".
        /// CommandName is kept in view state, so the toggle survives postbacks. The grids are
        /// refreshed with ticks saved in either case.
        /// </summary>
        protected void ImageButtonShowIgnored_Command(object sender, CommandEventArgs e)
        {
            // Get ignored items from Sysmon
            if (e.CommandName.ToUpper(CultureInfo.InvariantCulture) == "SHOW")
            {
                IgnoredMessages.InnerHtml = "<table width=\"600\">";
                IgnoredMessages.InnerHtml += "<tr><th>Systems currently ignored</th></tr>";
                IgnoredMessages.Style["visibility"] = "visible";
                IgnoredMessages.Style["visibility"] = "visible";
                this.ImageButtonShowIgnored.CommandName = "Hide";
                // Closing first keeps Open from throwing if an earlier step left the connection
                // open.
                dataAccess.Connection.Close();
                dataAccess.Connection.Open();
                SqlDataReader dr = dataAccess.cmdIgnoredMessages.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Values are HTML-encoded before being placed into the markup, so names
                        // containing <, > or & display as text.
                        IgnoredMessages.InnerHtml = IgnoredMessages.InnerHtml +
                            "<tr><td>" + HttpUtility.HtmlEncode(dr["SystemName"].ToString()) + "(" +
                            HttpUtility.HtmlEncode(dr["ObjectID"].ToString()) + ")</td></tr>";
                    }
                }
                dataAccess.Connection.Close();
                IgnoredMessages.InnerHtml += "</table>";
                IgnoredMessages.InnerHtml += "<br>" +
                    "Act carefully! Please contact TeleTicket if you see objects that " +
                    "seem to be ignored although they are inactive. This application " +
                    "might not show all monitored objects but all objects that are " +
                    "reported by HP Sysmon HF monitoring application.</p>";
            }
            else
            {
                this.IgnoredMessages.Style["visibility"] = "hidden";
                this.IgnoredMessages.Style["visibility"] = "hidden";
                this.IgnoredMessages.InnerHtml = String.Empty;
                this.ImageButtonShowIgnored.CommandName = "Show";
            }
            this.GetWBMessages(true);
        }

        /// <summary>
        /// WriteToSession save details, indicate request type and open the popup windows.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ClickLinkSystem(Object sender, CommandEventArgs e)
        {
            // The grid of the row whose link was clicked.
            DataGrid CurrentDataGrid = (DataGrid)((Control)sender).NamingContainer.FindControl("DataGridMain");
            // CommandName values in this list get a not-supported alert and a plain rebind of the
            // clicked row's grid instead of a popup. The first five must match exactly, ignoring
            // case; the last four only need to appear inside the name, and the MESSAGEID test
            // includes a trailing space.
            string SortField = e.CommandName.ToString();
            if (SortField.ToUpper(CultureInfo.InvariantCulture) == "PRIORITY" ||
                SortField.ToUpper(CultureInfo.InvariantCulture) == "GENERIC EXCEPTION EVENT" ||
                SortField.ToUpper(CultureInfo.InvariantCulture) == "INITIALUPDATE" ||
                SortField.ToUpper(CultureInfo.InvariantCulture) == "OBJECTNAME" ||
                SortField.ToUpper(CultureInfo.InvariantCulture) == "SYSTEMID" ||
                SortField.ToUpper(CultureInfo.InvariantCulture).Contains("OBJECTID") ||
                SortField.ToUpper(CultureInfo.InvariantCulture).Contains("PROBESNC.SNC_MANAGED_APPLIC") ||
                SortField.ToUpper(CultureInfo.InvariantCulture).Contains("MESSAGEID ") ||
                SortField.ToUpper(CultureInfo.InvariantCulture).Contains("LOCKEDBY"))
            {
                Alerts.Show("Ordering by " + SortField + " is currently not supported. Try another like Priority?");
                this.ExpandDataGrid(false, CurrentDataGrid, RetrieveMainDataGridObjectName(CurrentDataGrid));
                return;
            }

            // Any other command stores CommandArgument in Session["PopupURL"], sets PopupRequested
            // to "yes", and opens PopUp.aspx in a window named messageNotification.
            String myURL = e.CommandArgument.ToString();

            this.WriteToSession("PopupURL", myURL);
            this.WriteToSession("PopupRequested", "yes");
            
            // Browsers reported as IE get a 300 by 300 window moved to 5000, 5000; other browsers
            // get a 500 by 600 window.
            if (Request.Browser.Browser.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IE")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "tInject", "window.open('PopUp.aspx', 'messageNotification', 'target=blank, width=300, height=300, resizable=yes, scrollbars=yes,menubar=no,toolbar=no,location=no'); messageNotification.moveTo(5000, 5000)", true);
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "tInject", "window.open('PopUp.aspx', 'messageNotification', 'target=blank, width=500, height=600, resizable=yes, scrollbars=yes,menubar=no,toolbar=no,location=no');", true);
            }
            this.ExpandPanel();
        }

        /// <summary>
        /// Every sort click flips Ordering between ASC and DESC, whichever column is clicked, and
        /// stores the column's SortExpression as ExpandDataGridSP. That value must be an integer:
        /// ExpandDataGrid uses it to choose the WHERE clause, and ItemDataBound uses it as the
        /// header cell index for the sort marker. For example, "5" selects the manual-snapclear
        /// clause and marks header cell 5.
        /// </summary>
        protected void DataGridMain_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (Session["Ordering"].ToString().ToUpper(CultureInfo.InvariantCulture) == "DESC")
            {
                this.WriteToSession("Ordering", "ASC");
            }
            else
            {
                this.WriteToSession("Ordering", "DESC");
            }
            Session["ExpandDataGridSP"] = e.SortExpression;
            DataGrid CurrentDataGrid = (DataGrid)source;
            ExpandDataGrid(true, CurrentDataGrid, RetrieveMainDataGridObjectName(CurrentDataGrid));
        }

        /// <summary>
        /// The new page is written to Session["CurrentPage"], which every nested grid reads. Only
        /// this grid is rebound, without restoring ticks, and the countdown script is registered
        /// again.
        /// </summary>
        protected void DataGridMain_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            DataGrid CurrentDataGrid = (DataGrid)source;
            CurrentDataGrid.EditItemIndex = -1;
            CurrentDataGrid.CurrentPageIndex =
                e.NewPageIndex;
            int iCurrentPage = e.NewPageIndex;
            WriteToSession("CurrentPage", iCurrentPage.ToString());
            ExpandDataGrid(false, CurrentDataGrid, RetrieveMainDataGridObjectName(CurrentDataGrid));
            this.PreSetCountdownTimer();
        }

        // Method for retrieving the currently selected system name from within a datagrid row
        private static string RetrieveMainDataGridObjectName(DataGrid DataGridRow) 
        {
            // The grid's naming container is its master row, and the object link is searched
            // there, so the link must exist. The text is lowercased first, so "n/a" and "unknown"
            // are removed in any case and anywhere in the text: "Unknown Host" becomes " host" and
            // "N/A" becomes empty.
            LinkButton MainDataGridObjectName = (LinkButton)FindControlRecursive(
                DataGridRow.NamingContainer, "LinkButtonSystemObjectName");
            string MyDataGridObjectName = MainDataGridObjectName.Text.ToLower(CultureInfo.InvariantCulture).Replace("n/a", String.Empty);
            MyDataGridObjectName = MyDataGridObjectName.Replace("unknown", String.Empty);
            return MyDataGridObjectName;
        }

        /// <summary>
        /// For pager items only, appends a small "Page n of m" label to the first pager cell,
        /// counting pages from 1. For example, CurrentPageIndex 0 with PageCount 3 shows "Page: 1
        /// of 3". The label is added only if the pager item does not have one yet.
        /// </summary>
        protected void DataGridMain_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            DataGrid DataGridRow = (DataGrid)sender;
            if (e.Item.ItemType == ListItemType.Pager)
            {
                int CurrentPage = DataGridRow.CurrentPageIndex + 1;
                Label lblCurrentPage =
                    (Label)e.Item.FindControl("cpLabel");
                if (lblCurrentPage == null)
                {
                    lblCurrentPage = new Label();
                    lblCurrentPage.ID = "cpLabel";
                    lblCurrentPage.Font.Size = FontUnit.XXSmall;
                    lblCurrentPage.Font.Name = "Arial";
                    lblCurrentPage.Text = "<br>Page: " +
                        CurrentPage.ToString() +
                        " of " + DataGridRow.PageCount.ToString();

                    TableCell PageDiv = e.Item.Cells[0] as TableCell;
                    if (PageDiv != null)
                    {
                        PageDiv.Controls.Add(lblCurrentPage);
                    }
                }
            }
        }

        /// <summary>
        /// For the header, adds a sort-direction marker to the cell indexed by ExpandDataGridSP.
        /// For data items, it normalises the status image and its alternate text, wraps the
        /// description and system ID labels, reformats the link text, and sets the expand-state
        /// image and tooltips.
        /// </summary>
        protected void DataGridMain_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            {
                switch (e.Item.ItemType)
                {
                    case ListItemType.Header:
                        {
                            Label myLabel = new Label();
                            myLabel.Font.Name = "Wingdings";
                            myLabel.Font.Size = FontUnit.XXSmall;
                            myLabel.Width = Unit.Pixel(1);
                            // ExpandDataGridSP must be a valid header cell index, or the indexer
                            // throws, and Ordering must be set. ASC and DESC each get their own
                            // marker. The IE branch uses single characters suited to the label's
                            // font, and other browsers get HTML character references.
                            TableCell HeaderTableCell = e.Item.Cells[int.Parse(Session["ExpandDataGridSP"].ToString())];

                            if (Session["Ordering"].ToString().ToUpper(CultureInfo.InvariantCulture) == "ASC")
                            {
                                if (Request.Browser.Browser.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IE")
                                {
                                    // IE / Wingdings number font
                                    myLabel.Text = '6'.ToString();
                                }
                                else
                                {
                                    // Firefox does not support Wingdings stuff
                                    myLabel.Text = "&#x2BC6;";
                                }
                            }
                            if (Session["Ordering"].ToString().ToUpper(CultureInfo.InvariantCulture) == "DESC")
                            {
                                if (Request.Browser.Browser.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IE")
                                {
                                    myLabel.Text = '5'.ToString();
                                }
                                else
                                {
                                    myLabel.Text = "&#x2BC5;";
                                }
                            }
                            if (HeaderTableCell != null)
                            {
                                HeaderTableCell.Controls.Add(myLabel);
                            }
                            break;
                        }
                    case ListItemType.AlternatingItem:
                    case ListItemType.Item:
                        {
                            // The bound ImageUrl is matched against file names and rewritten to
                            // the resources path with a matching alternate text. The tests are
                            // independent ifs, so the last match wins. st03 and st00 are matched
                            // without the .gif suffix, so any URL containing them matches. A URL
                            // that matches none is left as bound.
                            Image ImageStatusControl = (Image)e.Item.FindControl("ImageStatus");

                            // Select a proper icon that matches the error and its proprity
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st02.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st02.gif";
                                ImageStatusControl.AlternateText = "(new) Normal high";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("on.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/on.gif";
                                ImageStatusControl.AlternateText = "(acknowledged) (being maintained)";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st04.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st04.gif";
                                ImageStatusControl.AlternateText = "(new) Critical";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st05.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st05.gif";
                                ImageStatusControl.AlternateText = "(new) Critical high";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st06.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st06.gif";
                                ImageStatusControl.AlternateText = "acknowledged";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st07.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st07.gif";
                                ImageStatusControl.AlternateText = "(new) cleared";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st03"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st03.gif";
                                ImageStatusControl.AlternateText = "(new) Warning";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st00"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st00.gif";
                                ImageStatusControl.AlternateText = "(new) informational";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st08.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st08.gif";
                                ImageStatusControl.AlternateText = "Solved";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("security.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/security.gif";
                                ImageStatusControl.AlternateText = "(new) security alert";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st09.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st09.gif";
                                ImageStatusControl.AlternateText = "(new) network unreachable";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st10.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st10.gif";
                                ImageStatusControl.AlternateText = "(new) alarm";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st11.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st11.gif";
                                ImageStatusControl.AlternateText = "node-down";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st12.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st12.gif";
                                ImageStatusControl.AlternateText = "service-down";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st18.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st18.gif";
                                ImageStatusControl.AlternateText = "info dev behaves";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st19.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st19.gif";
                                ImageStatusControl.AlternateText = "info dev";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st20.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st20.gif";
                                ImageStatusControl.AlternateText = "restart";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st21.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st21.gif";
                                ImageStatusControl.AlternateText = "shelved";
                            }
                            if (ImageStatusControl.ImageUrl.ToLower(CultureInfo.InvariantCulture).Contains("st22.gif"))
                            {
                                ImageStatusControl.ImageUrl = "resources/st22.gif";
                                ImageStatusControl.AlternateText = "shelved-expired";
                            }

                            // The full description goes into cell 8's tooltip before the label is
                            // hard-wrapped every 7 characters; system IDs are hard-wrapped every
                            // 11. For example, a 16-character description becomes pieces of 7, 7
                            // and 2 characters separated by <br>. The item must have cells 8 and
                            // 9.
                            string descriptionData =
                                ((Label)e.Item.FindControl("LabelDataGridDescription")).Text;
                            e.Item.Cells[8].ToolTip = descriptionData;
                            descriptionData = WordWrap(descriptionData, 7, true, "<br>");
                            string systemIDData =
                                ((Label)e.Item.FindControl("LabelDataGridSystemID")).Text;
                            systemIDData = WordWrap(systemIDData, 11, true, "<br>");
                            ((Label)e.Item.FindControl("LabelDataGridSystemID")).Text = systemIDData;
                            ((Label)e.Item.FindControl("LabelDataGridDescription")).Text =
                                descriptionData;
                            // Cell 9's tooltip is a fixed string. Tooltips render as a title
                            // attribute, so the anchor markup appears as plain text.
                            e.Item.Cells[9].ToolTip = "<a href=\"Description.aspx\" target=\"_blank\">Show (security alerts not supported)</a>";
                            string DatagridSystemName =
                                ((LinkButton)e.Item.FindControl("LinkButtonDataGridMain")).Text;
                            // Only items whose alternate text became "Solved" first pass through
                            // BreakLongWords(string), which extracts the description parts. Every
                            // item is then passed to unit_aspnetFunctions.BreakLongWords with 80
                            // and <BR>.
                            if (ImageStatusControl.AlternateText == "Solved")
                            {
                                DatagridSystemName =
                                    BreakLongWords(DatagridSystemName);
                            }

                            DatagridSystemName = unit_aspnetFunctions.BreakLongWords(DatagridSystemName, 80, "<BR>");
                            ((LinkButton)e.Item.FindControl("LinkButtonDataGridMain")).Text = DatagridSystemName;
                            Image CurrentDataGridExpandState = (Image)e.Item.FindControl("ImageExpanded");
                            // Informational items get the control-object image and a tooltip with
                            // their LockedBy text. The break skips the remaining expand-state
                            // handling for them.
                            if (((Label)e.Item.FindControl("LabelDataGridPriority")).Text.ToUpper(CultureInfo.InvariantCulture) == "INFORMATIONAL")
                            {
                                CurrentDataGridExpandState.ImageUrl = "resources/controlobject.gif";
                                CurrentDataGridExpandState.ToolTip = "Double-click to see control: " +
                                    ((Label)e.Item.FindControl("LabelDataGridLockedBy")).Text;
                                break;
                            }
                            // Otherwise the bound values "0", "1" and "2" choose one of three
                            // expand images, and any other value is kept as is. The acknowledged
                            // view then replaces the tooltip with the acknowledge time, and the
                            // solved view overrides both the image and the tooltip.
                            if (CurrentDataGridExpandState.ImageUrl == "0")
                            {
                                CurrentDataGridExpandState.ImageUrl = "resources/expand.gif";
                                CurrentDataGridExpandState.ToolTip = "Double-click to expand system";
                            }
                            if (CurrentDataGridExpandState.ImageUrl == "1")
                            {
                                CurrentDataGridExpandState.ImageUrl = "resources/expand1.gif";
                                CurrentDataGridExpandState.ToolTip = "Double-click to expand system";
                            }
                            if (CurrentDataGridExpandState.ImageUrl == "2")
                            {
                                CurrentDataGridExpandState.ImageUrl = "resources/expand2.gif";
                                CurrentDataGridExpandState.ToolTip = "Double-click to expand system";
                            }
                            if (RadioButtonSelectAcknowledged.Checked)
                            {
                                CurrentDataGridExpandState.ToolTip = "Acknowledged: " +
                                    ((Label)e.Item.FindControl("LabelDataGridAckTime")).Text;
                            }
                            if (RadioButtonSelectSolved.Checked)
                            {
                                CurrentDataGridExpandState.ImageUrl = "resources/solved.gif";
                                CurrentDataGridExpandState.ToolTip = "Solved";
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Extracts the description parts of a message text and strips their formatting
        /// </summary>
        /// <param name="newlyCreatedString"></param>
        /// <returns></returns>
        private string BreakLongWords(string newlyCreatedString)
        {

            // Turns a message text into plain description lines. The text is split at each "
            // \r\n\;" sequence. From each segment, the text between [[Description]]: and
            // [[/Description]] is taken, or the whole segment when a tag is missing. Bracket
            // groups are then stripped, and each piece is followed by a newline. Null or empty
            // input is returned unchanged. Example: "x [[Description]]:Disk
            // [b]full[[/Description]]" gives "Disk full" followed by a newline.
            if (string.IsNullOrEmpty(newlyCreatedString))
            {
                return newlyCreatedString;
            }

            // First clean up the formatting:

            newlyCreatedString = newlyCreatedString.Replace(" \r\n\\;", "*");
            // The separator is first turned into '*' and the text is then split on '*', so an
            // asterisk already in the text also splits it. Empty segments are dropped.
            string[] myStringsArray = newlyCreatedString.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> descriptions = new List<string>();

            foreach (string s in myStringsArray)
            {
                int pos = s.IndexOf("[[Description]]:");

                if (pos < 0)
                {
                    descriptions.Add(s);
                }
                else
                {
                    pos += "[[Description]]:".Length;
                    // The closing tag is searched for only after the opening one. Without it, the
                    // whole segment, tags included, is kept, and only its bracket groups are
                    // stripped.
                    int endTagPos = s.IndexOf("[[/Description]]", pos);

                    if (endTagPos < 0)
                    {
                        descriptions.Add(s);
                    }
                    else
                    {
                        string descriptionContent = s.Substring(pos, endTagPos - pos);
                        descriptions.Add(descriptionContent);
                    }
                }
            }

            string text = String.Empty;
            foreach (string descriptionText in descriptions)
            {
                string thisDesc = StripFentenoFormatting(descriptionText);
                // Every piece is followed by a newline, so the result ends with one whenever any
                // piece exists.
                text += thisDesc + Environment.NewLine;
            }

            return text;
        }

        /// <summary>
        /// Repeatedly cuts out the first '[' together with the next ']' found at least two
        /// characters after it, until no such pair remains. "a[b]c" becomes "ac" and "[x][y]"
        /// becomes "". "[]" stays because its '[' is within the last two characters, and "[]x"
        /// stays because the search for ']' starts two past the '['. A first '[' with no later ']'
        /// stops the loop and leaves the rest, later brackets included. Null or empty input yields
        /// an empty string.
        /// </summary>
        public static string StripFentenoFormatting(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            while (true)
            {
                // Only the first '[' is ever examined; each pass removes one group and searches
                // again from the start.
                int startPos = text.IndexOf('[');

                if (startPos < 0 || startPos >= text.Length - 2)
                {
                    return text;
                }

                int endPos = text.IndexOf(']', startPos + 2);

                if (endPos < 0)
                {
                    return text;
                }

                // Everything from the '[' through the ']' is removed, both brackets included.
                text = text.Substring(0, startPos) + text.Substring(endPos + 1);
            }
        }

        /// <summary>
        /// Selects the solved view: the action buttons are disabled, MessageType "1" makes
        /// GetWBMessages and ExpandDataGrid use their second query forms, DetailsType becomes "2",
        /// and nested grids return to their first page.
        /// </summary>
        protected void RadioButtonSelectSolved_CheckedChanged(object sender, System.EventArgs e)
        {
            //
            // Reset all buttons
            //
            ButtonAcknowledge.Enabled = false;
            ButtonLock.Enabled = false;
            ButtonUnlock.Enabled = false;

            WriteToSession("MessageType", "1");
            WriteToSession("DetailsType", "2");
            WriteToSession("CurrentPage", "0");
            this.GetWBMessages(false);
        }

        protected void ImageButtonWizard_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect("WebFormWizard.aspx");
        }

        /// <summary>
        /// Stores the new master page for GetWBMessages, which binds with it; ticks are saved first
        /// because useCached is true.
        /// </summary>
        protected void GridViewMaster_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridViewMaster.PageIndex = e.NewPageIndex;
            int iCurrentPage = e.NewPageIndex;
            WriteToSession("CurrentGridPage", iCurrentPage.ToString());
            this.GetWBMessages(true);
        }

        /// <summary>
        /// Jumps the master grid to the page holding the chosen system; index 0 is the prompt entry
        /// and does nothing. selectedValue is read before the first refresh clears and refills the
        /// list. The first row whose name matches in any case gives position i, and the page is i /
        /// PageSize. For example, row 23 with page size 10 lands on page 2, the third page. The
        /// second refresh binds at that page.
        /// </summary>
        protected void DropDownListSystems_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            if (DropDownListSystems.SelectedIndex == 0)
            {
                return;
            }
            string selectedValue = DropDownListSystems.SelectedValue;
            GetWBMessages(true);
            DataView DataView = (DataView)GridViewMaster.DataSource;
            int i = -1;
            // The position is taken in the view that the grid pages, with its row filter.
            for (int x = 0; x < DataView.Count; x++)
            {
                if (DataView[x]["SystemName"].ToString().ToLower(CultureInfo.InvariantCulture) == selectedValue.ToLower(CultureInfo.InvariantCulture))
                {
                    i = x;
                    break;
                }
            }
            if (i == -1)
            {
                // Nothing found
                Alerts.Show(String.Format("Search for string '{0}' found nothing!", selectedValue));
                return;
            }
            int pageIndex = i / GridViewMaster.PageSize;
            // Stored as an int; GetWBMessages parses its ToString, so both ints and digit strings
            // work.
            WriteToSession("CurrentGridPage", pageIndex);
            GetWBMessages(false);
        }


        /// <summary>
        /// Saves the chosen value as Session["TableType"], which GetWBMessages compares with
        /// "WBMessages" when setting the query text, then refreshes keeping ticks.
        /// </summary>
        protected void DropDownListSortSystems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Save the selection and re-draw the datagrid
            this.WriteToSession("TableType", this.DropDownListSortSystems.SelectedValue);
            this.GetWBMessages(true);
        }

        /// <summary>
        /// Sorts the items by text, ignoring case under invariant rules, by copying them out,
        /// clearing the list and adding each item's text back. Add(string) sets the value equal to
        /// the text, so a separate value is not kept, and selection is not carried over. An empty
        /// list is left alone. Exceptions are logged as warnings and not rethrown.
        /// </summary>
        public static void SortDropDownList(DropDownList ddlList)
        {
            try
            {
                if (ddlList.Items.Count > 0)
                {
                    ArrayList _alEntry = new ArrayList(ddlList.Items.Count);

                    foreach (ListItem li in ddlList.Items)
                    {
                        // this pulls out all of the items in the dropdown and
                        // assigns them to _alEntry.
                        _alEntry.Add(li);
                    }

                    // this sorts _alEntry through the class defined sort (below);                 
                    _alEntry.Sort(new ListItemComparer());

                    ddlList.Items.Clear();

                    for (int x = 0; x < _alEntry.Count; x++)
                    {
                        // Items are added back by text, since ListItem.ToString returns Text.
                        ddlList.Items.Add(_alEntry[x].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                unit_aspnetFunctions.LogEvent("HitWaitBox", "Application",
                    "Tried to sort a drop-down list containing system names, but failed for some reason: " + ex.ToString(),
                    System.Diagnostics.EventLogEntryType.Warning, 40);
            }
        }

        /// <summary>
        /// Compares two ListItem objects by Text, ignoring case under the invariant culture. For
        /// example, "alpha" sorts before "Beta", and "ABC" equals "abc". Arguments that are not
        /// ListItem objects fail the cast and throw.
        /// </summary>
        internal sealed class ListItemComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                ListItem x1 = (ListItem)x;
                ListItem y1 = (ListItem)y;
                CaseInsensitiveComparer cic = new CaseInsensitiveComparer(CultureInfo.InvariantCulture);
                return cic.Compare(x1.Text, y1.Text);
            }
        }

        protected void ButtonAcknowledge_PreRender(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reuses ClickLinkSystem with the selected system name as both command name and argument,
        /// so the popup receives that name as PopupURL. The dropdown is passed as sender, so
        /// ClickLinkSystem looks for DataGridMain in the dropdown's naming container.
        /// </summary>
        protected void DropDownListQuickSystemSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            CommandEventArgs commandEventArgs = new CommandEventArgs(this.DropDownListQuickSystemSelector.SelectedValue, this.DropDownListQuickSystemSelector.SelectedValue);
            ClickLinkSystem(sender, commandEventArgs);
        }

        protected void ImageButtonShowIgnored_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        }
    }
}
