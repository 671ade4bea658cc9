/*
 * Declares the fields of the TWebFormMain page class: the data set, table and columns that
 * InitializeComponent builds, the DataAccess object created in OnInit, and the controls from the
 * page markup. ASP.NET assigns those controls to protected fields whose names match the control
 * IDs, and the load and event handlers of TWebFormMain read and change them.
 */
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel.Design;

namespace cyvatro.net
{
    /// <summary>
    /// Page for displaying all WB messages.
    /// </summary>
    public partial class TWebFormMain : System.Web.UI.Page
    {
		/// <summary>
		/// Receives the detail table filled for each nested grid. ExpandDataGrid clears its tables
		/// on every call, so it holds the rows of the grid bound last.
		/// </summary>
		protected System.Data.DataSet DataSetDatagridMain;
		protected System.Data.DataTable DataTableMessages;
		protected System.Data.DataColumn DataColumn1;
		protected System.Data.DataColumn DataColumn2;
		protected System.Data.DataColumn DataColumn3;
		protected System.Data.DataColumn DataColumn4;
		protected System.Data.DataColumn DataColumn5;
		protected System.Data.DataColumn DataColumn6;
		protected System.Data.DataColumn DataColumn7;
		protected System.Data.DataColumn DataColumn8;
		protected System.Data.DataColumn DataColumn9;
		protected System.Data.DataColumn DataColumn10;
		protected System.Data.DataColumn DataColumn11;
		protected System.Data.DataColumn DataColumn12;
		protected System.Data.DataColumn DataColumn13;
		protected System.Data.DataColumn DataColumn14;
		protected System.Data.DataColumn DataColumn15;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Data.DataColumn DataColumn16;
		protected System.Data.DataColumn DataColumn17;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Data.DataColumn DataColumn18;
		protected System.Web.UI.WebControls.Panel Panel5;
		/// <summary>
		/// Created per request in OnInit from Application["ConnectionString"], and closed and
		/// disposed in OnUnload. Every query and update of the page goes through its commands and
		/// connection.
		/// </summary>
		private DataAccess dataAccess;
	}

    public partial class TWebFormMain : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm WebFormMain;
        protected WebUserControlMainTop UserControl1;
		protected System.Web.UI.WebControls.ImageButton ImageButtonShowIgnored;
		protected System.Web.UI.WebControls.Label LabelIgnoredMessages;
        /// <summary>
        /// The box that ImageButtonShowIgnored_Command fills with an HTML table and hides again
        /// through its visibility style.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl IgnoredMessages;

        protected System.Web.UI.WebControls.Panel floatlayer;
        protected System.Web.UI.WebControls.Button ButtonUpdateNow;
        /// <summary>
        /// The lock, unlock and acknowledge buttons are enabled by the current-view handler. They
        /// are disabled by the acknowledged and solved handlers and, on first load, for profiles
        /// containing "West".
        /// </summary>
        protected System.Web.UI.WebControls.Button ButtonLock;
        protected System.Web.UI.WebControls.Button ButtonUnlock;
        protected System.Web.UI.WebControls.Button ButtonAcknowledge;
        protected System.Web.UI.WebControls.RadioButton RadioButtonSelectCurrent;
        protected System.Web.UI.WebControls.RadioButton RadioButtonSelectAcknowledged;
        protected System.Web.UI.WebControls.RadioButton RadioButtonSelectSolved;
        /// <summary>
        /// Read and set by index: 0 to 7 stand for 5 to 100 rows and 8 for all rows.
        /// DropDownListSelectRowcount_SelectedIndexChanged and ExpandDataGrid both rely on this
        /// order.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList DropDownListSelectRowcount;
        /// <summary>
        /// Rebuilt on each refresh with one entry per matching message row, sorted, behind a
        /// "Select system" prompt at index 0.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList DropDownListSystems;
        protected System.Web.UI.WebControls.DropDownList DropDownListSortSystems;

        /// <summary>
        /// Holds the stale-data warning image, which GetWBMessages adds once per request with ID
        /// didNotAcceptUpdate.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelTop;
        /// <summary>
        /// Shows "Updated: " followed by the later of the application and database timestamps.
        /// </summary>
        protected System.Web.UI.WebControls.Label LabelLastUpdate;
        protected System.Web.UI.WebControls.Label LabelRealTime;
        protected System.Web.UI.WebControls.ImageButton ImageButtonSearchCyvaTro;
        protected System.Web.UI.WebControls.ImageButton ImageButtonWizard;

        /// <summary>
        /// Filled on first load from the WBAlias data behind a prompt entry; a selection opens the
        /// system popup through ClickLinkSystem.
        /// </summary>
        protected DropDownList DropDownListQuickSystemSelector;

        protected HitWaitControl.HitWaitBox HitWaitBox;

        /// <summary>
        /// Shown instead of GridViewMaster when the message query returns no rows.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelOK;
        protected System.Web.UI.WebControls.Image ImageOK;
        protected System.Web.UI.WebControls.Label LabelOK;
        /// <summary>
        /// The master grid, with one row per row of the message query's view, each holding a nested
        /// DataGridMain bound in GridViewMaster_RowDataBound. Its rendered HTML is hashed to detect
        /// changes between refreshes.
        /// </summary>
        protected System.Web.UI.WebControls.GridView GridViewMaster;

    }
}
