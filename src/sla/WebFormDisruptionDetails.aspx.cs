/*
 * Shows a disruption-detail grid whose data is a DataView kept in session under "dv".
 * Administrators can flip each row's Impact flag, and the grid can be exported as a spreadsheet
 * download. Page_Load turns away the Viewer level, opens a SQL connection through DataAccess and
 * binds the cached view; Page_Unload closes that connection. Row binding runs one query per row
 * for the host's administrative notes and picks the row's CSS class. Both impact handlers write
 * the flag to the DisruptionDetails table and also change the cached rows, so later binds show the
 * new value without a reload. The shown code only reads and changes "dv" and never builds it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using cyvatro.net;

namespace sla
{
    public class WebFormDisruptionDetails : System.Web.UI.Page
    {
        /// <summary>
        /// Created fresh in every Page_Load; every handler below uses its Connection, which
        /// Page_Load leaves open.
        /// </summary>
        internal DataAccess Database;
        protected System.Web.UI.HtmlControls.HtmlLink stylesheet;
		protected HtmlGenericControl bodyElem;
        protected System.Web.UI.HtmlControls.HtmlForm formDisruptionDetails;
        protected System.Web.UI.WebControls.Button ButtonExport;
        protected System.Web.UI.WebControls.Button ButtonBack;
        protected System.Web.UI.WebControls.GridView GridViewDisruptionDetails;
        protected HitWaitControl.HitWaitBox HitWaitBox;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The level is upper-cased with the invariant culture, so "viewer" and "Viewer" are
            // both sent to the error page, and the redirect ends the request before the connection
            // is made. A missing UserLevel entry throws NullReferenceException here.
            if(Session["UserLevel"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "VIEWER")
            {
                Response.Redirect("SLAError.aspx");
            }

            Database = new DataAccess(Application["ConnectionString"].ToString());
            // SqlConnection.Open throws on a connection that is already open, while Close on a
            // closed one does nothing. Closing first lets Open succeed whatever state the
            // connection is in.
            Database.Connection.Close();
            Database.Connection.Open();
            
            // Binding runs on every request, postbacks included, so the grid already holds the
            // cached view before any click handler runs.
            RefreshGrid();
        } // Page_Load

        /// <summary>
        /// Closes the connection that Page_Load opened once the page's handlers are done with it.
        /// </summary>
        protected void Page_Unload(object sender, System.EventArgs e)
        {
            // Database stays null when Page_Load threw or ended before creating it.
            if (Database != null)
            {
                Database.Connection.Close();
            }
        } // Page_Unload
    
        // UI Functions
           
        /// <summary> 
        /// Rufuswert den Controllnamen innerhalb des Gridviews. 
        /// (Dieses Vorgehen ist wegen der Verschachtelten 
        /// Struktur des Gridviews notwendig sonst bekäme man 
        /// kein eindeutiges Ergebnis.) 
        /// </summary> 
        /// <returns>Ein "Control" als Rückgabewert. </returns> 
        private static Control ExtGetControl(Control parent,string controlId) 
        { 
            // A depth-first search: the parent is checked first, then each child subtree in order,
            // and the first match is returned. The result is null when no control in the subtree
            // has that ID. For example, on a row holding a cell that holds a label with the wanted
            // ID, the search recurses into the cell and returns the label.
            if (parent.ID == controlId)
            {
        
                  return parent; 
            }
        
        
            foreach (Control control in parent.Controls) 
            { 
                    Control ctl = ExtGetControl(control, controlId); 
                    if (ctl != null) 
                    { 
        
                        return ctl; 
                    } 


            } 
        
            return null; 
        } 
        
        // Gridview GridViewDisruptionDetails
            
        protected void GridViewDisruptionDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {        
            // DataRow durchlaufen und AdministrativeNotes erlzeugen
            if(e.Row.RowType == DataControlRowType.DataRow)
            {
                // Only data rows reach this point, so DataItem is the DataRowView of the bound
                // session view.
                GridViewRow gridViewRow = e.Row;
                DataRowView dataRowViewDetail = (DataRowView)gridViewRow.DataItem;
                String AffectedHostID = dataRowViewDetail["AffectedHostID"].ToString();
            
                // One query runs per bound row, so a page of 20 rows makes 20 round trips on the
                // connection that Page_Load opened.
                string selectCmd = "SELECT " +    
                    "AM.[NoteIndex] " +
                    ",AM.[AffectedHostID] " +
                    ",AM.[DownTimeStart] " +
                    ",AM.[DownTimeEnd] " +                                                    
                    "FROM " +
                    "[Events_Monitor].[dbo].[AdministrativeMessages] as AM " +
                    "WHERE AM.[AffectedHostID] =@AffectedHostID";

                DataSet objADNds = new DataSet();

                SqlDataAdapter sqlDataAdapterLogin = new SqlDataAdapter(selectCmd,Database.Connection);
                // The host ID is sent as a parameter, so its text is compared as a value and is
                // not part of the SQL.
                sqlDataAdapterLogin.SelectCommand.Parameters.AddWithValue("@AffectedHostID",AffectedHostID);
                sqlDataAdapterLogin.Fill(objADNds);
                sqlDataAdapterLogin.Dispose();
                
                // use Label as datasource for administrative Noted in every row 
                PlaceHolder labelADNs = (PlaceHolder)gridViewRow.FindControl("LabelAdministrativeNote");
                // first: empty table
                labelADNs.Controls.Add(new LiteralControl("<table width=100% class=TDList>"));
                
                // With no notes, the placeholder holds only the opening and closing tags, which is
                // an empty table. Each note adds one table row with its start and end time in
                // their ToString form.
                foreach(DataRow drADNotes in objADNds.Tables[0].Rows)
                {
                    labelADNs.Controls.Add(new LiteralControl("<tr>"));
                    labelADNs.Controls.Add(new LiteralControl("<td>"));
                    // LiteralControl renders its text as is, so each value appears exactly as
                    // ToString produced it.
                    labelADNs.Controls.Add(new LiteralControl(drADNotes["DownTimeStart"].ToString()));
                    labelADNs.Controls.Add(new LiteralControl("</td>"));
                    labelADNs.Controls.Add(new LiteralControl("<td>"));
                    labelADNs.Controls.Add(new LiteralControl(drADNotes["DownTimeEnd"].ToString()));
                    labelADNs.Controls.Add(new LiteralControl("</td>"));
                    labelADNs.Controls.Add(new LiteralControl("</tr>"));
                }
                // second: close table
                labelADNs.Controls.Add(new LiteralControl("</table>"));
                
                objADNds.Dispose();


                // Color links based on lable
                Label lable = (Label)gridViewRow.FindControl("LabelDowntimeNote4SLA");

                // Without the SLA label, the method returns before any CSS class is set and before
                // the impact link is read, so such a row keeps the class from its template.
                if(null == lable)
                {
                    return;
                }

                // bool.TrueString is "True" and the comparison is case-sensitive, so a label text
                // of "true" falls through to TDRow.
                if(lable.Text == bool.TrueString)             
                {
                  gridViewRow.CssClass = "TDListDownTime";
                }
                else
                {
                  gridViewRow.CssClass = "TDRow";    
                }
                

                // This check runs after the downtime choice and overrides it. A row whose label
                // reads "True" and whose impact link reads "False" ends up as TDListReached.
                LinkButton lb = (LinkButton)gridViewRow.FindControl("LinkButtonImpact");
                if (lb.Text == bool.FalseString)
                {
                    gridViewRow.CssClass = "TDListReached";
                }

            }            
                        
        } // GridViewDisruptionDetails_RowDataBound

        protected void EditImpactClick(object sender, System.EventArgs e)
        {            
            // Only the exact level "Administrator" may toggle. The return matters only if the
            // redirect does not end the request.
            if(Session["UserLevel"].ToString() != "Administrator")
            {
                Response.Redirect("SLAError.aspx?ReturnCode=LogIn");
                return;
            }            

            LinkButton lb = (LinkButton)sender;

            // The clicked link's CommandName holds the row's DowntimeIndex, and its
            // CommandArgument holds the current Impact value as text.
            SqlCommand cmd = new SqlCommand(@"
                                            UPDATE 
                                                DisruptionDetails 
                                            SET 
                                                [Impact]=@Impact 
                                            WHERE 
                                                DowntimeIndex=@DowntimeIndex", 
                                            Database.Connection);

            // Boolean.Parse accepts true or false in any letter case and throws FormatException
            // for anything else. The value written is the negation, so "False" is stored as true.
            Boolean isNoImpact = Boolean.Parse(lb.CommandArgument);            
            Boolean isNoImpactNew = !isNoImpact;
            
            cmd.Parameters.AddWithValue("@Impact", isNoImpactNew);
            cmd.Parameters.AddWithValue("@DowntimeIndex", lb.CommandName);

            // Connection Opening
            if(Database.Connection.State != ConnectionState.Open)
            {
                // Page_Load leaves the connection open, so this Open runs only if something has
                // closed it since.
                Database.Connection.Open();
            }
            cmd.ExecuteNonQuery(); 
            cmd.Dispose();

            // The new text shows the result at once, but RefreshGrid below rebinds from the cached
            // view, which is why that view is changed too.
            lb.Text = isNoImpactNew.ToString();


            // Cache und get new                                            
            DataView dvDisDet = (DataView)Session["dv"];
            
            // DowntimeIndex is compared as text with CommandName, and only the first matching row
            // is changed.
            foreach(DataRow drow in dvDisDet.Table.Rows)
            {
                if(drow["DowntimeIndex"].ToString() == lb.CommandName)
                {
                    drow["Impact"] = isNoImpactNew;
                    break;
                }
            }

            // Removing the entry and adding it again stores the changed view back under "dv".
            Session.Remove("dv");            
            Session.Add("dv",dvDisDet);
            
            RefreshGrid();
        }

        protected void GridViewDisruptionDetails_RowEditing(object sender,GridViewEditEventArgs e)
        {
            DataView dvDisDet = (DataView)Session["dv"];
            // The grid is paged, so the table row is found from the page and the row offset. With
            // PageIndex 2, PageSize 10 and NewEditIndex 3, this gives row 23. The position is
            // counted in the underlying table's row order.
            DataRow dr = dvDisDet.Table.Rows[GridViewDisruptionDetails.PageIndex * GridViewDisruptionDetails.PageSize + e.NewEditIndex];

            //Setting Impact value            
            dr["Impact"] = !Boolean.Parse(dr["Impact"].ToString());            

            // Record updating
            int disruptionIndex = (int)dr["DowntimeIndex"];

            // DowntimeIndex must hold an int for the cast before this line to succeed; otherwise
            // it throws InvalidCastException.
            SqlCommand cmd = new SqlCommand("UPDATE " +                                             
                                             "DisruptionDetails " +
                                             "SET " +                                                
                                             "[Impact]=@Impact " +
                                             "WHERE " +
                                             "DowntimeIndex=@DowntimeIndex",
                                            Database.Connection);
            
            // The row was already flipped, so this writes the new value. The cached view is
            // changed in place and is not stored in session again, unlike in EditImpactClick.
            cmd.Parameters.AddWithValue("@Impact",dr["Impact"]);
            cmd.Parameters.AddWithValue("@DowntimeIndex",disruptionIndex);

            // Connection Opening
            if(Database.Connection.State != ConnectionState.Open)
            {
                Database.Connection.Open();
            }

            cmd.ExecuteNonQuery(); 
            cmd.Dispose();

            // Grid Updating
            GridViewDisruptionDetails.EditIndex = -1;
            // With EditIndex reset to -1, the grid never stays in edit mode, so the edit click
            // acts as a toggle. DataBind on the page rebinds the grid to the source that
            // RefreshGrid set in Page_Load.
            this.DataBind();

        } // GridViewDisruptionDetails_RowEditing             
                    
         
 
        // Button Clicks

        protected void ButtonBack_Click(object sender, System.EventArgs e)
        {	        	
            // Leaves this page without touching the cached view.
            Response.Redirect("SLADisruptionDetails.aspx");        
        }

        protected void ButtonExport_Click(object sender, System.EventArgs e)
        {            
            Uri currentUri = Request.Url;
                       
            // The export is the grid's HTML table, so it is sent as a spreadsheet that holds a
            // table, as the message search's export is.
            String filename = currentUri.Host + Request.Path + "_" + DateTime.Now.ToString() + ".xls";
            // These calls remove "WebForm" and every underscore, including the separator added
            // above. For example, the path /sla/WebFormDisruptionDetails.aspx becomes
            // /sla/DisruptionDetails.aspx, followed by the date text and .xls.
            // DateTime.Now.ToString uses the server's current culture.
            filename = filename.Replace("WebForm","");
            filename = filename.Replace("_","");
                        
            // Clearing first drops any page output already buffered, so the download begins with
            // the UTF-8 meta header.
            Response.Clear();
            Response.Write("<head><meta content=\"text/html; charset=UTF-8\" http-equiv=\"content-type\"></head>\r\n");
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition","attachment;filename=\"" + filename + "\"");
                        
            System.IO.StringWriter stringWrite = new System.IO.StringWriter();
            System.Web.UI.HtmlTextWriter Htmltextwrite = new System.Web.UI.HtmlTextWriter(stringWrite);
            // The DataGrid is built fresh with paging off, so it renders every row of the cached
            // view in one table, not only the grid's current page.
            System.Web.UI.WebControls.DataGrid DataGridExport = new System.Web.UI.WebControls.DataGrid();
            DataGridExport.GridLines = System.Web.UI.WebControls.GridLines.None;
            DataGridExport.AllowPaging = false;
            DataGridExport.HeaderStyle.Font.Bold = true;
            DataGridExport.BackColor = System.Drawing.Color.Transparent;
            DataGridExport.ForeColor = System.Drawing.Color.Black;
            for(int i=0;i<=DataGridExport.Columns.Count-1;i++)
            {
                DataGridExport.Columns[i].SortExpression = null;
            }
            
            if(Session["dv"] != null)
            {
                DataView dv = (DataView)Session["dv"];
                DataGridExport.DataSource = dv;                
                DataGridExport.DataBind();
                // The grid renders into a string writer first, so the full table is written to the
                // response in a single Write.
                DataGridExport.RenderControl(Htmltextwrite);
                Response.Write(stringWrite.ToString());
                // Response.End ends the request here, so none of the page's own markup follows the
                // table in the download.
                Response.End();
                return;
            }
            else
            {
                // cached dv is missing.                
                Response.Clear();
                // With no cached view, everything buffered so far, including the meta header and
                // the attachment header, is discarded. The browser then gets a plain redirect to
                // the error page instead of a file.
                Response.ClearContent();
                Response.ClearHeaders();
                Response.Redirect("SLAError.aspx?ReturnCode=Export");                
            }
        }
            
        #region WebForm
            #region GUI Implementation

            /// <summary>
            /// The grid's only data source is whatever Session["dv"] holds, bound as is with no
            /// query.
            /// </summary>
            private void RefreshGrid()
            {             
                DataView dvDowntime = (DataView)Session["dv"];
                GridViewDisruptionDetails.DataSource = dvDowntime;
                GridViewDisruptionDetails.DataBind();
            }        
            #endregion
        #endregion
    } // class
} // namespace
