using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Web.Caching;



namespace cyvatro.net
{
    public class TRealTime
    {
        // Static members are 'eagerly initialized', that is, immediately when 
        // class is loaded for the first time. .NET guarantees thread safety for 
        // static initialization 
        private static SqlDependency s_staticDependency = null;
        /// <summary>
        /// Both dependencies are static while the handler and connection belong to an instance, so
        /// a second TRealTime replaces the first one's subscriptions.
        /// </summary>
        private static SqlDependency s_staticDependency_hitw = null;
        private static object thisLock = new object();
        public delegate void ChangedEventHandler(object sender, EventArgs e);
        private SqlConnection s_CN = new SqlConnection();

        public TRealTime(string SqlConnectionstring)
        {
            s_CN.ConnectionString = SqlConnectionstring;
            SqlCacheDependencyAdmin.EnableNotifications(SqlConnectionstring);
            // SqlDependency.Start must run for this connection string before any dependency is
            // created on it, or ExecuteReader cannot register notifications.
            SqlDependency.Start(s_CN.ConnectionString);
        }

        public event ChangedEventHandler Changed;

        public void Start()
        {
            StartListeningForChanges(s_CN);
        }

        /// <summary>
        /// Stop listening for database changes.
        /// </summary>
        /// <param name="SqlConnectionstring">The SQL connectionstring.</param>
        public static void Stop(string SqlConnectionstring)
        {
            // Complete dependency notifications on database
            SqlCacheDependencyAdmin.DisableNotifications(SqlConnectionstring);

            // The result is not checked; stopping is best effort.
            bool bSuccess = SqlDependency.Stop(SqlConnectionstring);

        }

        /// <summary>
        /// Raises the <see cref="E:Changed"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnChanged(EventArgs e)
        {
            // Delays every notification by 250 ms before subscribers are called, while the lock in
            // the change handler is held.
            Thread.Sleep(250);

            // Reading the field twice can see a handler removed between the check and the call,
            // giving a null call.
            if (this.Changed != null)
                this.Changed(this, e);
        }

        /// <summary>
        /// Starts listening for changes issued by SQL database.
        /// </summary>
        /// <param name="conn">The conn.</param>
        private void StartListeningForChanges(SqlConnection conn)
        {
            DateTime timerefreshed = System.DateTime.Now;
            // The query names its columns and schema-qualifies the table; query notifications
            // reject unqualified tables and SELECT *.
            string stringUserTable = "SELECT watchDog FROM [dbo].[TWatchDog]";

            using (SqlCommand s_cmd = new SqlCommand(
                stringUserTable, conn))
            {
                s_cmd.Parameters.AddWithValue("@timerefreshed", timerefreshed);
                s_staticDependency = new SqlDependency(s_cmd);
                s_staticDependency.OnChange += new
                OnChangeEventHandler(this.s_staticDependency_OnChange);
                if (conn.State !=
                ConnectionState.Open)
                {
                    conn.Open();
                }
                // Executing the command is what registers the notification; the reader is closed
                // unread, so the next command can run on the connection.
                s_cmd.ExecuteReader().Close();
            }
            string stringUserTable_hitw = "SELECT watchDog FROM [dbo].[THitWaitBox_WatchDog]";

            using (SqlCommand s_cmd = new SqlCommand(
                stringUserTable_hitw, conn))
            {
                s_cmd.Parameters.AddWithValue("@timerefreshed", timerefreshed);
                s_staticDependency_hitw = new SqlDependency(s_cmd);
                s_staticDependency_hitw.OnChange += new
                OnChangeEventHandler(this.s_staticDependency_OnChange);
                if (conn.State !=
                ConnectionState.Open)
                {
                    conn.Open();
                }
                s_cmd.ExecuteReader().Close();
            }
        }

        /// <summary>
        /// Handles the OnChange event of the s_staticDependency.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Data.SqlClient.SqlNotificationEventArgs"/> instance containing the event data.</param>
        private void s_staticDependency_OnChange(object sender,
        SqlNotificationEventArgs e)
        {
            // Both dependencies share one handler and notifications are one-shot, so the lock
            // keeps two firings from resubscribing at once.
            lock (thisLock)
            {
                // Both are unhooked and cleared before resubscribing, so one change, from either
                // table, renews both subscriptions.
                s_staticDependency.OnChange -= new
                OnChangeEventHandler(this.s_staticDependency_OnChange);
                s_staticDependency_hitw.OnChange -= new
                OnChangeEventHandler(this.s_staticDependency_OnChange);
                s_staticDependency = null;
                s_staticDependency_hitw = null;
                OnChanged(EventArgs.Empty);
                // notify changed!
                if (!THostingController.Stopping)
                    StartListeningForChanges(s_CN);
            }
        }
    }
}
