using System;
using System.Data;
using System.Data.SqlClient;

namespace cyvatro.net
{
    /// <summary>
    /// The connection and the prepared commands of the message database. Every command is bound
    /// to the connection, so a caller only opens and closes it.
    /// </summary>
    public class DataAccess : IDisposable
    {
        public SqlConnection eq;
        public SqlConnection MyConnection;
        public SqlConnection cnn;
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
        // The alarm messages: the systems, the history of one system, and what is done to it.
        public DataSet dsWbMessages;
        public SqlDataAdapter cmdWbMessages;
        public SqlDataAdapter cmdWbDetails;
        public SqlDataAdapter odbcData;
        public SqlCommand cmdWbCount;
        public SqlCommand cmdLockObject;
        public SqlCommand cmdWbFast;
        public SqlCommand cmdWbUpdate;
        public SqlCommand cmdIgnoredMessages;
        // One logged event, the proxy of the internet search, and its ignore list; the caller
        // sets the text and the parameters of cmdSelect and cmdInsertIgnore.
        public SqlConnection conn;
        public SqlCommand cmdSelect;
        public SqlCommand cmdSelectSetting;
        public SqlCommand cmdInsertIgnore;
        // The same connection under the names that the module, detail, problem, availability,
        // services and wizard pages use, and their commands; the caller sets each command's text
        // and parameters where the command has none.
        public SqlConnection SqlConnect;
        public SqlConnection ConnectToDB;
        public SqlConnection DBconn;
        public SqlConnection DBconnection;
        public SqlConnection localConnection;
        public SqlConnection cOleDbConnHelper;
        public SqlDataAdapter SqlDataAdap;
        public SqlDataAdapter cDataAdapterHelper;
        public SqlCommand SqlDataReader;
        public SqlCommand SqlInsertCommand;
        public SqlCommand SqlUpdateCommand;
        public SqlCommand SqlDeleteCommand;
        public SqlCommand SqlCredentialsCommand;
        public SqlCommand SqlPostBackCommand;
        public SqlCommand ServiceAccountCommand;
        public SqlCommand ComputerInfoCommand;
        public SqlCommand NetworkInfoCommand;
        public SqlCommand cCommandHelper;
        public SqlCommand cCommandDeleteHelper;
        public SqlCommand localAPC;
        public SqlCommand c;
        public SqlCommand fb;
        public SqlCommand fj;
        public SqlCommand fk;
        public SqlCommand gb;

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
            cnn = eq;
            dsWbMessages = new DataSet();
            cmdWbMessages = new SqlDataAdapter(new SqlCommand("SELECT * FROM wbmessages", eq));
            cmdWbDetails = new SqlDataAdapter(new SqlCommand(string.Empty, eq));
            cmdWbDetails.SelectCommand.Parameters.Add("@address", SqlDbType.NVarChar, 255);
            cmdWbDetails.SelectCommand.Parameters.Add("@type", SqlDbType.Int);
            cmdWbDetails.SelectCommand.Parameters.Add("@limit", SqlDbType.DateTime);
            odbcData = new SqlDataAdapter(new SqlCommand("SELECT SystemName FROM WBAlias ORDER BY SystemName", eq));
            cmdWbCount = new SqlCommand("SELECT ISNULL(MAX(TimeStamp), GETDATE()) AS wmessagecount FROM WBMessages", eq);
            // Affects no row when the message is already locked or unlocked as asked.
            cmdLockObject = new SqlCommand("UPDATE WBMesaAlarmMessageHist SET Locked = @locked, LockTime = GETDATE(), LockedBy = @LockedBy "
                + "WHERE MessageID = @MessageID AND Locked <> @locked", eq);
            cmdLockObject.Parameters.Add("@MessageID", SqlDbType.Int);
            cmdLockObject.Parameters.Add("@locked", SqlDbType.NVarChar, 1);
            cmdLockObject.Parameters.Add("@LockedBy", SqlDbType.NVarChar, 255);
            // An acknowledged message moves from the current messages (type 0) to the acknowledged (1).
            cmdWbFast = new SqlCommand("UPDATE WBMesaAlarmMessageHist SET AckOperator = @operatorName, AckTime = @ackTime, type = 1 WHERE type = 0", eq);
            cmdWbUpdate = new SqlCommand("UPDATE WBMesaAlarmMessageHist SET AckOperator = @AckOperator, AckTime = @AckTime, type = 1 WHERE MessageID = @MessageID", eq);
            cmdWbUpdate.Parameters.Add("@MessageID", SqlDbType.Int);
            cmdWbUpdate.Parameters.Add("@AckOperator", SqlDbType.NVarChar, 255);
            cmdWbUpdate.Parameters.Add("@AckTime", SqlDbType.DateTime);
            cmdIgnoredMessages = new SqlCommand("SELECT SystemName, ObjectID FROM IgnoredObjects ORDER BY SystemName", eq);
            conn = eq;
            cmdSelect = new SqlCommand(string.Empty, eq);
            cmdSelectSetting = new SqlCommand("SELECT Proxy, ProxyPort FROM GlobalSettings", eq);
            cmdInsertIgnore = new SqlCommand(string.Empty, eq);
            SqlConnect = ConnectToDB = DBconn = DBconnection = localConnection = cOleDbConnHelper = eq;
            SqlDataAdap = new SqlDataAdapter(new SqlCommand(string.Empty, eq));
            cDataAdapterHelper = new SqlDataAdapter(new SqlCommand("SELECT * FROM ServicesConfig ORDER BY SystemName", eq));
            SqlDataReader = new SqlCommand("SELECT * FROM TSettings WHERE MODULE = @MODULE", eq);
            SqlDataReader.Parameters.Add("@MODULE", SqlDbType.NVarChar, 255);
            SqlInsertCommand = new SqlCommand(string.Empty, eq);
            SqlUpdateCommand = new SqlCommand(string.Empty, eq);
            SqlDeleteCommand = new SqlCommand(string.Empty, eq);
            SqlCredentialsCommand = new SqlCommand("SELECT * FROM Credentials", eq);
            SqlPostBackCommand = new SqlCommand(string.Empty, eq);
            ServiceAccountCommand = new SqlCommand("SELECT * FROM Credentials", eq);
            ComputerInfoCommand = new SqlCommand(string.Empty, eq);
            NetworkInfoCommand = new SqlCommand("SELECT devicename, port, VTPDomain, vlan FROM NetworkInfo WHERE computername = @computername", eq);
            NetworkInfoCommand.Parameters.Add("@computername", SqlDbType.NVarChar, 255);
            cCommandHelper = new SqlCommand(string.Empty, eq);
            cCommandDeleteHelper = new SqlCommand(string.Empty, eq);
            localAPC = new SqlCommand(string.Empty, eq);
            c = new SqlCommand(string.Empty, eq);
            fb = new SqlCommand(string.Empty, eq);
            fj = new SqlCommand(string.Empty, eq);
            fk = new SqlCommand(string.Empty, eq);
            gb = new SqlCommand(string.Empty, eq);
        }

        public void Dispose()
        {
            eq.Dispose();
        }
    }
}
