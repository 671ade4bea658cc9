/*
 * Shows one problem record for a system and lets the user run a remedy that depends on the
 * record's status code, or set an ignore-until date for the problem. Page_Load calls
 * FillStatusGridView on every request, postbacks included. That call fills the text boxes and
 * history table from the database and stores the status in Session. ButtonSolve_Click reads that
 * stored status to pick one branch: a client script for statuses 9, 4 and 8, a folder comparison
 * through CompareFolders for 15, or remote service and directory calls over WMI or WsManSession
 * for 1. Successful status-1 calls record history through AddHistory. Impersonation is started
 * with session credentials, and the click handler's finally block always undoes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Text;
using System.IO;
using System.Security.Principal;
using System.Management;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.SessionState;
using System.Collections;
using System.Drawing;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;
using System.IO.Ports;
using System.Globalization;

namespace cyvatro.net
{
    /// <summary>
    /// The text boxes and the history table are refilled from the database on every request, so the
    /// values a handler sees come from the row loaded in this request.
    /// </summary>
    public class TWebFormSolveProblem : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET binds these protected fields to the markup controls with the same IDs, so
        /// renaming a field needs the same change in the .aspx markup.
        /// </summary>
        protected System.Web.UI.WebControls.Label LabelTitle;
        protected System.Web.UI.WebControls.Panel PanelTop;
        protected System.Web.UI.WebControls.Label LabelSystem;
        protected System.Web.UI.WebControls.Label LabelAdmNotes;
        protected System.Web.UI.WebControls.Label LabelProblem;
        protected System.Web.UI.WebControls.Label LabelOS;
        protected System.Web.UI.WebControls.Label LabelSP;
        protected System.Web.UI.WebControls.TextBox TextBoxSystem;
        protected System.Web.UI.WebControls.TextBox TextBoxAdmNotes;
        protected System.Web.UI.WebControls.TextBox TextBoxOS;
        protected System.Web.UI.WebControls.TextBox TextBoxServicePack;
        protected System.Web.UI.WebControls.TextBox TextBoxProblem;
        protected System.Web.UI.WebControls.Label LabelHistory;
        protected System.Web.UI.WebControls.Table TableHistory;
        protected System.Web.UI.WebControls.Panel PanelBottom;
        protected System.Web.UI.WebControls.Button ButtonSolve;
        protected System.Web.UI.WebControls.TextBox TextBoxIgnoreUntil;
        protected System.Web.UI.WebControls.Button ButtonIgnore;
        protected HitWaitControl.HitWaitBox HitWaitBox1;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Panel Panel3;

        /// <summary>
        /// There is no IsPostBack check, and Load is raised before control events. So
        /// FillStatusGridView overwrites posted text box values and refreshes the Session status
        /// before ButtonSolve_Click or ButtonIgnore_Click reads them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // ChangeStyleSheet fills this builder through ref, and the builder is then registered
            // as a single startup script.
            System.Text.StringBuilder sbScript = new System.Text.StringBuilder();

            // The session value is compared upper-cased with the invariant culture, so the match
            // ignores case. Response.Redirect(url) ends the response, so a matching user leaves
            // before any data is loaded; a missing session entry throws on ToString.
            if (Session[StringDecoder.DecodeString(-1874466702)].ToString().ToUpper(CultureInfo.InvariantCulture) == StringDecoder.DecodeString(-1874466728))
            {
                Response.Redirect(StringDecoder.DecodeString(-1874466740));
            }

            // The stylesheet name comes from an application setting, and ChangeStyleSheet writes
            // the script that applies it into sbScript.
            unit_aspnetFunctions.ChangeStyleSheet(ref sbScript, unit_aspnetFunctions.GetApplicationSetting(StringDecoder.DecodeString(-1874469787)));
            ClientScript.RegisterStartupScript(this.GetType(), StringDecoder.DecodeString(-1874469802), sbScript.ToString());

            FillStatusGridView();
        }

        /// <summary>
        /// Registers, at most once per request, a startup script built from two fixed pieces around
        /// the form ID. ButtonSolve_Click checks the same key, so whichever of the two registers
        /// first decides which script is sent.
        /// </summary>
        private void HideWaitBoxOnFormSubmit(string FormId)
        {
            if (!ClientScript.IsStartupScriptRegistered(StringDecoder.DecodeString(-1874469415)))
            {
                ClientScript.RegisterStartupScript(this.GetType(),
                           StringDecoder.DecodeString(-1874469415), StringDecoder.DecodeString(-1874469432) + FormId + StringDecoder.DecodeString(-1874469472));
            }
        }

        /// <summary>
        /// In the designer the method returns before base.OnInit, so neither the wait-box hook nor
        /// the base Init handling runs there. At run time the hook runs before the base class
        /// raises Init.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.DesignMode)
                return;

            AttachWaitBoxToPage();
            base.OnInit(e);
        }

        private void AttachWaitBoxToPage()
        {
        }

        /// <summary>
        /// Loads the current problem row, copies its columns into the text boxes and decides
        /// whether and how ButtonSolve may be used. It then stores the status in Session and builds
        /// TableHistory from a second query on a second connection.
        /// </summary>
        private void FillStatusGridView()
        {
            /* === History === */
            string sSqlStatus, sSqlServer;
            SqlDataReader dr;
            string sIgnoreUntilIfFew;
            int iTempStatus;

            // This fixed SQL fragment is never run on its own; it is spliced into the status query
            // text further down.
            sSqlServer =
                StringDecoder.DecodeString(-1874486951);

            SqlDataReader drServer = null;
            // The connection string comes from Application state. The parameter is the session
            // entry parsed as an int, so a missing or non-numeric entry throws before any query
            // runs.
            DataAccess oConnection = new DataAccess(Application[StringDecoder.DecodeString(-1874466795)].ToString());
            oConnection.ServerCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874501634), int.Parse(Session[StringDecoder.DecodeString(-1874489184)].ToString()));

            // The session value picks one of two query texts, and when the entry is absent the
            // second text is used.
            if (Session[StringDecoder.DecodeString(-1874485791)] != null)
            {
                if (Session[StringDecoder.DecodeString(-1874485791)].ToString() == StringDecoder.DecodeString(-1874475957))
                {
                    // Closing first makes Open work whatever state the DataAccess constructor left
                    // the connection in, because closing an already closed SqlConnection does
                    // nothing.
                    oConnection.Connection.Close();
                    oConnection.Connection.Open();
                    oConnection.ServerCommand.CommandText =
                        StringDecoder.DecodeString(-1874514643);
                    drServer = oConnection.ServerCommand.ExecuteReader();
                }
                if (Session[StringDecoder.DecodeString(-1874485791)].ToString() == StringDecoder.DecodeString(-1874464841))
                {
                    oConnection.ServerCommand.CommandText =
                        StringDecoder.DecodeString(-1874509520);
                    oConnection.Connection.Close();
                    oConnection.Connection.Open();
                    drServer = oConnection.ServerCommand.ExecuteReader();
                }
            }
            else
            {
                oConnection.ServerCommand.CommandText =
                    StringDecoder.DecodeString(-1874509520);
                oConnection.Connection.Close();
                oConnection.Connection.Open();
                drServer = oConnection.ServerCommand.ExecuteReader();
            }

            // With no row, the system box gets a placeholder text and an alert is raised. The
            // history table then stays empty, because all later work sits in the else branch.
            if (!drServer.HasRows)
            {
                TextBoxSystem.Text = StringDecoder.DecodeString(-1874475535);
                Alerts.Show(StringDecoder.DecodeString(-1874515455));
            }
            else
            {
                // Only the first row is read, and any further rows are ignored.
                drServer.Read();
                TextBoxSystem.Text = drServer[StringDecoder.DecodeString(-1874469681)].ToString();

                string sDNSFullName = drServer[StringDecoder.DecodeString(-1874469700)].ToString();
                // The name turns red only when it lacks the Application value and also contains
                // the second marker; a name that contains the Application value is never flagged.
                if (!sDNSFullName.Contains(Application[StringDecoder.DecodeString(-1874473995)].ToString()))
                {
                    if (sDNSFullName.Contains(StringDecoder.DecodeString(-1874471638)))
                    {
                        TextBoxSystem.ForeColor = System.Drawing.Color.Red;
                        TextBoxSystem.ToolTip = string.Format(StringDecoder.DecodeString(-1874478926),
                            Application[StringDecoder.DecodeString(-1874473995)].ToString(), sDNSFullName);
                    }
                }

                TextBoxAdmNotes.Text = drServer[StringDecoder.DecodeString(-1874469676)].ToString();
                // Each occurrence of a fixed token becomes Environment.NewLine and the result is
                // trimmed. Every later parse of TextBoxProblem.Text in this class, including the
                // history pattern and the click handlers' substring cuts, works on this converted
                // form.
                TextBoxProblem.Text = drServer[StringDecoder.DecodeString(-1874466966)].ToString().Replace(StringDecoder.DecodeString(-1874498419),
                    System.Environment.NewLine).Trim();
                TextBoxOS.Text = drServer[StringDecoder.DecodeString(-1874469700)].ToString();
                TextBoxServicePack.Text = drServer[StringDecoder.DecodeString(-1874469728)].ToString();

                // Each box's tooltip repeats its loaded value, so the full text shows on hover.
                TextBoxSystem.ToolTip = TextBoxSystem.Text;
                TextBoxAdmNotes.ToolTip = TextBoxAdmNotes.Text;
                TextBoxOS.ToolTip = TextBoxOS.Text;
                TextBoxServicePack.ToolTip = TextBoxServicePack.Text;

                // The status must parse as an int or the request fails here. Putting it in Session
                // is how ButtonSolve_Click learns which branch to run.
                iTempStatus = int.Parse(drServer[StringDecoder.DecodeString(-1874515027)].ToString());
                Session.Add(StringDecoder.DecodeString(-1874515027), iTempStatus);

                // The first connection is closed once its row has been copied; the history query
                // uses a new DataAccess.
                oConnection.Connection.Close();

                // Solve stays enabled only for statuses 1, 3, 4, 9, 15 and -1, so status 8 or 20,
                // for example, disables it here. The single & evaluates every comparison, which
                // gives the same result as && on these ints.
                if (iTempStatus != 1 & iTempStatus != 9 & iTempStatus != 3 &
                    iTempStatus != 4 & iTempStatus != -1 & iTempStatus != 15)
                {
                    ButtonSolve.Enabled = false;
                }

                // Even an allowed status is disabled when the text starts with one marker or
                // contains another, compared in lower case.
                if (TextBoxProblem.Text.StartsWith(StringDecoder.DecodeString(-1874515043)) | 
                    TextBoxProblem.Text.ToLower(CultureInfo.InvariantCulture).Contains(StringDecoder.DecodeString(-1874515053)))
                {
                    ButtonSolve.Enabled = false;
                }

                // The caption is reset on every load. Status 15 is the only case that changes it,
                // and only when the text contains a further marker; otherwise status 15 disables
                // the button.
                ButtonSolve.Text = StringDecoder.DecodeString(-1874515089);
                if (ButtonSolve.Enabled)
                {
                    if (iTempStatus == 15)
                    {
                        if (TextBoxProblem.Text.ToLower().Contains(StringDecoder.DecodeString(-1874515101)))
                        {
                            ButtonSolve.Text = StringDecoder.DecodeString(-1874515126);
                        }
                        else
                        {
                            ButtonSolve.Enabled = false;
                        }
                    }
                }

                /********** ********** ********** **********/
                DataAccess oConn = new DataAccess(Application[StringDecoder.DecodeString(-1874466795)].ToString());
                oConn.Connection.Close();
                oConn.Connection.Open();

                // The problem text wrapped in % signs becomes the LIKE pattern for the history
                // query, so 'disk full' becomes '%disk full%'. Statuses 9 and 20 shorten it first.
                sIgnoreUntilIfFew = "%" + TextBoxProblem.Text + "%";
                // For status 9 the pattern is cut just before the first marker, trimmed, given a
                // fixed ending and stripped of line breaks. For example, '%abc' + marker + 'xyz%'
                // keeps '%abc' plus the ending, so the history match ignores whatever followed the
                // marker.
                if (iTempStatus == 9)
                {
                    if (sIgnoreUntilIfFew.Contains(StringDecoder.DecodeString(-1874515143)))
                    {
                        sIgnoreUntilIfFew = sIgnoreUntilIfFew.Substring(0, 
                            sIgnoreUntilIfFew.IndexOf(StringDecoder.DecodeString(-1874515143))).Trim() + StringDecoder.DecodeString(-1874478517);
                        sIgnoreUntilIfFew = sIgnoreUntilIfFew.Replace(System.Environment.NewLine, string.Empty);
                    }
                }
                // Status 20 makes the same cut at a different marker. It does not trim before
                // appending the ending; it trims the whole string only after removing line breaks.
                if (iTempStatus == 20)
                {
                    if (sIgnoreUntilIfFew.Contains(StringDecoder.DecodeString(-1874478484)))
                    {
                        sIgnoreUntilIfFew = sIgnoreUntilIfFew.Substring(0, 
                            sIgnoreUntilIfFew.IndexOf(StringDecoder.DecodeString(-1874478484))) + StringDecoder.DecodeString(-1874478517);
                        sIgnoreUntilIfFew = sIgnoreUntilIfFew.Replace(System.Environment.NewLine, string.Empty).Trim();
                    }
                }

                // The query text is fixed pieces around sSqlServer, and the system name and the
                // pattern travel as parameters.
                sSqlStatus = StringDecoder.DecodeString(-1874515159) + sSqlServer + StringDecoder.DecodeString(-1874515726);
                oConn.StatusCommand.CommandText = sSqlStatus;
                oConn.StatusCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874476003), TextBoxSystem.Text);
                oConn.StatusCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874515811), sIgnoreUntilIfFew);
                dr = oConn.StatusCommand.ExecuteReader();

                // Each result row adds two table rows, each pairing a markup cell built with
                // Request.ApplicationPath with a column value from the row, so n results give 2n
                // table rows.
                if (dr.HasRows == true)
                {
                    while (dr.Read())
                    {
                        TableRow myTableRow = new TableRow();
                        myTableRow.VerticalAlign = VerticalAlign.Top;
                        myTableRow.HorizontalAlign = HorizontalAlign.Left;
                        myTableRow.TableSection = TableRowSection.TableBody;

                        TableCell myTableCell = new TableCell();
                        // Request.ApplicationPath is the application's virtual root, so the markup
                        // resolves there whatever page URL is in use.
                        myTableCell.Text = StringDecoder.DecodeString(-1874515827) + Request.ApplicationPath +
                            StringDecoder.DecodeString(-1874515843);
                        myTableCell.ToolTip = StringDecoder.DecodeString(-1874515873);

                        TableCell myTableCell2 = new TableCell();
                        myTableCell2.Text = dr[StringDecoder.DecodeString(-1874481862)].ToString();

                        myTableRow.Cells.Add(myTableCell);
                        myTableRow.Cells.Add(myTableCell2);

                        TableHistory.Rows.Add(myTableRow);

                        myTableRow = new TableRow();
                        myTableRow.VerticalAlign = VerticalAlign.Top;
                        myTableRow.HorizontalAlign = HorizontalAlign.Left;
                        myTableRow.TableSection = TableRowSection.TableBody;

                        myTableCell = new TableCell();
                        myTableCell.Text = StringDecoder.DecodeString(-1874515827) + Request.ApplicationPath +
                            StringDecoder.DecodeString(-1874515890);
                        myTableCell.ToolTip = StringDecoder.DecodeString(-1874485078);

                        myTableCell2 = new TableCell();
                        myTableCell2.Text = dr[StringDecoder.DecodeString(-1874481878)].ToString();

                        myTableRow.Cells.Add(myTableCell);
                        myTableRow.Cells.Add(myTableCell2);

                        TableHistory.Rows.Add(myTableRow);
                    }
                }
                else
                {
                    // With no history rows, a single placeholder row is added, so the table is not
                    // left empty once a problem row was found.
                    TableRow myTableRow = new TableRow();
                    myTableRow.VerticalAlign = VerticalAlign.Top;

                    TableCell myTableCell = new TableCell();
                    myTableCell.Text = StringDecoder.DecodeString(-1874515827) + Request.ApplicationPath +
                        StringDecoder.DecodeString(-1874515921);

                    TableCell myTableCell2 = new TableCell();
                    myTableCell2.Text = StringDecoder.DecodeString(-1874515960);

                    myTableRow.Cells.Add(myTableCell);
                    myTableRow.Cells.Add(myTableCell2);

                    TableHistory.Rows.Add(myTableRow);
                }

                oConn.Connection.Close();
            }
        }

        protected void ButtonSolve_PreRender(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Compares specified directories and returns string with error messages if found missing files.
        /// </summary>
        internal System.Text.StringBuilder CompareFolders(List<string> Paths)
        {
            // Impersonation starts first, with two session values and the decrypted session
            // password, so both directory walks run as that account. RevertToSelf at the end
            // undoes it on the normal path, and the caller's finally block also calls
            // UndoImpersonation.
            unit_aspnetFunctions.ImpersonateUser(Session[StringDecoder.DecodeString(-1874470678)].ToString(), 
                Session[StringDecoder.DecodeString(-1874475280)].ToString(), new PasswordHelper().DecryptString(Session[StringDecoder.DecodeString(-1874469398)].ToString()));

            StringBuilder oResult = new StringBuilder();
            // An empty path list returns an empty builder.
            if (Paths.Count < 1)
            {
                return oResult;
            }

            // Paths[0] is the reference, and every other path is compared with it, never with each
            // other. With [A, B, C] the loop compares A with B, then A with C.
            string CheckPath = Paths[0];
            DirectoryInfo di1 = new DirectoryInfo(CheckPath);
            // EnumerateFiles is lazy, so list1 is walked again by each SequenceEqual and Except
            // call. A missing or unreadable directory raises an exception that propagates to the
            // caller.
            IEnumerable<FileInfo> list1 = di1.EnumerateFiles(StringDecoder.DecodeString(-1874515465), SearchOption.AllDirectories);

            bool Identical;
            FileInfoComparer FileCompare = new FileInfoComparer();

            for (int i = 0; i < Paths.Count; i++)
            {
                if (i == 0) // Skip checked directory 
                {
                    continue;
                }

                string Path = Paths[i];
                DirectoryInfo di = new DirectoryInfo(Path);
                IEnumerable<FileInfo> list = di.EnumerateFiles(StringDecoder.DecodeString(-1874515465), SearchOption.AllDirectories);

                //find out if the two dirs are equal
                Identical = list1.SequenceEqual(list, FileCompare);
                // SequenceEqual compares element by element in enumeration order using
                // FileInfoComparer, so the same files listed in a different order count as not
                // identical. Either way, one line is written for each compared pair.
                if (Identical)
                {
                    oResult.Append(string.Format(
                        StringDecoder.DecodeString(-1874515479), CheckPath, Path, StringDecoder.DecodeString(-1874498419)));
                }
                else
                {
                    oResult.Append(string.Format(
                        StringDecoder.DecodeString(-1874515526), CheckPath, Path, StringDecoder.DecodeString(-1874498419)));
                }

                // If files not identical:
                if (!Identical)
                {
                    // Select files in first dir missing in second dir
                    var filesNotInBoth = list1
                        .Except(list, FileCompare);  //Except does the removal

                    // For a differing pair, this header is followed by the full names of reference
                    // files that have no match in the other tree under FileInfoComparer. Except
                    // also drops duplicates, and files found only in the other tree are not
                    // listed.
                    oResult.Append(string.Format(StringDecoder.DecodeString(-1874515577), CheckPath, Path, StringDecoder.DecodeString(-1874498419)));
                    foreach (FileInfo FInfo in filesNotInBoth)
                    {
                        oResult.Append(FInfo.FullName);
                    }
                }
            }

            unit_aspnetFunctions.RevertToSelf();

            return oResult;
        }

        /// <summary>
        /// Runs after Page_Load has refreshed the Session status and the text boxes, then carries
        /// out the branch for that status. The branches test distinct status values, so at most one
        /// runs per click. Any exception becomes an alert, and the finally block always ends
        /// impersonation.
        /// </summary>
        protected void ButtonSolve_Click(object sender, EventArgs e)
        {
            string sProblem = string.Empty;
            string sComputer;

            try
            {
                // Put in clientside only once
                if (!ClientScript.IsStartupScriptRegistered(StringDecoder.DecodeString(-1874469415)))
                {
                    // HideWaitBoxOnFormSubmit uses the same key, so this script is added only if
                    // neither method has registered one in this request.
                    ClientScript.RegisterStartupScript(
                        GetType(), StringDecoder.DecodeString(-1874469415), StringDecoder.DecodeString(-1874515680));
                }

                // The status comes from Session rather than the page, so it is the value
                // FillStatusGridView stored during this request's Page_Load.
                int iTempStatus = int.Parse(Session[StringDecoder.DecodeString(-1874515027)].ToString());

                #region logoff
                if (iTempStatus == 9)
                {
                    sProblem = TextBoxProblem.Text;
                    // Without the marker the click does nothing, and no alert is shown.
                    if (!sProblem.Contains(StringDecoder.DecodeString(-1874516263)))
                    {
                        return;
                    }
                    // Takes the single character six positions after the start of the marker and
                    // appends a fixed suffix. For example, with the marker at index 10 the
                    // character at index 16 is used; shorter text throws into the catch block.
                    sComputer = sProblem.Substring(sProblem.IndexOf(StringDecoder.DecodeString(-1874516263)) + 6, 1) + StringDecoder.DecodeString(-1874494450);

                    // The password stays on the server: the script gets an empty one in its place.
                    System.Text.StringBuilder sbScript = new System.Text.StringBuilder();
                    // The browser name, upper-cased with the invariant culture, selects one of two
                    // script variants.
                    string sClient = Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture);

                    if (sClient == StringDecoder.DecodeString(-1874467582))
                    {
                        // Both variants append the same lines except the one carrying sBlockQuote,
                        // which starts with a different fixed piece. In that line the two session
                        // account values and an Application value are joined with a fixed
                        // separator.
                        sbScript.Append(System.Environment.NewLine + StringDecoder.DecodeString(-1874481020) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874481080) + System.Environment.NewLine);
                        string sBlockQuote = StringDecoder.DecodeString(-1874516274) + TextBoxSystem.Text +
                            StringDecoder.DecodeString(-1874469154) + sComputer;
                        sbScript.Append(StringDecoder.DecodeString(-1874481092) + System.Environment.NewLine);
                        sbScript.Append(
                            StringDecoder.DecodeString(-1874516287) + sBlockQuote + StringDecoder.DecodeString(-1874480703) +
                            Session[StringDecoder.DecodeString(-1874470678)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            Session[StringDecoder.DecodeString(-1874475280)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            StringDecoder.DecodeString(-1874480709) + Application[StringDecoder.DecodeString(-1874474010)].ToString() +
                            StringDecoder.DecodeString(-1874480724) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480731) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480739) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480759) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480863) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480888) +
                            System.Environment.NewLine);
                    }
                    else
                    {
                        // For other browsers a fixed line is also written straight into the
                        // response, ahead of the rendered page markup, in addition to the
                        // registered script.
                        Response.Write(System.Environment.NewLine + StringDecoder.DecodeString(-1874489608) +
                            System.Environment.NewLine);
                        sbScript.Append(System.Environment.NewLine + StringDecoder.DecodeString(-1874481020) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874481080) + System.Environment.NewLine);
                        string sBlockQuote = StringDecoder.DecodeString(-1874516274) + TextBoxSystem.Text +
                            StringDecoder.DecodeString(-1874469154) + sComputer;
                        sbScript.Append(StringDecoder.DecodeString(-1874516317) + sBlockQuote +
                            StringDecoder.DecodeString(-1874480703) + Session[StringDecoder.DecodeString(-1874470678)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            Session[StringDecoder.DecodeString(-1874475280)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            StringDecoder.DecodeString(-1874480709) + Application[StringDecoder.DecodeString(-1874474010)].ToString() + StringDecoder.DecodeString(-1874480724) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480731) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480739) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480759) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480863) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480888) +
                            System.Environment.NewLine);
                    }
                    // The logoff script has its own key, while the shutdown and ping branches
                    // share a different one.
                    ClientScript.RegisterStartupScript(this.GetType(),
                        StringDecoder.DecodeString(-1874516384), sbScript.ToString());
                }
                #endregion
                #region shutdown
                if (iTempStatus == 4)
                {
                    // The password stays on the server: the script gets an empty one in its place.
                    System.Text.StringBuilder sbScript = new System.Text.StringBuilder();
                    string sClient = Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture);
                    if (sClient == StringDecoder.DecodeString(-1874467582))
                    {
                        sbScript.Append(System.Environment.NewLine +
                             StringDecoder.DecodeString(-1874481020) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874481080) + System.Environment.NewLine);
                        // Removes a token from the problem text, cuts it to end three characters
                        // after the start of a second marker, and turns each backslash into '<'.
                        // If the marker is absent, IndexOf gives -1 and only the first two
                        // characters remain.
                        string sBlockQuote = TextBoxProblem.Text.Replace(StringDecoder.DecodeString(-1874516408), string.Empty);
                        sBlockQuote = sBlockQuote.Substring(0, sBlockQuote.IndexOf(StringDecoder.DecodeString(-1874516426)) + 3);
                        sBlockQuote = sBlockQuote.Replace('\\', '<');
                        // The system name and a fixed separator go in front of the cut text, and
                        // the result is what the script line carries.
                        string sUpSmBlockQuote = TextBoxSystem.Text + StringDecoder.DecodeString(-1874478743) + sBlockQuote;
                        sbScript.Append(StringDecoder.DecodeString(-1874481092) + System.Environment.NewLine);
                        sbScript.Append(
                            StringDecoder.DecodeString(-1874516440) + sUpSmBlockQuote +
                            StringDecoder.DecodeString(-1874480703) + Session[StringDecoder.DecodeString(-1874470678)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            Session[StringDecoder.DecodeString(-1874475280)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            StringDecoder.DecodeString(-1874480709) + Application[StringDecoder.DecodeString(-1874474010)].ToString() + StringDecoder.DecodeString(-1874480724) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480731) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480739) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480759) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480863) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480888) +
                            System.Environment.NewLine);
                    }
                    else
                    {
                        Response.Write(System.Environment.NewLine + StringDecoder.DecodeString(-1874489608) +
                            System.Environment.NewLine);
                        sbScript.Append(System.Environment.NewLine + StringDecoder.DecodeString(-1874481020) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874481080) + System.Environment.NewLine);
                        string sBlockQuote = TextBoxProblem.Text.Replace(StringDecoder.DecodeString(-1874516408), string.Empty);
                        sBlockQuote = sBlockQuote.Substring(0, sBlockQuote.IndexOf(StringDecoder.DecodeString(-1874516426)) + 3);
                        sBlockQuote = sBlockQuote.Replace('\\', '<');
                        string sUpSmBlockQuote = TextBoxSystem.Text + StringDecoder.DecodeString(-1874478743) + sBlockQuote;
                        sbScript.Append(StringDecoder.DecodeString(-1874516473) + sUpSmBlockQuote +
                            StringDecoder.DecodeString(-1874480703) + Session[StringDecoder.DecodeString(-1874470678)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            Session[StringDecoder.DecodeString(-1874475280)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            StringDecoder.DecodeString(-1874480709) + Application[StringDecoder.DecodeString(-1874474010)].ToString() + StringDecoder.DecodeString(-1874480724) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480731) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480739) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480759) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480863) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480888) +
                            System.Environment.NewLine);
                    }
                    // Shares its key with the ping branch, so registering both in one request
                    // would keep only the first.
                    ClientScript.RegisterStartupScript(this.GetType(),
                        StringDecoder.DecodeString(-1874516031), sbScript.ToString());
                }
                #endregion
                #region diff
                if (iTempStatus == 15)
                {
                    // Parsing works on a lower-cased copy, so both paths reach CompareFolders in
                    // lower case. The remainder starts six characters after the first marker and
                    // is trimmed, and path A runs up to the first separator token.
                    string sProbTempA = TextBoxProblem.Text.ToLower();
                    sProbTempA = sProbTempA.Substring(sProbTempA.IndexOf(StringDecoder.DecodeString(-1874516054)) + 6).Trim();
                    string sProbTempAPath = sProbTempA.Substring(0,
                        sProbTempA.IndexOf(StringDecoder.DecodeString(-1874466948)));
                    // Path B starts ten characters after a second marker, is trimmed, and also
                    // ends at the separator token; a missing marker or separator makes Substring
                    // throw into the catch block.
                    string sProbTempBPath = sProbTempA.Substring(
                        sProbTempA.IndexOf(StringDecoder.DecodeString(-1874516072)) + 10).Trim();
                    sProbTempBPath = sProbTempBPath.Substring(0,
                        sProbTempBPath.IndexOf(StringDecoder.DecodeString(-1874466948)));

                    // Path A is added first, so it is the reference and the report lists files of
                    // A missing from B.
                    List<String> PathList = new List<String>();
                    PathList.Add(sProbTempAPath);
                    PathList.Add(sProbTempBPath);

                    System.Text.StringBuilder sbDiffResult = CompareFolders(PathList);
                    // An empty result shows no alert.
                    if (sbDiffResult.Length > 0)
                    {
                        string DiffMessageToCopy = sbDiffResult.ToString();
                        // Apostrophes become backticks and one fixed token is replaced by another
                        // before the text reaches Alerts.Show.
                        DiffMessageToCopy = DiffMessageToCopy.Replace('\'', '`');
                        DiffMessageToCopy = DiffMessageToCopy.Replace(StringDecoder.DecodeString(-1874463285), StringDecoder.DecodeString(-1874469154));
                        Alerts.Show(DiffMessageToCopy);
                    }
                }
                #endregion

                #region ping
                // Builds the same script shape as the shutdown branch, but the cut ends right at
                // the marker with no extra characters. If the marker is missing, Substring(0, -1)
                // throws and the catch block shows the error.
                if (iTempStatus == 8)
                {
                    // The password stays on the server: the script gets an empty one in its place.
                    System.Text.StringBuilder sbScript = new System.Text.StringBuilder();
                    string sClient = Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture);
                    if (sClient == StringDecoder.DecodeString(-1874467582))
                    {
                        sbScript.Append(System.Environment.NewLine + StringDecoder.DecodeString(-1874481020) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874481080) + System.Environment.NewLine);
                        string sBlockQuote = TextBoxProblem.Text.Replace(StringDecoder.DecodeString(-1874516087), string.Empty);
                        sBlockQuote = sBlockQuote.Substring(0, sBlockQuote.IndexOf(StringDecoder.DecodeString(-1874516104)));
                        sBlockQuote = sBlockQuote.Replace('\\', '<');
                        string sUpSmBlockQuote = TextBoxSystem.Text + StringDecoder.DecodeString(-1874478743) + sBlockQuote;
                        sbScript.Append(StringDecoder.DecodeString(-1874481092) + System.Environment.NewLine);
                        sbScript.Append(
                            StringDecoder.DecodeString(-1874516109) + sUpSmBlockQuote +
                            StringDecoder.DecodeString(-1874480703) + Session[StringDecoder.DecodeString(-1874470678)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            Session[StringDecoder.DecodeString(-1874475280)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            StringDecoder.DecodeString(-1874480709) + Application[StringDecoder.DecodeString(-1874474010)].ToString() + StringDecoder.DecodeString(-1874480724) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480731) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480739) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480759) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480863) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480888) +
                            System.Environment.NewLine);
                    }
                    else
                    {
                        Response.Write(System.Environment.NewLine + StringDecoder.DecodeString(-1874489608) +
                            System.Environment.NewLine);
                        sbScript.Append(System.Environment.NewLine + StringDecoder.DecodeString(-1874481020) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874481080) + System.Environment.NewLine);
                        string sBlockQuote = TextBoxProblem.Text.Replace(StringDecoder.DecodeString(-1874516087), string.Empty);
                        sBlockQuote = sBlockQuote.Substring(0, sBlockQuote.IndexOf(StringDecoder.DecodeString(-1874516104)));
                        sBlockQuote = sBlockQuote.Replace('\\', '<');
                        string sUpSmBlockQuote = TextBoxSystem.Text + StringDecoder.DecodeString(-1874478743) + sBlockQuote;
                        sbScript.Append(StringDecoder.DecodeString(-1874516148) + sUpSmBlockQuote +
                            StringDecoder.DecodeString(-1874480703) + Session[StringDecoder.DecodeString(-1874470678)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            Session[StringDecoder.DecodeString(-1874475280)].ToString() + StringDecoder.DecodeString(-1874480703) +
                            StringDecoder.DecodeString(-1874480709) + Application[StringDecoder.DecodeString(-1874474010)].ToString() + StringDecoder.DecodeString(-1874480724) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480731) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480739) + System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480759) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480863) +
                            System.Environment.NewLine);
                        sbScript.Append(StringDecoder.DecodeString(-1874480888) +
                            System.Environment.NewLine);
                    }
                    ClientScript.RegisterStartupScript(this.GetType(),
                        StringDecoder.DecodeString(-1874516031), sbScript.ToString());
                }
                #endregion
                #region uppdir
                if (iTempStatus == 1)
                {
                    // The session keeps the password encrypted.
                    string sPassword = new PasswordHelper().DecryptString(Session[StringDecoder.DecodeString(-1874469398)].ToString());
                    unit_aspnetFunctions.ImpersonateUser(Session[StringDecoder.DecodeString(-1874470678)].ToString(), 
                        Session[StringDecoder.DecodeString(-1874475280)].ToString(), sPassword);

                    WsManSession oRemoteStatus = new WsManSession(TextBoxSystem.Text,
                        Session[StringDecoder.DecodeString(-1874470678)].ToString() + '\\' + Session[StringDecoder.DecodeString(-1874475280)].ToString(),
                        sPassword);
                    string sMsg = string.Empty;
                    // The TryIdentify result chooses the transport. On failure the service and
                    // directory work goes through System.Management (WMI) directly; on success it
                    // goes through WsManSession.
                    bool bIdentified = oRemoteStatus.TryIdentify(out sMsg);
                    // The service branch applies when the problem text contains the part of a
                    // fixed string that comes before a fixed token.
                    if (bIdentified == false)
                        if (TextBoxProblem.Text.Contains(StringDecoder.DecodeString(-1874516208).Substring(0,
                            StringDecoder.DecodeString(-1874516208).IndexOf(StringDecoder.DecodeString(-1874516761)))))
                        {
                            string sSrv = TextBoxProblem.Text;
                            // The service name is the text after the first start marker, up to the
                            // next end marker, trimmed; a missing end marker makes Substring
                            // throw.
                            sSrv = sSrv.Substring(sSrv.IndexOf(StringDecoder.DecodeString(-1874478468)) + 1);
                            sSrv = sSrv.Substring(0, sSrv.IndexOf(StringDecoder.DecodeString(-1874516769)));
                            sSrv = sSrv.Trim();

                            // Opens a WMI connection to the remote system with the session account
                            // and PacketPrivacy, which encrypts the traffic. Connect raises an
                            // exception early if the target or credentials are rejected.
                            ManagementScope oScope = new ManagementScope(StringDecoder.DecodeString(-1874469154) +
                                TextBoxSystem.Text + StringDecoder.DecodeString(-1874516783));
                            oScope.Options.Username = Session[StringDecoder.DecodeString(-1874470678)].ToString() + '\\' + Session[StringDecoder.DecodeString(-1874475280)].ToString();
                            oScope.Options.Password = sPassword;
                            oScope.Options.Authentication = AuthenticationLevel.PacketPrivacy;
                            string sObjectPath = StringDecoder.DecodeString(-1874516812) +
                                sSrv + StringDecoder.DecodeString(-1874478540);
                            oScope.Connect();

                            using (ManagementObject oServiceObject = new ManagementObject(sObjectPath))
                            {
                                oServiceObject.Scope = oScope;
                                // Invokes a fixed method with no parameters on the object whose
                                // path embeds sSrv.
                                oServiceObject.InvokeMethod(StringDecoder.DecodeString(-1874486503), null, null);
                                string sProblemTemp = TextBoxProblem.Text;
                                // The history pattern is the text after the first '=' wrapped in %
                                // signs, so 'a=b c' gives '%b c%'. Without '=', IndexOf returns -1
                                // and the whole text is used.
                                string sProbTemp = sProblemTemp.Substring(sProblemTemp.IndexOf('=') + 1);
                                sProbTemp = '%' + sProbTemp + '%';
                                AddHistory(sProbTemp);
                                Alerts.Show(StringDecoder.DecodeString(-1874516844) + sSrv + StringDecoder.DecodeString(-1874516865));
                                // Returning here keeps the directory handling below from running.
                                return;
                            }
                        }

                    if (bIdentified == true)
                        if (TextBoxProblem.Text.Contains(StringDecoder.DecodeString(-1874516208).Substring(0,
                            StringDecoder.DecodeString(-1874516208).IndexOf(StringDecoder.DecodeString(-1874516761)))))
                        {
                            string sSrv = TextBoxProblem.Text;
                            sSrv = sSrv.Substring(sSrv.IndexOf(StringDecoder.DecodeString(-1874478468)) + 1);
                            sSrv = sSrv.Substring(0, sSrv.IndexOf(StringDecoder.DecodeString(-1874516769)));
                            sSrv = sSrv.Trim();

                            List<string> sFoundList = null;
                            string sLookFor = StringDecoder.DecodeString(-1874516902);
                            string sSqlMsg = string.Format(StringDecoder.DecodeString(-1874516963), StringDecoder.DecodeString(-1874516498));
                            // The first lookup runs a fixed query, and whether sFoundList is empty
                            // decides which of two follow-up lookups runs.
                            oRemoteStatus.EnumerateStrings(iTempStatus, out sFoundList, sSqlMsg, sLookFor, TextBoxSystem.Text);

                            List<string> sList = null;
                            // With nothing found, items matching sSrv are listed and each one is
                            // acted on unless its state reads 2.
                            if (sFoundList.Count == 0)
                            {
                                sLookFor = StringDecoder.DecodeString(-1874516522);
                                sSqlMsg = string.Format(StringDecoder.DecodeString(-1874516600), sSrv);
                                oRemoteStatus.EnumerateStrings(iTempStatus, out sList, sSqlMsg, sLookFor, TextBoxSystem.Text);

                                foreach (string str in sList)
                                {
                                    string strService = WsManSession.ExtractValue(str, StringDecoder.DecodeString(-1874471251)).ToString();
                                    // The state must parse as an int, or the whole click fails
                                    // into the catch block. The continue in case 2 applies to the
                                    // foreach and skips that item; states 1, 3 and 4, and any
                                    // other value, fall through to the call below.
                                    int iServiceState = int.Parse(WsManSession.ExtractValue(str, StringDecoder.DecodeString(-1874516659)).ToString());
                                    switch (iServiceState)
                                    {
                                        case 3:
                                            break;
                                        case 1:
                                            break;
                                        case 4:
                                            break;
                                        case 2:
                                            continue;
                                    }

                                    string sTempMsg = null;
                                    // One call is made per listed item, with the item's name
                                    // formatted into the selector, and an alert follows each call.
                                    oRemoteStatus.TryInvoke(out sTempMsg, StringDecoder.DecodeString(-1874517427),
                                        string.Format(StringDecoder.DecodeString(-1874517327), strService),
                                        StringDecoder.DecodeString(-1874516678));
                                    Alerts.Show(StringDecoder.DecodeString(-1874516844) + strService + StringDecoder.DecodeString(-1874516865));
                                }
                            }
                            else
                            {
                                // When the first lookup found something, a different query on sSrv
                                // is listed, and each item gets the same method name the WMI
                                // branch above invokes.
                                sLookFor = StringDecoder.DecodeString(-1874517444);
                                sSqlMsg = string.Format(StringDecoder.DecodeString(-1874517007), sSrv);
                                oRemoteStatus.EnumerateStrings(iTempStatus, out sList, sSqlMsg, sLookFor, TextBoxSystem.Text);

                                foreach (string str in sList)
                                {
                                    string strService = WsManSession.ExtractValue(str, StringDecoder.DecodeString(-1874471251)).ToString();
                                    string sTempMsg = null;
                                    oRemoteStatus.TryInvoke(out sTempMsg, StringDecoder.DecodeString(-1874486503),
                                        string.Format(StringDecoder.DecodeString(-1874517199), strService),
                                        StringDecoder.DecodeString(-1874517060));
                                    Alerts.Show(StringDecoder.DecodeString(-1874516844) + strService + StringDecoder.DecodeString(-1874516865));

                                }
                            }

                            // Both outcomes of the identified case end the click here.
                            return;
                        }

                    // Apart from the service cases, only text containing this marker (compared in
                    // lower case) goes on to the directory handling; any other text gets an alert.
                    if (!TextBoxProblem.Text.ToLower(CultureInfo.InvariantCulture).Contains(StringDecoder.DecodeString(-1874517811)))
                    {
                        Alerts.Show(StringDecoder.DecodeString(-1874517826));
                        return;
                    }

                    // Without WS-Management, the directory is handled through a WMI query against
                    // TextBoxSystem.Text.
                    if (!bIdentified)
                    {
                        ManagementScope scope = new ManagementScope();
                        scope.Path.Server = TextBoxSystem.Text;

                        string sDirectoryPath = TextBoxProblem.Text;
                        // The directory path is the text after one marker, up to the next
                        // occurrence of another, trimmed.
                        sDirectoryPath = sDirectoryPath.Substring(sDirectoryPath.IndexOf(StringDecoder.DecodeString(-1874478476)) + 1);
                        sDirectoryPath = sDirectoryPath.Substring(0, sDirectoryPath.IndexOf(StringDecoder.DecodeString(-1874481475)));
                        sDirectoryPath = sDirectoryPath.Trim();

                        // The system name is lower-cased, cut before a fixed token and compared
                        // with the local machine name. Credentials are set only for a remote
                        // target, because WMI rejects explicit credentials on local connections.
                        string sMachineCut = TextBoxSystem.Text.Trim().ToLower();
                        if (sMachineCut.Contains(StringDecoder.DecodeString(-1874470735)))
                        {
                            sMachineCut = sMachineCut.Substring(0, sMachineCut.IndexOf(StringDecoder.DecodeString(-1874470735)));
                        }
                        if (sMachineCut != System.Environment.MachineName.ToLower())
                        {
                            scope.Options.Username = Session[StringDecoder.DecodeString(-1874470678)].ToString() +
                                '\\' + Session[StringDecoder.DecodeString(-1874475280)].ToString();
                            scope.Options.Password = sPassword;
                            scope.Options.Authentication = AuthenticationLevel.PacketPrivacy;
                        }

                        // Impersonates the session account before the query runs, which matters
                        // for the local case where the scope carries no credentials.
                        unit_aspnetFunctions.ImpersonateUser(
                            Session[StringDecoder.DecodeString(-1874470678)].ToString(),
                            Session[StringDecoder.DecodeString(-1874475280)].ToString(),
                            sPassword);
                        scope.Options.Authentication = AuthenticationLevel.PacketPrivacy;
                        // EnablePrivileges turns on the caller's privileges for the WMI calls made
                        // through this scope.
                        scope.Options.EnablePrivileges = true;

                        // The path is appended and closed with a double quote, so it ends up as
                        // the quoted value inside the query text.
                        ObjectQuery query = new ObjectQuery(StringDecoder.DecodeString(-1874517878) +
                            sDirectoryPath + '"');
                        ManagementObjectSearcher searcher = new
                            ManagementObjectSearcher(scope, query);
                        string strReturnCode = StringDecoder.DecodeString(-1874517950);
                        // Each returned object is handled on its own, and each gets its own result
                        // alert.
                        foreach (ManagementObject queryObj in searcher.Get())
                        {
                            try
                            {
                                // At the start of the try the code is set to a fixed value that
                                // the next check tests. If the property equals a fixed value, the
                                // first method's return value replaces it.
                                strReturnCode = StringDecoder.DecodeString(-1874488712);
                                if (queryObj[StringDecoder.DecodeString(-1874475129)].ToString().ToUpper(CultureInfo.InvariantCulture) == StringDecoder.DecodeString(-1874517964))
                                {
                                    strReturnCode =
                                        queryObj.InvokeMethod(StringDecoder.DecodeString(-1874517975), new object[] { }).ToString();
                                }
                                // If the first method was not called, or returned that same value,
                                // the boolean property decides. False calls the second method;
                                // true shows an alert and ends the click.
                                if (strReturnCode == StringDecoder.DecodeString(-1874488712))
                                {
                                    if (!bool.Parse(queryObj[StringDecoder.DecodeString(-1874476393)].ToString()))
                                    {
                                        strReturnCode =
                                            queryObj.InvokeMethod(StringDecoder.DecodeString(-1874517995), new object[] { }).ToString();
                                    }
                                    else
                                    {
                                        Alerts.Show(StringDecoder.DecodeString(-1874518016));
                                        return;
                                    }
                                }

                                // A return code equal to this fixed value counts as success: the
                                // object's name is shown and the history is written. Any other
                                // value is parsed as an int and explained.
                                if (strReturnCode == StringDecoder.DecodeString(-1874464841))
                                {
                                    Alerts.Show(queryObj[StringDecoder.DecodeString(-1874470868)].ToString() + StringDecoder.DecodeString(-1874517568));
                                    string sProblemTemp = TextBoxProblem.Text;
                                    string sProbTemp = sProblemTemp.Substring(sProblemTemp.IndexOf('=') + 1);
                                    sProbTemp = '%' + sProbTemp + '%';
                                    AddHistory(sProbTemp);
                                }
                                else
                                {
                                    string sReturnCodeMessage = string.Empty;
                                    // Codes 1 through 23 map to fixed messages, and any other
                                    // number leaves the message empty. A non-numeric code throws
                                    // into the empty catch, so no result alert appears for that
                                    // object. The same table appears in the WsManSession branch
                                    // below, and both must stay in step.
                                    switch (int.Parse(strReturnCode))
                                    {
                                        case 1:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874517597);
                                            break;
                                        case 2:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874517617);
                                            break;
                                        case 3:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874517637);
                                            break;
                                        case 4:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874517676);
                                            break;
                                        case 5:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874517702);
                                            break;
                                        case 6:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874517738);
                                            break;
                                        case 7:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510081);
                                            break;
                                        case 8:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510115);
                                            break;
                                        case 9:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510133);
                                            break;
                                        case 10:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510160);
                                            break;
                                        case 11:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510186);
                                            break;
                                        case 12:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510220);
                                            break;
                                        case 13:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510251);
                                            break;
                                        case 14:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510282);
                                            break;
                                        case 15:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510307);
                                            break;
                                        case 16:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510335);
                                            break;
                                        case 17:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874509853);
                                            break;
                                        case 18:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874509877);
                                            break;
                                        case 19:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874509916);
                                            break;
                                        case 20:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874509944);
                                            break;
                                        case 21:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874509966);
                                            break;
                                        case 22:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874509999);
                                            break;
                                        case 23:
                                            sReturnCodeMessage = StringDecoder.DecodeString(-1874510034);
                                            break;
                                    }
                                    Alerts.Show(
                                        queryObj[StringDecoder.DecodeString(-1874470868)].ToString() + StringDecoder.DecodeString(-1874510062) +
                                        strReturnCode + StringDecoder.DecodeString(-1874466948) +
                                        sReturnCodeMessage + StringDecoder.DecodeString(-1874510619));
                                }
                            }
                            catch { }
                            // When the code still holds its starting value, an alert is shown with
                            // a session value appended.
                            if (strReturnCode == StringDecoder.DecodeString(-1874517950))
                            {
                                Alerts.Show(StringDecoder.DecodeString(-1874510632) +
                                    Session[StringDecoder.DecodeString(-1874504309)].ToString());
                            }
                            // RevertToSelf runs once per returned object, so it does not run at
                            // all when the query returns nothing.
                            unit_aspnetFunctions.RevertToSelf();
                        }
                    }
                    else
                    {
                        // Parses the path the same way as the WMI branch.
                        string sDirectoryPath = TextBoxProblem.Text;
                        sDirectoryPath = sDirectoryPath.Substring(sDirectoryPath.IndexOf(StringDecoder.DecodeString(-1874478476)) + 1);
                        sDirectoryPath = sDirectoryPath.Substring(0, sDirectoryPath.IndexOf(StringDecoder.DecodeString(-1874481475)));
                        sDirectoryPath = sDirectoryPath.Trim();

                        string sMessageDir = null;
                        string sLookForDir = StringDecoder.DecodeString(-1874510721);
                        string sSqlMsgDir = string.Format(StringDecoder.DecodeString(-1874510834), sDirectoryPath);

                        // The directory call goes through TryInvoke, using the second method name
                        // from the WMI branch with the path formatted into the selector. The reply
                        // text comes back in sMessageDir.
                        oRemoteStatus.TryInvoke(out sMessageDir, StringDecoder.DecodeString(-1874517995), sSqlMsgDir, sLookForDir);

                        // The return code is extracted from the reply text and must parse as an
                        // int, and 0 counts as success here.
                        int iReturnCodeDir = int.Parse(WsManSession.ExtractValue(sMessageDir, StringDecoder.DecodeString(-1874510412)));

                        if (iReturnCodeDir == 0)
                        {
                            Alerts.Show(sDirectoryPath + StringDecoder.DecodeString(-1874517568));

                            string sProblemTemp = TextBoxProblem.Text;
                            string sProbTemp = sProblemTemp.Substring(sProblemTemp.IndexOf('=') + 1);
                            sProbTemp = '%' + sProbTemp + '%';
                            AddHistory(sProbTemp);

                        }
                        else
                        {
                            string sReturnCodeMessageDir;
                            // Uses the same code table as the WMI branch, with an explicit empty
                            // default.
                            switch (iReturnCodeDir)
                            {
                                case 1:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874517597);
                                    break;
                                case 2:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874517617);
                                    break;
                                case 3:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874517637);
                                    break;
                                case 4:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874517676);
                                    break;
                                case 5:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874517702);
                                    break;
                                case 6:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874517738);
                                    break;
                                case 7:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510081);
                                    break;
                                case 8:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510115);
                                    break;
                                case 9:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510133);
                                    break;
                                case 10:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510160);
                                    break;
                                case 11:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510186);
                                    break;
                                case 12:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510220);
                                    break;
                                case 13:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510251);
                                    break;
                                case 14:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510282);
                                    break;
                                case 15:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510307);
                                    break;
                                case 16:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510335);
                                    break;
                                case 17:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874509853);
                                    break;
                                case 18:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874509877);
                                    break;
                                case 19:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874509916);
                                    break;
                                case 20:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874509944);
                                    break;
                                case 21:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874509966);
                                    break;
                                case 22:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874509999);
                                    break;
                                case 23:
                                    sReturnCodeMessageDir = StringDecoder.DecodeString(-1874510034);
                                    break;
                                default:
                                    sReturnCodeMessageDir = string.Empty;
                                    break;
                            }
                            Alerts.Show(
                                sDirectoryPath + StringDecoder.DecodeString(-1874510062) +
                                iReturnCodeDir + StringDecoder.DecodeString(-1874466948) +
                                sReturnCodeMessageDir + StringDecoder.DecodeString(-1874510619));
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception in the branches, including parse and Substring failures, ends as
                // an alert carrying the exception message.
                Alerts.Show(
                    StringDecoder.DecodeString(-1874510432) + ex.Message);
                return;
            }
            finally
            {
                // The directory status solve returns on many paths with the impersonation in force.
                unit_aspnetFunctions.UndoImpersonation();
            }
        }

        /// <summary>
        /// Runs three statements on one open connection through HistoryCommand. The first gets
        /// system, pattern and the current local time, the second only the pattern, and the third
        /// system and pattern. The callers pass the %-wrapped text built from the part after '='.
        /// </summary>
        private void AddHistory(string sProbTemp)
        {
            DataAccess oConnection = new DataAccess(Application[StringDecoder.DecodeString(-1874466795)].ToString());
            // Closing before opening gives a known open state whatever the constructor did.
            oConnection.Connection.Close();
            oConnection.Connection.Open();
            oConnection.HistoryCommand.CommandText =
                StringDecoder.DecodeString(-1874510495);

            SqlParameter param = oConnection.HistoryCommand.Parameters.AddWithValue(
                StringDecoder.DecodeString(-1874476003), TextBoxSystem.Text);
            SqlParameter param2 = oConnection.HistoryCommand.Parameters.AddWithValue(
                StringDecoder.DecodeString(-1874515811), sProbTemp);
            SqlParameter param3 = oConnection.HistoryCommand.Parameters.AddWithValue(
                StringDecoder.DecodeString(-1874482470), DateTime.Now);

            oConnection.HistoryCommand.ExecuteNonQuery();
            // Parameters are removed after each statement, so the next CommandText starts with
            // only its own parameters. The same names are added again further down, and keeping
            // the old ones would leave two parameters with the same name.
            oConnection.HistoryCommand.Parameters.Remove(param3);
            oConnection.HistoryCommand.Parameters.Remove(param);
            oConnection.HistoryCommand.Parameters.Remove(param2);

            oConnection.HistoryCommand.CommandText =
                StringDecoder.DecodeString(-1874511134);
            param2 = oConnection.HistoryCommand.Parameters.AddWithValue(
                StringDecoder.DecodeString(-1874515811), sProbTemp);
            oConnection.HistoryCommand.ExecuteNonQuery();
            oConnection.HistoryCommand.Parameters.Remove(param2);

            oConnection.HistoryCommand.CommandText =
                StringDecoder.DecodeString(-1874510859);
            oConnection.HistoryCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874476003), TextBoxSystem.Text);
            oConnection.HistoryCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874515811), sProbTemp);
            // The last statement keeps its parameters, because the command is not used again
            // before the connection closes.
            oConnection.HistoryCommand.ExecuteNonQuery();
            oConnection.Connection.Close();
        }


        /// <summary>
        /// Saves the problem text with the date from TextBoxIgnoreUntil. Page_Load refills
        /// TextBoxProblem from the database before this runs, so the saved text is the loaded
        /// problem. TextBoxIgnoreUntil is not set by Page_Load and keeps the posted value.
        /// </summary>
        protected void ButtonIgnore_Click(object sender, EventArgs e)
        {
            string sProblem = TextBoxProblem.Text;
            DataAccess oConnection = new DataAccess(Application[StringDecoder.DecodeString(-1874466795)].ToString());
            oConnection.IgnoreCommand.CommandText =
                StringDecoder.DecodeString(-1874490997);
            oConnection.IgnoreCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874491664), sProblem);
            try
            {
                // DateTime.Parse uses the server's current culture. An empty or unreadable date
                // throws, shows an alert and returns before any connection is opened.
                oConnection.IgnoreCommand.Parameters.AddWithValue(
                    StringDecoder.DecodeString(-1874491674), DateTime.Parse(TextBoxIgnoreUntil.Text));
            }
            catch
            {
                Alerts.Show(
                    StringDecoder.DecodeString(-1874491695));
                return;
            }

            // The connection is opened only when it is closed, so one the DataAccess constructor
            // left open is reused.
            if (oConnection.Connection.State == System.Data.ConnectionState.Closed)
            {
                oConnection.Connection.Open();
            }

            try
            {
                // Zero affected rows means no row was changed. That is reported and the method
                // returns, and the finally block still closes the connection.
                if (oConnection.IgnoreCommand.ExecuteNonQuery() < 1)
                {
                    Alerts.Show(
                        StringDecoder.DecodeString(-1874491734));
                    return;
                }
                // The confirmation repeats the date as typed, not as parsed.
                Alerts.Show(
                    StringDecoder.DecodeString(-1874503611) + TextBoxIgnoreUntil.Text);
            }
            catch (Exception ex)
            {
                Alerts.Show(
                    StringDecoder.DecodeString(-1874491781) + ex.Message);
            }
            finally
            {
                oConnection.Connection.Close();
            }
        }
    }
}
