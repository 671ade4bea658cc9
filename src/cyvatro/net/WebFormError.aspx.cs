/*
 * Shows the details of the request's unhandled error and lets the user start a fresh session. On
 * the first request, Page_Load registers the configured stylesheet script and writes a paragraph
 * with a background image. It then fills the labels with the HTML-encoded error message, the
 * application path and version, the method that threw, and the inner exception's message when
 * there is one. ButtonRestart_Click empties and abandons the session and sends the user to
 * Default.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace cyvatro.net
{
    public class TWebFormError : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label LabelException;
        protected System.Web.UI.WebControls.Label LabelApplication;
        protected System.Web.UI.WebControls.Label LabelEMail;
        protected System.Web.UI.WebControls.Label LabelHeader;
        protected System.Web.UI.WebControls.Label LabelMessageText;
        protected System.Web.UI.WebControls.Label LabelTargetSite;
        protected System.Web.UI.WebControls.Button ButtonRestart;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the first request, not on the postback raised by the
            // restart button.
            if (!Page.IsPostBack)
            {
                //Get the stylesheet
                System.Text.StringBuilder StringBuilderStyleSheetString = new System.Text.StringBuilder();
                unit_aspnetFunctions.ChangeStyleSheet(ref StringBuilderStyleSheetString, unit_aspnetFunctions.GetApplicationSetting("StyleSheet"));
                ClientScript.RegisterStartupScript(this.GetType(), "StyleToChange", StringBuilderStyleSheetString.ToString());

                // The image folder is the part of the ApplicationPath value before its first
                // comma, so "base,extra" gives "base". The value needs a comma, because IndexOf
                // returns -1 otherwise and Substring then throws.
                Response.Write("<p background=\"" + Application["ApplicationPath"].ToString().Substring(0, Application["ApplicationPath"].ToString().IndexOf(',')) + @"\netfiv.net\images\background.gif"">");

                Exception oEx = System.Web.HttpContext.Current.Error;


                this.LabelException.Text = "Error Message: "  + HttpUtility.HtmlEncode(oEx.Message);
                
                LabelApplication.Text = Application["ApplicationPath"].ToString() + Environment.NewLine + Application["VersionString"].ToString();
                this.LabelTargetSite.Text = "TargetSite " + oEx.TargetSite.ToString();
                if (oEx.InnerException != null)
                {
                    this.LabelMessageText.Text = "Message Text: " + HttpUtility.HtmlEncode(oEx.InnerException.Message);

                }


            }

        }
        protected override void OnInit(EventArgs e)
        {
            if (!this.DesignMode) { InitializeComponent(); base.OnInit(e); }
        }
        private void InitializeComponent()
        {

        }
        protected void ButtonRestart_Click(object sender, EventArgs e)
        {
            Session.Clear();
            Session.RemoveAll();
            // Abandon ends the session once this request finishes, so Default.aspx starts without
            // the old session data.
            Session.Abandon();
            Response.Redirect("Default.aspx");
           

        }

    }
}
