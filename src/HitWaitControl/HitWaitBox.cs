using System.Web.UI;
using System.Web.UI.WebControls;

namespace HitWaitControl
{
    /// <summary>
    /// The wait box shown while a page posts back. It renders the hidden box and the client
    /// object hit_WaitBox, whose changeImage and show the wait() script calls.
    /// </summary>
    public class HitWaitBox : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"hit_WaitBox\" style=\"display:none\"><img id=\"hit_WaitBoxImage\" alt=\"Please wait\" /></div>");
            writer.Write("<script type=\"text/javascript\">var hit_WaitBox = {"
                + "changeImage: function (src) { document.getElementById('hit_WaitBoxImage').src = src; },"
                + "show: function () { document.getElementById('hit_WaitBox').style.display = 'block'; } };</script>");
        }
    }

    /// <summary>
    /// A plain layout area of the logon form.
    /// </summary>
    public class DraleVan : WebControl
    {
    }
}
