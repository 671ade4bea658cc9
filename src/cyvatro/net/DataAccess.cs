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
        public SqlConnection MyConnection;
        // Collector address.
        public SqlCommand fn;
        // Collector state statements; the caller sets the text.
        public SqlCommand fo;
        // Purge of the messages older than @TDAge.
        public SqlCommand fm;
        // Purge of the message history older than @TDAge.
        public SqlCommand fl;
        // The global settings row, and its update.
        public SqlCommand MyCommand;
        public SqlCommand Mycommand2;
        // The ignored messages; the caller sets the text and the parameters of 3 and 4.
        public SqlDataAdapter MyDataAdapter5;
        public SqlCommand MyCommand3;
        public SqlCommand MyCommand4;

        public DataAccess(string connectionString)
        {
            eq = new SqlConnection(connectionString);
            fn = new SqlCommand("SELECT IPAddress FROM THitCollector", eq);
            fo = new SqlCommand(string.Empty, eq);
            fm = new SqlCommand("DELETE FROM WBMessages WHERE TimeStamp < @TDAge", eq);
            fm.Parameters.Add(ResourceStrings.drvo_TDAge, SqlDbType.DateTime);
            fl = new SqlCommand("DELETE FROM WBMesaAlarmMessageHist WHERE DateTime < @TDAge", eq);
            fl.Parameters.Add(ResourceStrings.drvo_TDAge, SqlDbType.DateTime);
            MyConnection = eq;
            MyCommand = new SqlCommand("SELECT * FROM GlobalSettings", eq);
            Mycommand2 = new SqlCommand("UPDATE GlobalSettings SET sdbScanTimeOutSec = @insScanTimeOutSec, "
                + "sdbScanIntervalSec = @insScanIntervalSec, sdbFirewallRuleName = @insFirewallRuleName, "
                + "sdbFirewallPortBlocked = @insFirewallPortBlocked, sdbDivertObjectSearchPattern = @insDivertObjectSearchPattern, "
                + "sdbMaxAllowedHTTPLogErrors = @insMaxAllowedHTTPLogErrors, sdbfirewallObjectIgnorePattern = @insFirewallObjectIgnorePattern, "
                + "sdbForceUserNameToBlock = @ForceUserNameToBlock, sdbForceUserPasswordToBlock = @ForceUserPasswordToBlock, "
                + "sdbDiskSpaceDivertThreshold = @DiskSpaceDivertThreshold, sdbTimeServer = @TimeServer", eq);
            foreach (string name in new[] { "@insScanTimeOutSec", "@insScanIntervalSec", "@insFirewallRuleName",
                "@insFirewallPortBlocked", "@insDivertObjectSearchPattern", "@insFirewallObjectIgnorePattern",
                "@ForceUserNameToBlock", "@ForceUserPasswordToBlock", "@DiskSpaceDivertThreshold", "@TimeServer" })
                Mycommand2.Parameters.Add(name, SqlDbType.NVarChar, 4000);
            Mycommand2.Parameters.Add("@insMaxAllowedHTTPLogErrors", SqlDbType.Float);
            MyDataAdapter5 = new SqlDataAdapter(new SqlCommand("SELECT id, LogEntry, IgnoreUntil FROM IgnoreMessages ORDER BY id", eq));
            MyCommand3 = new SqlCommand(string.Empty, eq);
            MyCommand4 = new SqlCommand(string.Empty, eq);
        }
    }
}
