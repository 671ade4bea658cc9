/*
 * Drives the top navigation bar of the monitoring web app. On load it shows a product label with
 * the version held in application state. Link buttons with numeric command names are handled by
 * DoClick, which parses the number, checks the session's UserLevel string against the levels that
 * command admits, and then either redirects to the target page or calls ShowAccessAlert. Command 5
 * logs the user off instead. UserLevel must be in session before any role-checked command arrives.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace cyvatro.net 
{
    /// <summary>
    ///		Summary description for WebUserControlMainTop.
    /// </summary>
	public class WebUserControlMainTop : System.Web.UI.UserControl
	{
		/// <summary>
		/// Controls declared in the markup bind to these fields by ID; of them, the shown code only
		/// sets LabelProductName.Text.
		/// </summary>
		protected System.Web.UI.WebControls.Panel PanelCenter;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label LabelProductName;
		protected System.Web.UI.WebControls.LinkButton MonitorOption;
		protected System.Web.UI.WebControls.LinkButton AvailabilityReport;				
		protected System.Web.UI.WebControls.LinkButton StorageCapacityPlanning;
		protected System.Web.UI.WebControls.LinkButton ModuleATBatchjobs;
		protected System.Web.UI.WebControls.LinkButton ModuleCluster;		
		protected System.Web.UI.WebControls.LinkButton ModuleDatabase;
		protected System.Web.UI.WebControls.LinkButton ModuleDiskSpace;
		protected System.Web.UI.WebControls.LinkButton ModuleDFS;
		protected System.Web.UI.WebControls.LinkButton ModuleEventLog;
		protected System.Web.UI.WebControls.LinkButton ModuleGlobalHealth;
		protected System.Web.UI.WebControls.LinkButton ModuleHTTPContentCheck;
		protected System.Web.UI.WebControls.LinkButton ModuleLogfiles;
		protected System.Web.UI.WebControls.LinkButton ModuleNetLogonReplication;
		protected System.Web.UI.WebControls.LinkButton ModulePing;
		protected System.Web.UI.WebControls.LinkButton ModulePrintServers;
		protected System.Web.UI.WebControls.LinkButton ModuleProcessChecker;
		protected System.Web.UI.WebControls.LinkButton ModuleServicesDevices;
		protected System.Web.UI.WebControls.LinkButton ModuleTaskScheduler;
		protected System.Web.UI.WebControls.LinkButton ModuleTCPServicesChecker;
		protected System.Web.UI.WebControls.LinkButton ModuleTimeDifference;
		protected System.Web.UI.WebControls.LinkButton ModuleTNSPing;
		protected System.Web.UI.WebControls.LinkButton ModuleVMWareESX;
		protected System.Web.UI.WebControls.LinkButton ModuleURLChecker;
		protected System.Web.UI.WebControls.LinkButton GlobalSettingsOption;
		protected System.Web.UI.WebControls.LinkButton AdministrativeNotesOption;
		protected System.Web.UI.WebControls.LinkButton IgnoreListOption;
		protected System.Web.UI.WebControls.LinkButton UserSettingsOption;
		protected System.Web.UI.WebControls.LinkButton ServicesConfig;
		protected System.Web.UI.WebControls.LinkButton LogoffOption;				

		#region Web Form Designer generated code

		override protected void OnInit(EventArgs e)
		{
			// Outside design mode, InitializeComponent runs before the base Init handling; in the
			// designer neither of them runs.
			if (!this.DesignMode)
			{
				InitializeComponent();
				base.OnInit(e);
			}
		}

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}

		#endregion

		#region Standard Methods
		/// <summary>
		///		Page_Load event handler. Shows the product name and version.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e) 
		{

			// Application["DBVersion"] must be set before any page with this control loads; if it
			// is missing, ToString on null throws NullReferenceException. For example, a version
			// of 3 gives the text "HitWaitBox (BETA) 3".
			LabelProductName.Text = "HitWaitBox (BETA) " + Application["DBVersion"].ToString();

		} // end of method


		#region Button Events

		/// <summary>
		///		OnClick event handler for all buttons. Calls the actual methods.
		/// </summary>
		public void DoClick(object sender, CommandEventArgs e)
		{
			 //The command argument determines which action to take
			switch(int.Parse(e.CommandName, System.Globalization.CultureInfo.InvariantCulture))
			{
				// The command name is parsed with the invariant culture. A name that is not a
				// number throws FormatException, and a number with no case below, such as 4 or 44,
				// does nothing. With a single argument, Response.Redirect ends the request, so
				// code after a redirect does not run.
				case 1:
					Response.Redirect("WebFormMain.aspx");
					break;

				// Commands 2 and 3 admit both the Overview and Viewer levels. The bitwise |
				// evaluates both comparisons, and a missing UserLevel entry throws
				// NullReferenceException at the first ToString.
				case 2:
					if ((Session["UserLevel"].ToString() == "Overview") | 
                        (Session["UserLevel"].ToString() == "Viewer"))
					{
						Response.Redirect("MonitorOverview.aspx");
					}
					else
					{
						ShowAccessAlert();
					}
					break;

				case 3:
					if ((Session["UserLevel"].ToString() == "Overview") | 
                        (Session["UserLevel"].ToString() == "Viewer"))
					{
						Response.Redirect("cyvatro.net.aspx");
					}
					else
					{
						ShowAccessAlert();
					}
					break;

				case 5:
					// The script sends the top-level window to default.aspx, so a page hosted
					// inside a frame is replaced as a whole. After that the control is hidden, the
					// session is abandoned, and Response.End stops the rest of the page from
					// rendering.
					Response.Write("<script language=javascript>top.location.href=\'default.aspx\'</script>");
					this.Visible = false;
					Session.Abandon();
					Response.End();
					break;

				// Commands 41, 43, 45 and 46, and every module command in the 311 to 340 range,
				// admit only the exact level "Viewer". Every other level, Overview included, gets
				// the access alert.
				case 41:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Response.Redirect("WebFormGlobalSettings.aspx");
					}
					break;

				// Command 42 checks its own pair of allowed level strings instead of the
				// Viewer-only test its neighbours use; any level outside that pair, Overview
				// included, gets the alert.
				case 42:
					if ((Session["UserLevel"].ToString() == "") | 
                        (Session["UserLevel"].ToString() == "Viewer"))
					{
						Response.Redirect("TWebFormAdministrativeNotes.aspx");
					}
					else
					{
						ShowAccessAlert();
					}
					break;

				case 43:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Response.Redirect("WebFormIgnoredMessages.aspx");
					}
					break;

				case 45:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Response.Redirect("WebFormUserSettings.aspx");
					}
					break;

				case 46:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Response.Redirect("TWebFormServicesConfiguration.aspx");
					}
					break;

				// Every module command runs the same branch, so changing what one module link does
				// means editing its case alone.
				case 311:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						// The session entry is stored before the redirect because the redirect
						// ends the request and nothing after it runs.
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 312:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 313:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 314:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 315:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 321:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 322:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 323:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 324:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 331:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 332:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 333:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 334:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 335:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 336:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 337:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 338:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 339:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;

				case 340:
					if (Session["UserLevel"].ToString() != "Viewer")
					{
						ShowAccessAlert();
					}
					else
					{
						Session.Add("", "");
						Response.Redirect("ModuleGUI.aspx");
					}
					break;
				
			} // end of switch
		} // end of method

		/// <summary>
		/// Every refused command in DoClick ends here. DoClick itself does not redirect after this
		/// call.
		/// </summary>
		private void ShowAccessAlert()
		{
			Alerts.Show("");
		}

		#endregion

		#endregion
	}

}
