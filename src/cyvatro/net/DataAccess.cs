/*
 * Builds one SqlConnection and binds every command and adapter of the message database to it, so
 * they all share that connection. Fixed queries get their text here. Parameters are declared ahead
 * with their types and sizes, so a caller only sets values. Commands created with empty text get
 * their text, and often their parameters, from the caller before they run. A caller constructs the
 * object, opens Connection, sets values, executes, then closes and disposes.
 */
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
        /// <summary>
        /// The constructor does not open it.
        /// </summary>
        public SqlConnection Connection;
        // Collector address.
        public SqlCommand CollectorAddressCommand;
        // Collector state statements; the caller sets the text.
        public SqlCommand CollectorStateCommand;
        // Purge of the messages older than @TDAge.
        public SqlCommand PurgeMessagesCommand;
        // Purge of the message history older than @TDAge.
        public SqlCommand PurgeHistoryCommand;
        // The global settings row, and its update.
        public SqlCommand GlobalSettingsCommand;
        public SqlCommand GlobalSettingsUpdateCommand;
        // The ignored messages; the caller sets the text and the parameters of the command and the
        // delete command.
        public SqlDataAdapter IgnoreListAdapter;
        public SqlCommand IgnoreListCommand;
        public SqlCommand IgnoreListDeleteCommand;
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
        public SqlCommand cmdSelect;
        public SqlCommand cmdSelectSetting;
        public SqlCommand cmdInsertIgnore;
        // The commands of the module, detail, problem, availability, services and wizard pages;
        // the caller sets each command's text and parameters where the command has none.
        public SqlDataAdapter SqlDataAdap;
        public SqlDataAdapter cDataAdapterHelper;
        public SqlCommand ModuleSettingsCommand;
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
        public SqlCommand InventoryCommand;
        public SqlCommand InventoryUpdateCommand;
        public SqlCommand IgnoreCommand;
        public SqlCommand StatusCommand;
        public SqlCommand HistoryCommand;
        public SqlCommand ServerCommand;

        public DataAccess(string connectionString)
        {
            Connection = new SqlConnection(connectionString);
            // Returns every collector's address; the column name matches
            // ResourceStrings.colnm_aThvIpAddress.
            CollectorAddressCommand = new SqlCommand("SELECT IPAddress FROM THitCollector", Connection);
            CollectorStateCommand = new SqlCommand(string.Empty, Connection);
            PurgeMessagesCommand = new SqlCommand("DELETE FROM WBMessages WHERE TimeStamp < @TDAge", Connection);
            // Named through ResourceStrings.drvo_TDAge, which is "@TDAge", the placeholder in the
            // text; the caller sets the cutoff date before executing.
            PurgeMessagesCommand.Parameters.Add(ResourceStrings.drvo_TDAge, SqlDbType.DateTime);
            // Same cutoff parameter, but the history table compares its DateTime column rather
            // than TimeStamp.
            PurgeHistoryCommand = new SqlCommand("DELETE FROM WBMesaAlarmMessageHist WHERE DateTime < @TDAge", Connection);
            PurgeHistoryCommand.Parameters.Add(ResourceStrings.drvo_TDAge, SqlDbType.DateTime);
            GlobalSettingsCommand = new SqlCommand("SELECT * FROM GlobalSettings", Connection);
            // The statement has no WHERE clause, so it writes every row of GlobalSettings.
            GlobalSettingsUpdateCommand = new SqlCommand("UPDATE GlobalSettings SET sdbScanTimeOutSec = @insScanTimeOutSec, "
                + "sdbScanIntervalSec = @insScanIntervalSec, sdbFirewallRuleName = @insFirewallRuleName, "
                + "sdbFirewallPortBlocked = @insFirewallPortBlocked, sdbDivertObjectSearchPattern = @insDivertObjectSearchPattern, "
                + "sdbMaxAllowedHTTPLogErrors = @insMaxAllowedHTTPLogErrors, sdbfirewallObjectIgnorePattern = @insFirewallObjectIgnorePattern, "
                + "sdbForceUserNameToBlock = @ForceUserNameToBlock, sdbForceUserPasswordToBlock = @ForceUserPasswordToBlock, "
                + "sdbDiskSpaceDivertThreshold = @DiskSpaceDivertThreshold, sdbTimeServer = @TimeServer", Connection);
            // Ten of the eleven placeholders are text, up to 4000 characters each; SqlClient binds
            // parameters by name, so their order here need not follow the statement.
            foreach (string name in new[] { "@insScanTimeOutSec", "@insScanIntervalSec", "@insFirewallRuleName",
                "@insFirewallPortBlocked", "@insDivertObjectSearchPattern", "@insFirewallObjectIgnorePattern",
                "@ForceUserNameToBlock", "@ForceUserPasswordToBlock", "@DiskSpaceDivertThreshold", "@TimeServer" })
                GlobalSettingsUpdateCommand.Parameters.Add(name, SqlDbType.NVarChar, 4000);
            // The one numeric setting, sent as a float.
            GlobalSettingsUpdateCommand.Parameters.Add("@insMaxAllowedHTTPLogErrors", SqlDbType.Float);
            // Ordered by id, so the rows come back in the same order on every fill.
            IgnoreListAdapter = new SqlDataAdapter(new SqlCommand("SELECT id, LogEntry, IgnoreUntil FROM IgnoreMessages ORDER BY id", Connection));
            IgnoreListCommand = new SqlCommand(string.Empty, Connection);
            IgnoreListDeleteCommand = new SqlCommand(string.Empty, Connection);
            // Empty until the adapters below fill it.
            dsWbMessages = new DataSet();
            cmdWbMessages = new SqlDataAdapter(new SqlCommand("SELECT * FROM wbmessages", Connection));
            // The text starts empty but its three parameters are declared, so the text the caller
            // sets must use @address, @type and @limit.
            cmdWbDetails = new SqlDataAdapter(new SqlCommand(string.Empty, Connection));
            cmdWbDetails.SelectCommand.Parameters.Add("@address", SqlDbType.NVarChar, 255);
            cmdWbDetails.SelectCommand.Parameters.Add("@type", SqlDbType.Int);
            cmdWbDetails.SelectCommand.Parameters.Add("@limit", SqlDbType.DateTime);
            odbcData = new SqlDataAdapter(new SqlCommand("SELECT SystemName FROM WBAlias ORDER BY SystemName", Connection));
            // ISNULL turns the NULL of an empty table into the server's current time, so the query
            // always returns one date; the value is the newest TimeStamp, not a count.
            cmdWbCount = new SqlCommand("SELECT ISNULL(MAX(TimeStamp), GETDATE()) AS wmessagecount FROM WBMessages", Connection);
            // Affects no row when the message is already locked or unlocked as asked.
            cmdLockObject = new SqlCommand("UPDATE WBMesaAlarmMessageHist SET Locked = @locked, LockTime = GETDATE(), LockedBy = @LockedBy "
                + "WHERE MessageID = @MessageID AND Locked <> @locked", Connection);
            // MessageID selects the row; @locked is a one-character value compared with Locked, so
            // sending the current value changes no row.
            cmdLockObject.Parameters.Add("@MessageID", SqlDbType.Int);
            cmdLockObject.Parameters.Add("@locked", SqlDbType.NVarChar, 1);
            cmdLockObject.Parameters.Add("@LockedBy", SqlDbType.NVarChar, 255);
            // An acknowledged message moves from the current messages (type 0) to the acknowledged (1).
            cmdWbFast = new SqlCommand("UPDATE WBMesaAlarmMessageHist SET AckOperator = @operatorName, AckTime = @ackTime, type = 1 WHERE type = 0", Connection);
            // Acknowledges one message by id whatever its type was; no row changes when the id is
            // not found.
            cmdWbUpdate = new SqlCommand("UPDATE WBMesaAlarmMessageHist SET AckOperator = @AckOperator, AckTime = @AckTime, type = 1 WHERE MessageID = @MessageID", Connection);
            cmdWbUpdate.Parameters.Add("@MessageID", SqlDbType.Int);
            cmdWbUpdate.Parameters.Add("@AckOperator", SqlDbType.NVarChar, 255);
            cmdWbUpdate.Parameters.Add("@AckTime", SqlDbType.DateTime);
            // Reads the IgnoredObjects table, not the IgnoreMessages table of IgnoreListAdapter.
            cmdIgnoredMessages = new SqlCommand("SELECT SystemName, ObjectID FROM IgnoredObjects ORDER BY SystemName", Connection);
            cmdSelect = new SqlCommand(string.Empty, Connection);
            // There is no WHERE clause, so it returns the proxy of every GlobalSettings row.
            cmdSelectSetting = new SqlCommand("SELECT Proxy, ProxyPort FROM GlobalSettings", Connection);
            cmdInsertIgnore = new SqlCommand(string.Empty, Connection);
            // General adapter with empty text and no parameters; the caller supplies both.
            SqlDataAdap = new SqlDataAdapter(new SqlCommand(string.Empty, Connection));
            cDataAdapterHelper = new SqlDataAdapter(new SqlCommand("SELECT * FROM ServicesConfig ORDER BY SystemName", Connection));
            // One MODULE value selects that module's settings rows.
            ModuleSettingsCommand = new SqlCommand("SELECT * FROM TSettings WHERE MODULE = @MODULE", Connection);
            ModuleSettingsCommand.Parameters.Add("@MODULE", SqlDbType.NVarChar, 255);
            SqlInsertCommand = new SqlCommand(string.Empty, Connection);
            SqlUpdateCommand = new SqlCommand(string.Empty, Connection);
            SqlDeleteCommand = new SqlCommand(string.Empty, Connection);
            SqlCredentialsCommand = new SqlCommand("SELECT * FROM Credentials", Connection);
            SqlPostBackCommand = new SqlCommand(string.Empty, Connection);
            // Same text as SqlCredentialsCommand but a separate object, so text or parameters set
            // on one do not reach the other.
            ServiceAccountCommand = new SqlCommand("SELECT * FROM Credentials", Connection);
            ComputerInfoCommand = new SqlCommand(string.Empty, Connection);
            // Only the parameter is declared here; the caller sets @computername before executing.
            NetworkInfoCommand = new SqlCommand("SELECT devicename, port, VTPDomain, vlan FROM NetworkInfo WHERE computername = @computername", Connection);
            NetworkInfoCommand.Parameters.Add("@computername", SqlDbType.NVarChar, 255);
            // These commands start with empty text and no parameters; each needs both before it
            // runs.
            cCommandHelper = new SqlCommand(string.Empty, Connection);
            cCommandDeleteHelper = new SqlCommand(string.Empty, Connection);
            InventoryCommand = new SqlCommand(string.Empty, Connection);
            InventoryUpdateCommand = new SqlCommand(string.Empty, Connection);
            IgnoreCommand = new SqlCommand(string.Empty, Connection);
            StatusCommand = new SqlCommand(string.Empty, Connection);
            HistoryCommand = new SqlCommand(string.Empty, Connection);
            ServerCommand = new SqlCommand(string.Empty, Connection);
        }

        /// <summary>
        /// Disposes only the connection; the commands and adapters are not disposed here.
        /// </summary>
        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
