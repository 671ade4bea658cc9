/*
 * On postbacks, the panel runs Initialize before the base OnLoad loads it.
 */
using System;
using System.Web.UI;
namespace cyvatro.net
{
    public class HitUpdatePanel : UpdatePanel
    {
        protected override void OnLoad(System.EventArgs e)
        {
            if (this.Page.IsPostBack)
            {
                this.Initialize();
            }
            base.OnLoad(e);
        }
    }
}
