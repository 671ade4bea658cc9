using System;
using System.Diagnostics;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Globalization;
using System.Configuration;
using System.Text;

namespace cyvatro.net {
	public class TWebFormLogin : System.Web.UI.Page {

		protected System.Web.UI.WebControls.Panel Panel1;
		protected HitWaitControl.DraleVan DraleVan1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.HtmlControls.HtmlHead HeadTag;
		protected System.Web.UI.HtmlControls.HtmlLink stylesheet;
		protected System.Web.UI.WebControls.Panel PanelFormLogon;
		protected System.Web.UI.WebControls.Label LabelTop;
		protected System.Web.UI.WebControls.Label LabelDomain;
		protected System.Web.UI.WebControls.TextBox TextBoxDomain;
		protected System.Web.UI.WebControls.Label LabelUsername;
		protected System.Web.UI.WebControls.TextBox TextBoxUsername;
		protected System.Web.UI.WebControls.Label LabelPassword;
		protected System.Web.UI.WebControls.TextBox TextBoxPassword;
		protected System.Web.UI.WebControls.Button ButtonLogon;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected HitWaitControl.DraleVan DraleVan;
		protected System.Web.UI.WebControls.Label LabelBottom;
		protected System.Web.UI.WebControls.LinkButton LinkButtonFireFoxHitWBx;
        protected System.Web.UI.WebControls.LinkButton LinkButtonChromeHitWBx;

		private void Init_ControlAttributes() { }

		protected void Page_Load(object sender, System.EventArgs e) {

			//** Global labels texts
			LabelBottom.Text =	Application["CompanyName"].ToString() + Environment.NewLine +
								Application["ApplicationName"].ToString();

			string Browser = Request.Browser.Browser.ToUpper(CultureInfo.InvariantCulture);

			if (Browser != "IE") {

				// Log non IE browser as a warning.
				Alerts.Show("Browser detected as '" + Request.Browser.Browser + "' instead of IE");

				// If we detect Chrome Or FireFox that we support we show the instructions instead of only relying on JavaScript not working.
				if(Browser.Contains("CHROME")) {
					SetVisible(LinkButtonChromeHitWBx, true);
				}
				if (Browser.Contains("FIREFOX")) {
					SetVisible(LinkButtonFireFoxHitWBx, true);
				}

				// We register script to clear and set the cookie data untill we auto redirect.
				string autoRedirectTo = System.Web.HttpUtility.JavaScriptStringEncode(Request.Url.OriginalString.Replace(Request.Url.AbsolutePath, string.Empty));
				string myScript = unit_aspnetFunctions.GetEmbeddedResource("cyvatro.net.PageLogin_NotIE.js");

				myScript = myScript.Replace("{AutoRedirectTo}", autoRedirectTo);
                myScript = myScript.Replace("{DateTimeSessionStart}", Application["DateTimeSessionStart"].ToString());

                ClientScript.RegisterStartupScript(this.GetType(), "NotIE", myScript);

			} else {

				// Log something that could suggest inproper user profiles.
				double ver = 0;
				CultureInfo currentci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
				currentci.NumberFormat.CurrencyDecimalSeparator = ".";
				// The version string is parsed as a number. For example, "7.0" gives 7 and is
				// logged as below 8.
				ver = double.Parse(Request.Browser.Version, NumberStyles.Any, currentci);

				if (ver < 8) {
					Alerts.Show("Browser detected as '" + Request.Browser.Browser + "' Revision='" + ver.ToString() + "' instead of >= 8");
				}

				string autoRedirectTo = System.Web.HttpUtility.JavaScriptStringEncode(Request.Url.OriginalString.Replace(Request.Url.AbsolutePath, string.Empty));

				// register script to clear and set the cookie data untill we auto redirect.
				string myScript = unit_aspnetFunctions.GetEmbeddedResource("cyvatro.net.PageLogin.js");
				myScript = myScript.Replace("{AutoRedirectTo}", autoRedirectTo);
                myScript = myScript.Replace("{DateTimeSessionStart}", Application["DateTimeSessionStart"].ToString());

                // Both branches use the key "NotIE", but only one branch runs per request, so it
                // is registered once.
                ClientScript.RegisterStartupScript(this.GetType(), "NotIE", myScript);

			}

            // Begin apply User Controlled Setting.
            StringBuilder sb = new StringBuilder();
            unit_aspnetFunctions.ChangeStyleSheet(ref sb, unit_aspnetFunctions.GetApplicationSetting("SelectedStyle"));
            ClientScript.RegisterStartupScript(this.GetType(), "Begin UserControlledSetting", sb.ToString());

            // Register the javascript function to force the user into Live Edit or Conflicts page.
			if (!IsPostBack) {
				AddForceScripOnce("cookies_stop_auto_redirect_screen_WebFormLogin");
			}
		} // end Page_Load

		/// <summary>
		/// Add the forced start up script so that the user is placed into correct screen.
		/// </summary>
		/// <param name="ScriptName"></param>
		private void AddForceScripOnce(string ScriptName) {
			// Registration is guarded by key so the ForceScript variable is emitted at most once
			// per page.
			if (!ClientScript.IsStartupScriptRegistered("forceScript")) {
				ClientScript.RegisterStartupScript(this.GetType(), "forceScript", "var ForceScript = '" + ScriptName + "';", true);
			}
		} // end AddForceScripOnce

		public void SetVisible(System.Web.UI.WebControls.WebControl Control, bool Visible) {
			// This has an effect only for non-IE browsers. Under IE the control keeps its markup
			// state.
			if (Request.Browser.Browser.ToUpper(CultureInfo.InvariantCulture) != "IE") {
				Control.Visible = Visible;
				Control.Enabled = Visible;
			}
		}

		protected void LinkButtonFireFoxHitWBx_Click(object sender, System.EventArgs e) {
			Response.Redirect("http://downloads.cyvatro.net/downloads/files.htm");
		}

		/// <summary>
		/// Only if this page is not in design mode.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(System.EventArgs e) {
			// In design mode base.OnInit is skipped as well as the attribute setup.
			if (!this.DesignMode) {
				Init_ControlAttributes();
				base.OnInit(e);
			}
		}

		protected void TextBoxDomain_Init(object sender, EventArgs e) {}

        /// <summary>
        /// Login user to new or continuing session.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected void ButtonLogon_Click(object sender, System.EventArgs e) {
            DateTime SessionTimeoutStart = new DateTime(), SessionTimeoutEnd = new DateTime();
			string qualifier = String.Empty;
			string sConnections = String.Empty;
			string sQualifiedConnections = String.Empty;

			// Stops here if any validator on the page failed, so no credentials are checked.
			if (Page.IsValid == false) {
				return;
			}

			// * Authenticate the user against the domain
			if (unit_aspnetFunctions.ImpersonateUser(TextBoxDomain.Text, TextBoxUsername.Text, TextBoxPassword.Text) == false) {
				Alerts.Show("Invalid credentials");
				return;
			}

			// * Authenticate User with SQL. Does the user exist? To proceed, the user needs to exist.
			DatabaseAccess mydb = new DatabaseAccess(Application["ConnectionString"].ToString());

			if (TextBoxDomain.Text != string.Empty) {
				mydb.UserProfileCommand.Parameters["@Qualified"].Value = TextBoxDomain.Text + '\\' + TextBoxUsername.Text;
			} else {
				mydb.UserProfileCommand.Parameters["@Qualified"].Value = TextBoxUsername.Text;
			}

			mydb.Connection.Open();
			SqlDataReader myReaderUserNotLogon = mydb.UserProfileCommand.ExecuteReader();

			// The connection is closed and the impersonation undone before the early return
			// because the cleanup at the end is never reached.
			if (myReaderUserNotLogon.HasRows == false) {
				// We have no user.
				Alerts.Show("You have no user profile");
				mydb.Connection.Close();
				unit_aspnetFunctions.UndoImpersonation();
				return;
			}

			// Only the first row of the profile is used, and any further rows are ignored.
			myReaderUserNotLogon.Read();	// position to first row

			Session.Add("GenericTimeout", "False");
			Session.Add("Domain", TextBoxDomain.Text.ToLower(CultureInfo.InvariantCulture));
			Session.Add("Username", TextBoxUsername.Text.ToLower(CultureInfo.InvariantCulture));
			Session.Add("Password", new PasswordHelper().EncryptString(TextBoxPassword.Text));
			Session.Add("FirstName", myReaderUserNotLogon["FirstName"].ToString());
			Session.Add("ApplicationUserProfileCurrentGUID", myReaderUserNotLogon["CurrentGUID"].ToString());
			Session.Add("LevelOfAccess", myReaderUserNotLogon["AccessLevel"].ToString());
			Session.Add("UserLevel", Session["LevelOfAccess"].ToString() == "1" ? "Viewer" : "Overview");
			Session.Add("EditorAccessLevel", Session["LevelOfAccess"].ToString() == "1" ? "YES" : "NO");
			Session.Add("LoggedOn", "TRUE");
			Session.Add("ADMINISTRATOR", Session["LevelOfAccess"].ToString() == "1" ? "TRUE" : "FALSE");

			// Apply the SQL session Timeout
			SessionTimeoutStart = DateTime.Now;
			SessionTimeoutEnd = SessionTimeoutStart.AddMinutes(30);

			Session.Add("SessionTimeoutEnd", SessionTimeoutEnd.ToString());
			Session.Add("SessionTimeoutTimeExtensions", '3');
			Session.Add("AlertLimit", "180");
			Session.Add("CountDown", "30");

			// AuthPCL must already be in the session before logon, or ToString throws here.
			qualifier = Session["AuthPCL"].ToString();

			// Super users have an asterisk "*" involved.
			if (qualifier.IndexOf('*') == -1) {
				// AccessLevel must hold an integer, or int.Parse throws. A level other than 1 or 2
				// leaves sConnections empty.
				if (int.Parse(Session["LevelOfAccess"].ToString()) == 1) {
					// Administrator
					sConnections = " = ";
				}
				if (int.Parse(Session["LevelOfAccess"].ToString()) == 2) {
					// User
					sConnections = " Like ";
				}

				// Each comma-separated entry becomes one comparison, with surrounding double
				// quotes stripped. For example, level 1 and "a","b" give " Qualified  = 'a' or
				// Qualified = 'b'".
				string[] arr = qualifier.Split(',');
				int i = 0;
				foreach (string item in arr) {
					if (i == 0) {
						if (sConnections == " = ") {
							sQualifiedConnections = " Qualified " + sConnections + "'" + item.Trim('"') + '\'';
						} else {
							sQualifiedConnections = " Qualified" + sConnections + "'" + item.Trim('"') + '\'';
						}
					} else {
						sQualifiedConnections = sQualifiedConnections + " or Qualified" + sConnections +
						"'" + item.Trim('"') + '\'';
					}
					i = i + 1;
				}
				// Session.Add with an existing key replaces the value, so the raw list is
				// overwritten by the built filter.
				Session.Add("AuthPCL", sQualifiedConnections);
			}

			// begin Login Login LOGON ENTRY
			StringBuilder sb;
			sb = BuildLogMessage();
			sb.Append('\n');
			sb.Append(String.Format("The User '{0}' attemped to authenticate", TextBoxDomain.Text + '\\' + TextBoxUsername.Text));
			// The entry is written after the session is populated, so BuildLogMessage includes the
			// username just stored.
			unit_aspnetFunctions.LogEvent("Login", "Login", sb.ToString(), EventLogEntryType.Information, 0);

			// Once a user is authenticated, our impersonation access can be stopped
			unit_aspnetFunctions.UndoImpersonation();

			Session.Add("DesiredPage", "LiveEdit");

			// Redirect to the main alarm page
			Response.Redirect("WebFormMain.aspx", false);
			mydb.Connection.Close();
			mydb.Connection.Dispose();
			mydb.Dispose();
		} // end ButtonLogon_Click

		/// <summary>
		/// Build the system information for the log entry.
		/// </summary>
		/// <returns></returns>
		internal StringBuilder BuildLogMessage() {
			StringBuilder sb = new StringBuilder();
			sb.Append(Application["CompanyName"].ToString() + Environment.NewLine + Application["ApplicationName"].ToString());
			sb.Append('\n');
			// Every part of the host and session details is optional. Failures are swallowed so
			// that building the log message never stops the logon.
			if (Request != null) {
				try {
					string userHostAddress = Request.UserHostAddress;
					string userHostName = Request.UserHostName;
					sb.Append(string.Format("The IP address is {0}", userHostAddress));
					sb.Append('\n');
					sb.Append(string.Format("The users PC is {0}", userHostName));
					sb.Append('\n');
				} catch {
				}
			}
			if (Session != null) {
				try {
					if (Session["Username"] != null) {
						sb.Append(string.Format("Entitlement changed to '{0}'", Session["Username"].ToString()));
						sb.Append('\n');
					}
				} catch {
				}
			}

			return sb;
		} // end BuildLogMessage

	    protected void LinkButtonChromeHitWBx_Click(object sender, EventArgs e) {
	        Response.Redirect("http://downloads.cyvatro.net/downloads/Browsers/Chrome_Install_5.5i.zip");
	    }
	}
}
