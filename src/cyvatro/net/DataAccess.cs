using System.Data;
using System.Data.SqlClient;

namespace cyvatro.net
{
    /// <summary>
    /// The connection and the prepared commands of the message database. Every command is bound
    /// to the connection, so a caller only opens and closes it.
    /// </summary>
    public class DataAccess
    {
        public SqlConnection eq;
        // Collector address.
        public SqlCommand fn;
        // Collector state statements; the caller sets the text.
        public SqlCommand fo;
        // Purge of the messages older than @TDAge.
        public SqlCommand fm;
        // Purge of the message history older than @TDAge.
        public SqlCommand fl;

        public DataAccess(string connectionString)
        {
            eq = new SqlConnection(connectionString);
            fn = new SqlCommand("SELECT IPAddress FROM THitCollector", eq);
            fo = new SqlCommand(string.Empty, eq);
            fm = new SqlCommand("DELETE FROM WBMessages WHERE TimeStamp < @TDAge", eq);
            fm.Parameters.Add(ResourceStrings.drvo_TDAge, SqlDbType.DateTime);
            fl = new SqlCommand("DELETE FROM WBMesaAlarmMessageHist WHERE DateTime < @TDAge", eq);
            fl.Parameters.Add(ResourceStrings.drvo_TDAge, SqlDbType.DateTime);
        }
    }
}
