using System;
using System.Data;
using System.Data.SqlClient;

namespace cyvatro.net
{
    /// <summary>
    /// The connection and the prepared commands of the user profiles and the logged events. Every
    /// command is bound to the connection, so a caller only opens and closes it.
    /// </summary>
    public class DatabaseAccess : IDisposable
    {
        public SqlConnection con;
        // The profile of one user, by "domain\user" or "user".
        public SqlCommand proc1;
        // The logged events: their systems with admin notes, and the search.
        public SqlConnection cn;
        public SqlCommand cm;
        public SqlDataAdapter dacSearch;

        public DatabaseAccess(string connectionString)
        {
            con = new SqlConnection(connectionString);
            proc1 = new SqlCommand("SELECT FirstName, CurrentGUID, AccessLevel FROM UserProfile WHERE Qualified = @Qualified", con);
            proc1.Parameters.Add("@Qualified", SqlDbType.NVarChar, 256);
            cn = con;
            cm = new SqlCommand("SELECT DISTINCT SystemName, AdminNote FROM EventType ORDER BY SystemName", con);
            dacSearch = new SqlDataAdapter(new SqlCommand(string.Empty, con));
        }

        public void Dispose()
        {
            proc1.Dispose();
            con.Dispose();
        }
    }
}
