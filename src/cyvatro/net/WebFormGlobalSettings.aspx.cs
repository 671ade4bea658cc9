/*
 * Lets a user with editor access view and change the global settings: scan interval and timeout,
 * firewall rule and port, log-file patterns, forced credentials, disk-space threshold and time
 * server. Page_Load sends users without access away and registers the stylesheet on every request.
 * On the first request only, it reads the settings through DataAccess.GlobalSettingsCommand into
 * the text boxes and keeps the stored password in Session["PasswordSessionVariable"].
 * ButtonUpdate_Click writes the boxes back through GlobalSettingsUpdateCommand. It reuses the
 * session value when the password box is empty and stores a newly encrypted one otherwise.
 * ButtonBack_Click returns to the ignored-messages page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;




namespace cyvatro.net
{
    public class TWebFormGlobalSettings : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.Panel Panel4;
        protected System.Web.UI.WebControls.Panel Panel5;
        protected System.Web.UI.WebControls.Panel Panel6;
        protected System.Web.UI.WebControls.Panel Panel7;
        protected System.Web.UI.WebControls.Panel Panel8;
        protected System.Web.UI.WebControls.Panel Panel9;
        protected System.Web.UI.WebControls.Panel Panel10;
        protected System.Web.UI.WebControls.Panel Panel11;
        protected System.Web.UI.WebControls.Panel Panel12;
        protected System.Web.UI.WebControls.Panel Panel13;
        protected System.Web.UI.WebControls.Panel Panel14;
        protected System.Web.UI.WebControls.Panel Panel15;
        protected System.Web.UI.WebControls.Panel Panel16;
        protected System.Web.UI.WebControls.Panel Panel17;
        protected System.Web.UI.WebControls.Panel Panel18;
        protected System.Web.UI.WebControls.Panel Panel19;
        protected System.Web.UI.WebControls.Panel Panel20;
        protected System.Web.UI.WebControls.Panel Panel21;
        protected System.Web.UI.WebControls.Panel Panel22;
        protected WebUserControlMainTop UserControl1;
        protected System.Web.UI.WebControls.Button ButtonUpdate;
        protected System.Web.UI.WebControls.Button ButtonBack;
        protected System.Web.UI.WebControls.Panel PanelSettings;
        protected System.Web.UI.WebControls.Label LabelScanInterval;
        protected System.Web.UI.WebControls.Label LabelSeconds;
        protected System.Web.UI.WebControls.Label LabelMiliseconds;
        protected System.Web.UI.WebControls.Label LabelScanTimeOut;
        protected System.Web.UI.WebControls.Label LabelFirewall;
        protected System.Web.UI.WebControls.Label LabelFirewallPort;
        protected System.Web.UI.WebControls.Label LabelLogFileSearchPattern;
        protected System.Web.UI.WebControls.TextBox TextBoxScanInterval;
        protected System.Web.UI.WebControls.TextBox TextBoxScanTimeout;
        protected System.Web.UI.WebControls.TextBox TextBoxFirewall;
        protected System.Web.UI.WebControls.TextBox TextBoxFirewallPort;
        protected System.Web.UI.WebControls.RangeValidator RangeValidatorScanInterval;
        protected System.Web.UI.WebControls.RangeValidator RangeValidatorScanTimeout;
        protected System.Web.UI.WebControls.RangeValidator RangeValidatorFirewallPort;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorFirewall;
        protected System.Web.UI.WebControls.TextBox TextBoxLogFileSearchPattern;
        protected System.Web.UI.WebControls.Label LabelHttpThreshold;
        protected System.Web.UI.WebControls.TextBox TextBoxHttpThreshold;
        protected System.Web.UI.WebControls.RangeValidator RangeValidatorHTTPThreshold;
        protected System.Web.UI.WebControls.Label LabelLogFileIgnorePattern;
        protected System.Web.UI.WebControls.TextBox TextBoxLogFileIgnorePattern;
        protected System.Web.UI.WebControls.Label LabelUsername;
        protected System.Web.UI.WebControls.Label LabelAlternateCredentials;
        protected System.Web.UI.WebControls.TextBox TextBoxUsername;
        protected System.Web.UI.WebControls.Label LabelPassword;
        protected System.Web.UI.WebControls.TextBox TextBoxPassword;
        protected System.Web.UI.WebControls.Label LabelDiskspaceThreshold;
        protected System.Web.UI.WebControls.TextBox TextBoxDSThreshold;
        protected System.Web.UI.WebControls.Label LabelTimeServer;
        protected System.Web.UI.WebControls.TextBox TextBoxTimeServer;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.WebControls.Panel PanelLicenseInfo;
        protected System.Web.UI.WebControls.Label LabelLicensedTo;
        protected System.Web.UI.WebControls.TextBox TextBoxLicensedTo;
        protected System.Web.UI.WebControls.Label LabelModule;
        protected HitWaitControl.HitWaitBox HitWaitBox1;

        protected void Page_Load(object sender, EventArgs e)
        {


            // Runs on every request, postbacks included. Only the exact value "NO", compared
            // without regard to case, or no value at all is sent away; any other value gets in.
            if ((Session["EditorAccessLevel"] ?? "NO").ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "NO")
            {
                // Response.Redirect with one argument ends the response by throwing
                // ThreadAbortException, so nothing after this line runs for a user who is sent
                // away.
                Response.Redirect("WebFormIgnoredMessages.aspx");
            }

            //Get the stylesheet
            System.Text.StringBuilder StringBuilderStyleSheetString = new System.Text.StringBuilder();
            // The stylesheet script is registered on every request, postbacks included, while the
            // database read below happens only once.
            unit_aspnetFunctions.ChangeStyleSheet(ref StringBuilderStyleSheetString, unit_aspnetFunctions.GetApplicationSetting("StyleSheet"));
            ClientScript.RegisterStartupScript(this.GetType(), "StyleToChange", StringBuilderStyleSheetString.ToString());


            // Reading only on the first request keeps values the user has typed from being
            // overwritten by the stored copy when a button posts back.
            if (!IsPostBack)
            {
            // An expiry in the past plus the no-cache headers keep browsers and proxies from
            // showing a stored copy of this settings page.
            Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.AppendHeader("Pragma", "No-Cache");
            
            DataAccess oDBfunctions = new DataAccess(Application["ConnectionString"].ToString());

            //Make sure the connection is closed
            oDBfunctions.Connection.Close();
            // Opening a SqlConnection that is already open throws, which the Close just above
            // rules out.
            oDBfunctions.Connection.Open();

            //Execute the query
            System.Data.SqlClient.SqlDataReader MyReader = oDBfunctions.GlobalSettingsCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // Only the first row is used, and the result of Read is not checked; with no row, the
            // column lookups below throw InvalidOperationException.
            MyReader.Read();

            //Insert the values to the user interface objects
            TextBoxScanInterval.Text = MyReader["sdbScanIntervalSec"].ToString();
            TextBoxScanTimeout.Text = MyReader["sdbScanTimeOutSec"].ToString();
            TextBoxFirewall.Text = MyReader["sdbFirewallRuleName"].ToString();
            TextBoxFirewallPort.Text = MyReader["sdbFirewallPortBlocked"].ToString();
            TextBoxLicensedTo.Text = MyReader["sdbLicensedTo"].ToString();            //License Information
            TextBoxLogFileSearchPattern.Text = MyReader["sdbDivertObjectSearchPattern"].ToString();
            TextBoxLogFileIgnorePattern.Text = MyReader["sdbfirewallObjectIgnorePattern"].ToString();
            TextBoxHttpThreshold.Text = MyReader["sdbMaxAllowedHTTPLogErrors"].ToString();
            TextBoxUsername.Text = MyReader["sdbForceUserNameToBlock"].ToString();
            TextBoxPassword.Text = MyReader["sdbForceUserPasswordToBlock"].ToString();
            // A text box in Password mode does not render its value, so the box shows empty and
            // posts back empty unless the user types something. ButtonUpdate_Click relies on that
            // to tell a kept password from a new one.
            TextBoxPassword.TextMode = TextBoxMode.Password;
            // Session.Add replaces any earlier value under the same key, so each first load stores
            // the password currently in the database.
            Session.Add("PasswordSessionVariable", TextBoxPassword.Text);
            TextBoxDSThreshold.Text = MyReader["sdbDiskSpaceDivertThreshold"].ToString();
            TextBoxTimeServer.Text = MyReader["sdbTimeServer"].ToString();


            //Close the connection
            oDBfunctions.Connection.Close();

            }
        }

        /// <summary>
        /// Returns an empty dictionary
        /// </summary>
        /// <returns></returns>
        protected Dictionary<string, string> CreateSettingsMap()
        {
            Dictionary<string, string> oAcceptedIPDictionary = new Dictionary<string, string>();
           

            return oAcceptedIPDictionary;
        }

    

        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent and base.OnInit, which raises the Init event, run only outside
            // the designer.
            if (!this.DesignMode) { InitializeComponent(); base.OnInit(e); }
        }
        private void InitializeComponent()
        {

        }
        protected void ButtonUpdate_Click(object sender, EventArgs e)
        {
            // IsValid is false when any of the range or required-field validators on the page
            // failed, and then nothing is written.
            if (Page.IsValid)
            {
                DataAccess oDBfunctions = new DataAccess(Application["ConnectionString"].ToString());

                //Make sure the connection is closed
                oDBfunctions.Connection.Close();
                oDBfunctions.Connection.Open();


                //Add values to the query
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@insScanTimeOutSec"].Value = TextBoxScanTimeout.Text;
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@insScanIntervalSec"].Value = TextBoxScanInterval.Text;
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@insFirewallRuleName"].Value = TextBoxFirewall.Text;
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@insFirewallPortBlocked"].Value = TextBoxFirewallPort.Text;
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@insDivertObjectSearchPattern"].Value = TextBoxLogFileSearchPattern.Text;
                // This is the only value parsed here; the others are passed as strings for the
                // provider to convert. Double.Parse uses the current culture, so "1,5" reads as
                // 1.5 under a culture with a decimal comma but as 15 under en-US, where the comma
                // is a group separator.
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@insMaxAllowedHTTPLogErrors"].Value = Double.Parse(TextBoxHttpThreshold.Text);
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@insFirewallObjectIgnorePattern"].Value = TextBoxLogFileIgnorePattern.Text;
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@ForceUserNameToBlock"].Value= TextBoxUsername.Text;
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@DiskSpaceDivertThreshold"].Value = TextBoxDSThreshold.Text;
                oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@TimeServer"].Value = TextBoxTimeServer.Text;
                //Send the new password string only if the user has specified a new value
                if (TextBoxPassword.Text==string.Empty)
                {
                    //User didn't typed in a new password, so revert to existing one.
                    oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@ForceUserPasswordToBlock"].Value = Session["PasswordSessionVariable"].ToString();
                }
                else
                {

                    //User did specify a new password. so encrypt the value sent from the UI and insert it into
                    //the database.
                    PasswordHelper oEncrypt = new PasswordHelper();
                    // The encrypted text, not what the user typed, goes to the database and to the
                    // session.
                    string sEncryptedString = oEncrypt.EncryptString(TextBoxPassword.Text);
                    oDBfunctions.GlobalSettingsUpdateCommand.Parameters["@ForceUserPasswordToBlock"].Value = sEncryptedString;
                    
                    //Since we've updated the database with a new password, we need to update
                    //the session variable for future references.

                    Session.Add("PasswordSessionVariable", sEncryptedString);

                }



                //Execute the query
                if (oDBfunctions.GlobalSettingsUpdateCommand.ExecuteNonQuery() <= 0)
                {
                    // Zero affected rows is reported as a failed save; the connection is closed
                    // below whether or not a row changed.
                    Alerts.Show("Error Saving Changes to Database");

                }


                //Close the connection
                oDBfunctions.Connection.Close();
            }
        }
        protected void ButtonBack_Click(object sender, EventArgs e)
        {

                // Redirect ends this response, so nothing typed on the page is saved when going
                // back.
                Response.Redirect("WebFormIgnoredMessages.aspx");

        }
    }
}
