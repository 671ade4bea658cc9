/*
 * Records or retires software-module inventory for the one host typed into the text box. Page_Load
 * sends a user whose session flag reads FALSE back to the default page, and emits the stylesheet
 * link and the wait() script. The Insert and Delete buttons walk the checked modules and resolve
 * the host through GetFQDN. Each module then gets its own DataAccess, which ExecuteAction opens,
 * runs one command on and closes. Failures are parked in the SQLError session entry, then logged
 * and cleared once per click after the loop.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using HitWaitControl;

namespace cyvatro.net
{
    public class WebFormWizard : System.Web.UI.Page
    {
        protected HtmlForm formWizard;
        protected WebUserControlMainTop UserControl1;
        protected Label LabelModule;
        protected Panel PanelMain;
        protected Label LabelSystem;
        protected TextBox TextBoxSystem;
        protected Button ButtonDelete;
        protected Button ButtonInsert;
        protected CheckBoxList CheckBoxListModules;
        protected HitWaitBox HitWaitBox1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Session["Loggedon"] must already exist. The comparison ignores case, so "False" and
            // "false" both redirect.
            if (Session["Loggedon"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "FALSE")
                Response.Redirect("WebFormDefault.aspx");
            System.Text.StringBuilder sbStyleSheet = new StringBuilder();
            // ChangeStyleSheet replaces the builder through ref, so this empty builder only
            // supplies the variable. The result carries the link tag and the wait() function that
            // the Delete button's onclick calls.
            unit_aspnetFunctions.ChangeStyleSheet(ref sbStyleSheet, unit_aspnetFunctions.GetApplicationSetting("StyleSheet"));
            ClientScript.RegisterStartupScript(this.GetType(), "ChangeStyleSheet", sbStyleSheet.ToString());
            LabelModule.Text = "Check All Relevant Software";
        }
        /// <summary>
        /// The onclick runs in the browser before the postback and shows the wait image through the
        /// wait() function registered in Page_Load.
        /// </summary>
        protected void ButtonDelete_PreRender(object sender, EventArgs e)
        {
            ((Button)sender).Attributes.Add("onclick", "wait('images/wait.gif')");
        }
        protected void ButtonInsert_Click(object sender, EventArgs e)
        {
            
            // Each checked item's Value must parse as an integer module ID. Otherwise int.Parse
            // throws mid-loop, and modules inserted before it stay written.
            foreach (ListItem li in CheckBoxListModules.Items)
            {
                if (li.Selected)
                    Insert(TextBoxSystem.Text, int.Parse(li.Value));
            }
            // ExecuteAction stores errors under the one SQLError key, so only the last failure of
            // the loop reaches the log.
            if (Session["SQLError"] != null)
            {
                Alerts.LogError(Session["SQLError"].ToString());
                Session.Remove("SQLError");
            }
        }
        void Delete(String System, int ModuleID)
        {
            
            // Retires the module for this host by setting CurrentInventoryID to -1 rather than
            // removing the row. The match uses the resolved name, so the stored System must be in
            // that same form.
            System = GetFQDN(System);
            DataAccess dm = new DataAccess(Application["ConnectionString"].ToString());
            dm.InventoryUpdateCommand.CommandText = "update dbo.ModuleInventory Set CurrentInventoryID = @CurrentVersionID where ModuleID = @ModuleID and [System] = @System";
            dm.InventoryUpdateCommand.Parameters.AddWithValue("@ModuleID", ModuleID);
            dm.InventoryUpdateCommand.Parameters.AddWithValue("@System", System);
            dm.InventoryUpdateCommand.Parameters.AddWithValue("@CurrentVersionID", -1);
            // "DELETE" makes ExecuteAction run InventoryUpdateCommand and report zero affected
            // rows as an error.
            ExecuteAction(dm, "DELETE");
        }
        /// <summary>
        /// Returns the canonical host name from DNS. On any resolution error the input comes back
        /// unchanged, so an unknown "box1" stays "box1".
        /// </summary>
        public String GetFQDN(String System)
        {
            String result = System;
            try
            {
                // global:: is required because the parameter named System hides the System
                // namespace inside this method.
                result = global::System.Net.Dns.GetHostEntry(System).HostName;
            }
            catch
            { }
            return result;
        }        
        void Insert(String System, int ModuleID)
        {
            // The name is resolved first, so the Server update and the module rows both use the
            // same fully qualified form.
            System = GetFQDN(System);
            DataAccess dm = new DataAccess(Application["ConnectionString"].ToString());
            String osArch = String.Empty;
            String osName = String.Empty;
            // GetOSInfo fills architecture and OS name for the host, and these refresh the host's
            // Server row before the module-specific statement.
            TWebFormModules.GetOSInfo(System, out osArch, out osName);
            dm.InventoryCommand.CommandText = "Update Server set OSArch = @OSArch, OSName = @OSName where System = @System";
            dm.InventoryCommand.Parameters.Clear();
            dm.InventoryCommand.Parameters.AddWithValue("@System", System);
            dm.InventoryCommand.Parameters.AddWithValue("@OSName", osName);
            dm.InventoryCommand.Parameters.AddWithValue("@OSArch", osArch);
            // The server update runs only when the connection starts closed, as it does for a
            // freshly created DataAccess. The connection is left open, so ExecuteAction skips its
            // own Open and closes it in its finally.
            if (dm.Connection.State == global::System.Data.ConnectionState.Closed)
            {
                dm.Connection.Open();
                dm.InventoryCommand.ExecuteNonQuery();
            }
            // Clearing here keeps the server update's parameters from being sent with the module
            // statement that follows.
            dm.InventoryCommand.Parameters.Clear();

            // Modules 1 and 9 add a LastScan row stamped with local server time, with
            // ScanSuccessful passed as the string "True".
            if (ModuleID == 1)
            {
                dm.InventoryCommand.CommandText = "INSERT INTO LastScan(System,ModuleID,ScanSuccessful,DateScanned) VALUES (@System,@ModuleID,@ScanSuccessful,@DateScanned);";
                dm.InventoryCommand.Parameters.AddWithValue("@ScanSuccessful", bool.TrueString);
                dm.InventoryCommand.Parameters.AddWithValue("@ModuleID", ModuleID);
                dm.InventoryCommand.Parameters.AddWithValue("@System", System);
                dm.InventoryCommand.Parameters.AddWithValue("@DateScanned", DateTime.Now);
            }
            if (ModuleID == 9)
            {
                dm.InventoryCommand.CommandText = "INSERT INTO LastScan(System,ModuleID,ScanSuccessful,DateScanned) VALUES (@System,@ModuleID,@ScanSuccessful,@DateScanned);";
                dm.InventoryCommand.Parameters.AddWithValue("@ScanSuccessful", bool.TrueString);
                dm.InventoryCommand.Parameters.AddWithValue("@ModuleID", ModuleID);
                dm.InventoryCommand.Parameters.AddWithValue("@System", System);
                dm.InventoryCommand.Parameters.AddWithValue("@DateScanned", DateTime.Now);
            }
            // Module 3 adds a ModuleInventory row with CurrentInventoryID 0. The list is cleared
            // and rebuilt below, so only the second set of parameters goes with the command.
            if (ModuleID == 3)
            {
                dm.InventoryCommand.CommandText = "insert into ModuleInventory(System,CurrentInventoryID,ModuleID) Values (@System,0,@ModuleID);";
                dm.InventoryCommand.Parameters.AddWithValue("@System", System);
                dm.InventoryCommand.Parameters.AddWithValue("@ScanSuccessful", bool.TrueString);
                dm.InventoryCommand.Parameters.AddWithValue("@ModuleID", ModuleID);
                dm.InventoryCommand.Parameters.AddWithValue("@Action", "New");
                dm.InventoryCommand.Parameters.AddWithValue("@ActionDate", DateTime.Now);

                dm.InventoryCommand.CommandText = "insert into ModuleInventory(System,CurrentInventoryID,ModuleID) Values (@System,0,@ModuleID);";
                dm.InventoryCommand.Parameters.Clear();
                dm.InventoryCommand.Parameters.AddWithValue("@System", System);
                dm.InventoryCommand.Parameters.AddWithValue("@ScanSuccessful", bool.TrueString);
                dm.InventoryCommand.Parameters.AddWithValue("@ModuleID", ModuleID);
                dm.InventoryCommand.Parameters.AddWithValue("@ActionDate", DateTime.Now);
                dm.InventoryCommand.Parameters.AddWithValue("@Action", "New");
            }
            ExecuteAction(dm, "INSERT");
        }
        /// <summary>
        /// Compares the action to "insert" ignoring case; any other string, such as "DELETE", runs
        /// InventoryUpdateCommand. No exception escapes: each becomes an SQLError entry prefixed
        /// with the action name, and the connection is closed on every path.
        /// </summary>
        private void ExecuteAction(DataAccess dm, String Action)
        {
            if (dm.Connection.State == System.Data.ConnectionState.Closed)
            { dm.Connection.Open(); }
            try
            {
                if (Action.ToLower(System.Globalization.CultureInfo.InvariantCulture) == "insert")
                {
                    dm.InventoryCommand.ExecuteNonQuery();
                }
                else
                {
                    // ExecuteNonQuery returns the affected row count, so 0 means no inventory row
                    // matched this host and module.
                    if (dm.InventoryUpdateCommand.ExecuteNonQuery() < 1)
                    {
                        Session.Add("SQLError", "Record Not Inserted");
                    }
                }
            }
            catch (Exception ex)
            {
                Session.Add("SQLError", Action + " Action Failed :" + ex.Message);
            }
            finally
            {
                dm.Connection.Close();
            }
        }        
        /// <summary>
        /// Mirrors the insert handler but retires each checked module through Delete, one
        /// DataAccess per module.
        /// </summary>
        protected void ButtonDelete_Click(object sender, EventArgs e)
        {
            
            foreach (ListItem li in CheckBoxListModules.Items)
            {
                if (li.Selected)
                    Delete(TextBoxSystem.Text, int.Parse(li.Value));
            }
            if (Session["SQLError"] != null)
            {
                Alerts.LogError(Session["SQLError"].ToString());
                Session.Remove("SQLError");
            }
        }
    }
}
