/*
 * Lets a signed-in user search stored event messages, shows the hits in a paged grid, and
 * downloads them as an Excel file. On first load, the system and admin-note drop-downs are filled
 * from one reader. If a system name was left in the session under "Todes", a search starts at
 * once. ButtonSearch_Click builds a single SELECT against either the EventType or the AdminEvents
 * table from whichever filters are filled, binds it to the grid and keeps the DataSet in the
 * session. Paging reruns that search, and ButtonExport_Click renders the stored DataSet as an HTML
 * table for the download.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.DirectoryServices.AccountManagement;

namespace cyvatro.net
{
	/// <summary>
	/// Fliegenklatsche der Systemmeldungen:
	/// - Laden der Systeme in die DropDowns
	/// - Suche nach bestimmten Systemmeldungen
	/// - Anzeige der Suchergebnisse
	/// - Export der Suchergebnisse nach XLS
	/// </summary>
	public class TWebFormSearchMessages : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Panel Panel;
		protected System.Web.UI.WebControls.Label LabelSystem;
		protected System.Web.UI.WebControls.Label LabelMessageText;
		protected System.Web.UI.WebControls.DropDownList DropDownListSystems;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList DropDownListAdminNote;
		protected System.Web.UI.WebControls.Label LabelDateTime;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBoxDateBegin;
		protected System.Web.UI.WebControls.TextBox TextBoxDateEnd;
		protected System.Web.UI.WebControls.Label LabelEventId;
		protected System.Web.UI.WebControls.TextBox TextBoxEventId;
		protected System.Web.UI.WebControls.TextBox TextBoxMessageText;
		protected System.Web.UI.WebControls.Button ButtonSearch;
		protected System.Web.UI.WebControls.Button ButtonExport;
		protected System.Web.UI.WebControls.CheckBox CheckBoxSelectEVT;
		protected System.Web.UI.WebControls.DropDownList DropDownListOrderBy;
		protected System.Web.UI.WebControls.Label LabelOrder;
		protected System.Web.UI.WebControls.DataGrid DataGridSearch;
		protected System.Web.UI.WebControls.RangeValidator RangeValidatorDateBegin;
		protected System.Web.UI.WebControls.RangeValidator RangeValidatorDateEnd;
		protected HitWaitControl.HitWaitBox HitWaitBox;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Data.DataSet DataSetSearch;
		protected System.Data.DataTable DataTable1;
		protected System.Data.DataColumn DataColumn1;
		protected System.Data.DataColumn DataColumn2;
		protected System.Data.DataColumn DataColumn3;
		protected System.Data.DataColumn DataColumn4;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.WebControls.Panel Panel5;
		protected System.Web.UI.WebControls.Panel Panel6;
		protected System.Web.UI.WebControls.Panel Panel7;
		protected System.Data.DataColumn DataColumn5;
		protected System.Data.DataColumn DataColumn6;
	
		/// <summary>
		/// Builds the in-memory DataSet holding one table, "SearchTable", with six typed columns;
		/// OnInit calls it before base.OnInit, so the grid's event handlers are wired before any
		/// load or postback events fire. The locale is set twice, and the en-US value assigned
		/// later is the one that stays.
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataSetSearch = new System.Data.DataSet();
			this.DataSetSearch.Locale = System.Globalization.CultureInfo.InvariantCulture;
			this.DataTable1 = new System.Data.DataTable();
			this.DataTable1.Locale = System.Globalization.CultureInfo.InvariantCulture;
			this.DataColumn1 = new System.Data.DataColumn();
			this.DataColumn2 = new System.Data.DataColumn();
			this.DataColumn3 = new System.Data.DataColumn();
			this.DataColumn4 = new System.Data.DataColumn();
			this.DataColumn5 = new System.Data.DataColumn();
			this.DataColumn6 = new System.Data.DataColumn();
			((System.ComponentModel.ISupportInitialize)(this.DataSetSearch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DataTable1)).BeginInit();
			this.DataGridSearch.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGridSearch_ItemCreated);
			this.DataGridSearch.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGridSearch_PageIndexChanged);
			// 
			// DataSetSearch
			// 
			this.DataSetSearch.DataSetName = "NewDataSet";
			this.DataSetSearch.Locale = new System.Globalization.CultureInfo("en-US");
			this.DataSetSearch.Tables.AddRange(new System.Data.DataTable[] {
																			   this.DataTable1});
			// 
			// DataTable1
			// 
			 
			this.DataTable1.Columns.AddRange(new System.Data.DataColumn[] {
																			  this.DataColumn1,
																			  this.DataColumn2,
																			  this.DataColumn3,
																			  this.DataColumn4,
																			  this.DataColumn5,
																			  this.DataColumn6});
			this.DataTable1.TableName = "SearchTable";
			// 
			// DataColumn1
			// 
			this.DataColumn1.ColumnName = "TimeGenerated";
			this.DataColumn1.DataType = typeof(System.DateTime);
			// 
			// DataColumn2
			// 
			this.DataColumn2.ColumnName = "SystemName";
			// 
			// DataColumn3
			// 
			this.DataColumn3.ColumnName = "EventId";
			this.DataColumn3.DataType = typeof(int);
			// 
			// DataColumn4
			// 
			this.DataColumn4.ColumnName = "Message";
			// 
			// DataColumn5
			// 
			this.DataColumn5.ColumnName = "AdminNote";
			// 
			// DataColumn6
			// 
			this.DataColumn6.ColumnName = "Username";
			((System.ComponentModel.ISupportInitialize)(this.DataSetSearch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DataTable1)).EndInit();

		}
		#region Laden der Systeme in die DropDowns
		/// <summary>
		/// Runs on every request, but the drop-down filling and the session-driven search only
		/// happen on the first load, because on postbacks the lists keep their items.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{ 
			// Session["Username"] must be present, since ToString on a missing entry throws; users
			// whose name compares equal to "ANONYMOUSE" in upper case are sent to the help page
			// instead.
			if (Session["Username"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) =="ANONYMOUSE")
			{
				Response.Redirect("TWebFormHelp.aspx");
			}
			StringBuilder bScriptText = new StringBuilder();
			// CSS-File wechseln
			unit_aspnetFunctions.ChangeStyleSheet(ref bScriptText, unit_aspnetFunctions.GetApplicationSetting("CSSFilename"));
			// Whatever script ChangeStyleSheet wrote into the builder is emitted once at page
			// startup under the key "thjs".
			ClientScript.RegisterStartupScript(GetType(), "thjs", bScriptText.ToString());
			// Das hier wird nur beim ersten Laden ausgefhrt.
			if (!Page.IsPostBack) 
			{
				// Set HTTP Headers so it doesn't cache on Client
				Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
				// These headers are only sent on the first load, together with an expiry date one
				// day in the past.
				Response.Cache.SetCacheability(HttpCacheability.NoCache);
				Response.AppendHeader("Pragma", "no-cache");
				// DropDowns der Systeme und der Alert-Status ergänzen.
				DatabaseAccess Connection = new DatabaseAccess(Application["ConnectionString"].ToString());
				Connection.Connection.Open();
				// CommandBehavior.CloseConnection ties the connection's lifetime to the reader;
				// the connection is also closed explicitly after the loop.
				SqlDataReader rs = Connection.SystemNotesCommand.ExecuteReader(CommandBehavior.CloseConnection);
				// The empty first entry at index 0 means "no filter"; ButtonSearch_Click checks
				// SelectedValue against String.Empty to skip the condition.
				DropDownListSystems.Items.Add(String.Empty);
				DropDownListAdminNote.Items.Add(String.Empty);
				while (rs.Read())
				{
					// Both lists get one entry per row from the same reader, so the same value
					// appears as often as it occurs in the result.
					DropDownListSystems.Items.Add(rs["SystemName"].ToString());
					DropDownListAdminNote.Items.Add(rs["AdminNote"].ToString());
				}                
				Connection.Connection.Close();
              
				// Suche nach ders, wenn
				if (Session["Todes"] != null)
				{
					// A system name placed in the session by another page triggers an immediate
					// search for that system.
					string sSystemName = Session["Todes"].ToString();
					// Checkbox aktivieren
					CheckBoxSelectEVT.Checked = bool.Parse(Session["bIsFilterable"].ToString());
					// Nach System mit der Tonne suchen
					int i = -1;
					// The scan starts at 1 to skip the blank entry and compares
					// case-insensitively; when nothing matches, i stays -1.
					for (int x=1; x<DropDownListSystems.Items.Count;x++) 
					{
						if (DropDownListSystems.Items[x].Text.ToLower() == sSystemName.ToLower())
						{
							i = x;
							break;
						}
					}
					// Gefundenes System anzeigen
					DropDownListSystems.SelectedIndex = i;
					DropDownListOrderBy.SelectedIndex = 1;
					// Suchen
					this.ButtonSearch_Click(sender,e); 
					// Session freigeben
					Session.Remove("Todes");
					Session.Remove("bIsFilterable");
				}
			}
		}
		#endregion

		#region Überschriebener Aufruf von "OnInit" zum Zugriff auf InitializeComponent
		/// <summary>
		/// InitializeComponent and base.OnInit are only called outside design mode.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: Dieser Aufruf ist für den ASP.NET-Web-Formular-Designer erforderlich.
			//
			if (!this.DesignMode)
			{
				InitializeComponent();
				base.OnInit(e);
			}
		}
		#endregion

		#region Steuerung des Datagrid
		/// <summary>
		/// Adds a "Seite n von m" label to the first cell of the pager row, unless a label with
		/// that ID is already there; with CurrentPageIndex 2 and PageCount 5 it reads "Seite 3 von
		/// 5".
		/// </summary>
		protected void DataGridSearch_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Pager)
			{
				int PageNum = DataGridSearch.CurrentPageIndex + 1;
				Label CtlLabel = (Label)e.Item.FindControl("LabelPage");
				if (CtlLabel == null)
				{
					CtlLabel               = new Label();
					CtlLabel.ID            = "LabelPage";
					CtlLabel.Font.Size     = FontUnit.XXSmall;
					CtlLabel.Font.Name     = "Tahoma";
					CtlLabel.Text          = "Seite " + PageNum.ToString() + " von " + DataGridSearch.PageCount.ToString();
					TableCell TC           = e.Item.Cells[0];
					if (TC != null)
					{
						TC.Controls.Add(CtlLabel);
					}
				}
			}
		}
 
		/// <summary>
		/// The grid is not rebound from cached data; it runs the whole search again so that the new
		/// page index applies to fresh results.
		/// </summary>
		protected void DataGridSearch_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			DataGridSearch.EditItemIndex = -1;
			DataGridSearch.CurrentPageIndex = e.NewPageIndex;
			this.ButtonSearch_Click(source,e);
		} 

		protected void DataGridSearch_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// The EventId filter is only added in the EVT branch of the search, so entering an id also
		/// ticks the EVT checkbox.
		/// </summary>
		protected void TextBoxEventId_TextChanged(object sender, System.EventArgs e)
		{
			if (this.TextBoxEventId.Text != string.Empty) 
			{
				this.CheckBoxSelectEVT.Checked = true;
			}
		}

		protected void ButtonSearch_Click(object sender, System.EventArgs e)
		{
			DatabaseAccess Connection = new DatabaseAccess(Application["ConnectionString"].ToString());
			// Selektion: aus der EVT oder der Tonne
			string sTon;
			string sSQLStatement;
			// sTon holds the table alias that prefixes the SystemName, Message and TimeGenerated
			// conditions below, so it must match the alias in the FROM clause.
			if (this.CheckBoxSelectEVT.Checked)
			{
				sTon = "EVT";
				sSQLStatement = "SELECT [TimeGenerated], [SourceName], [Message], [EventId] " +
					"FROM [EventType] EVT";
				if (this.TextBoxEventId.Text != string.Empty) 
				{
				   sSQLStatement += " WHERE EventId=@EventId";
				   // The event id is passed as the raw text value, leaving its conversion to the
				   // database.
				   Connection.dacSearch.SelectCommand.Parameters.AddWithValue("@EventId", this.TextBoxEventId.Text);
				}
			}
			else
			{
				sTon = "Ton";
				// Zusätzlich die Spalte "Username" ergänzen
				if (this.DataGridSearch.Columns.Count == 6) 
				{
					// The Username and SystemName columns are added only while the grid still has
					// exactly six columns, which keeps them from being added a second time.
					BoundColumn boundColumn  = new BoundColumn();
					boundColumn.HeaderText   = "Username";
					boundColumn.DataField    = "Username";
					DataGridSearch.Columns.Add(boundColumn);
					BoundColumn boundColumn2  = new BoundColumn();
					boundColumn2.HeaderText   = "SystemName";
					boundColumn2.DataField    = "SystemName";
					DataGridSearch.Columns.Add(boundColumn2);
				}
				sSQLStatement = "SELECT TimeGenerated, SourceName, Message, EventId, SystemName, Username " +
					"FROM [AdminEvents] Ton";
			}
			// Each filter checks for " WHERE " to pick WHERE or AND; with a system and a text
			// filled, the result is "... WHERE Ton.SystemName=@SystemName AND Ton.Message LIKE
			// @MessageText".
			if (this.DropDownListSystems.SelectedValue != String.Empty) 
			{
				if (sSQLStatement.IndexOf(" WHERE ") == -1) 
				{
					sSQLStatement = sSQLStatement + " WHERE " + sTon + ".SystemName=@SystemName";
				}
				else {
					sSQLStatement = sSQLStatement + " AND " + sTon + ".SystemName=@SystemName";
				}
				Connection.dacSearch.SelectCommand.Parameters.AddWithValue("@SystemName", this.DropDownListSystems.SelectedValue);
			}
			if (this.TextBoxMessageText.Text != String.Empty) 
			{
				if (sSQLStatement.IndexOf(" WHERE ") == -1) 
				{
					sSQLStatement = sSQLStatement + " WHERE " + sTon + ".Message LIKE @MessageText";
				}
				else {
					sSQLStatement = sSQLStatement + " AND " + sTon + ".Message LIKE @MessageText";
				}
				// The text is wrapped in % for a substring match; any % or _ the user types also
				// act as LIKE wildcards.
				Connection.dacSearch.SelectCommand.Parameters.AddWithValue("@MessageText", "%" + this.TextBoxMessageText.Text + "%");
			}
			// Wenn validiert, dieses ergänzen
			if (this.TextBoxDateBegin.Text != String.Empty) 
			{              
				// Prfen ob where schon benutzt wurde, dann lieber and verwenden.
				if (sSQLStatement.IndexOf(" WHERE ") == -1) 
				{
					sSQLStatement = sSQLStatement + " WHERE " + sTon + ".TimeGenerated>=@DateBegin";
				}
				else {
					sSQLStatement = sSQLStatement + " AND " + sTon + ".TimeGenerated>=@DateBegin";
				}
				Connection.dacSearch.SelectCommand.Parameters.Add("@DateBegin", SqlDbType.DateTime);
				// DateTime.Parse uses the server's current culture and throws FormatException on
				// text it cannot read.
				Connection.dacSearch.SelectCommand.Parameters["@DateBegin"].Value = DateTime.Parse(this.TextBoxDateBegin.Text);
			}
			// Wenn validiert, dieses ergänzen
			if (this.TextBoxDateEnd.Text != String.Empty) 
			{              
				// Prfen ob where schon benutzt wurde, dann lieber and verwenden.
				if (sSQLStatement.IndexOf(" WHERE ") == -1) 
				{
					sSQLStatement = sSQLStatement + " WHERE " + sTon + ".TimeGenerated<=@DateEnd";
				}
				else {
					sSQLStatement = sSQLStatement + " AND " + sTon + ".TimeGenerated<=@DateEnd";
				}
				Connection.dacSearch.SelectCommand.Parameters.Add("@DateEnd", SqlDbType.DateTime);
				Connection.dacSearch.SelectCommand.Parameters["@DateEnd"].Value = DateTime.Parse(this.TextBoxDateEnd.Text);
			}
			// Alert-Statement verarbeiten.
			if (this.DropDownListAdminNote.SelectedValue != String.Empty) 
			{              
				// Prfen ob where schon benutzt wurde, dann lieber and verwenden.
				if (sSQLStatement.IndexOf(" WHERE ") == -1) 
				{
					// Unlike the other conditions, AdminNote carries no table alias.
					sSQLStatement = sSQLStatement + " WHERE AdminNote=@AdminNote";
				}
				else {
					sSQLStatement = sSQLStatement + " AND AdminNote=@AdminNote";
				}
				Connection.dacSearch.SelectCommand.Parameters.AddWithValue("@AdminNote", this.DropDownListAdminNote.SelectedValue);
			}
			// Clearing first stops rows from an earlier search piling up when Fill adds to the
			// same table.
			this.DataSetSearch.Clear();
			// SQL-String erweitern
			string sSortOrder = String.Equals(DropDownListOrderBy.SelectedValue.Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
			sSQLStatement = sSQLStatement + " ORDER BY TimeGenerated " + sSortOrder;
			// Fill the DataSet
			Connection.dacSearch.SelectCommand.CommandText = sSQLStatement;
			Connection.dacSearch.Fill(DataSetSearch, "SearchTable");
			// The export button reads the result from this session entry, so exporting only works
			// after a search.
			Session.Add("DataSetSearch",this.DataSetSearch);
			try
			{
				DataGridSearch.DataSource = this.DataSetSearch.Tables["SearchTable"];
				DataGridSearch.PageSize = 50;
				DataGridSearch.DataBind();
			}
			catch
			{
				// DataBind throws when CurrentPageIndex lies beyond the pages of a smaller new
				// result; going back to page 0 and binding again recovers from that.
				DataGridSearch.CurrentPageIndex = 0;
				DataGridSearch.DataBind();
			}
			DataGridSearch.Visible = true;
		}


		#region Anzeige der Suchergebnisse
		/// <summary>
		/// Jetzt wird das Datagrid mit der Exportierten Tabelle bestückt und der HTML-Code in eine StringBuilder-Methode
		/// umgewandelt, umschließnt mit Delimitern zum Auslesen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void ButtonExport_Click(object sender, System.EventArgs e)
		{
			// Als erstes wird ein eindeutiger Dateiname aus Host, Pfad und Zeitstempel zusammengehängt
			Uri u = Request.Url;
			// The file name joins host, request path, "_", the current time in the server's
			// culture format and ".xls"; afterwards ".aspx" and all spaces are removed from it.
			string[] sArray = new string[5] {u.Host, Request.Path, "_", DateTime.Now.ToString(), ".xls"};
			string sXLSName = String.Concat(sArray);
			sXLSName = sXLSName.Replace(".aspx", String.Empty);
			sXLSName = sXLSName.Replace(" ", String.Empty);
			Response.Clear();
			// The UTF-8 meta tag is written before the table so that Excel reads umlauts in the
			// HTML correctly.
			Response.Write("<head><meta content=\"text/html; charset=UTF-8\" http-equiv=\"content-type\"></head>\r\n"); // trauriges Flickwerk gegen debilen Leerzwischenraum
			Response.ContentType = "application/vnd.ms-excel";
			Response.AddHeader("Content-Disposition", "attachment;filename=" + sXLSName);
			// Create a temporary writer that is used to render the DataGrid contents to HTML
			StringWriter tw = new StringWriter();
			HtmlTextWriter hw = new HtmlTextWriter(tw);
			// A fresh, unpaged grid is used, so all rows of the stored result are exported and not
			// just the visible page.
			DataGrid dgExcelExport = new DataGrid();
			dgExcelExport.GridLines = GridLines.None;
			dgExcelExport.AllowPaging = false;                       
			dgExcelExport.HeaderStyle.Font.Bold = true;
			dgExcelExport.BackColor = Color.Transparent;
			dgExcelExport.ForeColor = Color.Black;    
			// Loop for all Columns and deactivate Sorting.
			for (int i = 0; i <= dgExcelExport.Columns.Count - 1; i++)
			{
				 dgExcelExport.Columns[i].SortExpression = null;
			}            
			// Get the session
			if (Session["DataSetSearch"] != null) 
			{
				DataSet localDataSet;
				localDataSet = (DataSet) Session["DataSetSearch"];
				// Bind the Contenst to the Grid and sende it after rendering to the client
				dgExcelExport.DataSource = localDataSet.Tables["SearchTable"];
				dgExcelExport.DataBind();
				// The grid renders into the StringWriter, and that text becomes the whole body of
				// the download.
				dgExcelExport.RenderControl(hw);
				Response.Write(tw.ToString());
				// Response.End ends the request here.
				Response.End();
				// Speicher freigeben.
				Session.Remove("DataSetSearch");
				Session["DataSetSearch"] = null;
			}
			else 
			{
				// With no stored search there is nothing to export; the response is wiped and
				// Alerts.Navigate is given this page's own name.
				Response.Clear();
				Response.ClearContent();
				Response.ClearHeaders();
				Alerts.Navigate("TWebFormSearchMessages.aspx");	 // auf sich selbst.
			}
		}
		#endregion

		/// <summary>
		/// Only data and alternating rows are handled here, because header and pager rows do not
		/// contain the LabelMessage and LabelSource template controls.
		/// </summary>
		protected void DataGridSearch_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DataGridItem items = e.Item;
			if ((items.ItemType == System.Web.UI.WebControls.ListItemType.Item | items.ItemType ==  ListItemType.AlternatingItem))
			{
				// Convert Message into smaler String with break spaces.
				System.Web.UI.WebControls.Label l = (System.Web.UI.WebControls.Label) e.Item.FindControl("LabelMessage");
				// BreakLongWords is given a length of 30 and "<br>" as separator, so long unbroken
				// text wraps inside the grid cell.
				l.Text = unit_aspnetFunctions.BreakLongWords(l.Text, 30 , "<br>");
				System.Web.UI.WebControls.Label l2 = (System.Web.UI.WebControls.Label) e.Item.FindControl("LabelSource");
				l2.Text = unit_aspnetFunctions.BreakLongWords(l2.Text, 30 , "<br>");
			}
		}
	}
}
