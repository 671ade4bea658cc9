using System;
using System.Data;
using System.Data.SqlClient;

namespace cyvatro.net
{
    /// <summary>
    /// The connection and the prepared commands of the user profiles, the logged events and the
    /// users' settings. Every
    /// command is bound to the connection, so a caller only opens and closes it.
    /// </summary>
    public class DatabaseAccess : IDisposable
    {
        public SqlConnection Connection;
        // The profile of one user, by "domain\user" or "user".
        public SqlCommand UserProfileCommand;
        // The logged events: their systems with admin notes, and the search.
        public SqlCommand SystemNotesCommand;
        public SqlDataAdapter dacSearch;
        // The users' settings, and the systems and modules they choose from; the caller sets the
        // text and the parameters of the modules, save and delete commands.
        public SqlDataAdapter Unit_Resource_Adapter;
        public SqlCommand Unit_Resource_Command;
        public SqlCommand Unit_Modules_Command;
        public SqlCommand Unit_Save_Command;
        public SqlCommand Unit_Delete_Command;
        // The administrative notes and the credentials they use; the caller sets the text and the
        // parameters of the update and delete commands.
        public SqlDataAdapter AdministrativeNotesAdapter;
        public SqlCommand UpdateCommand;
        public SqlCommand DeleteCommand;
        public SqlCommand CredentialInfoCommand;
        public SqlCommand ClearTargetsCommand;

        public DatabaseAccess(string connectionString)
        {
            Connection = new SqlConnection(connectionString);
            UserProfileCommand = new SqlCommand("SELECT FirstName, CurrentGUID, AccessLevel FROM UserProfile WHERE Qualified = @Qualified", Connection);
            UserProfileCommand.Parameters.Add("@Qualified", SqlDbType.NVarChar, 256);
            SystemNotesCommand = new SqlCommand("SELECT DISTINCT SystemName, AdminNote FROM EventType ORDER BY SystemName", Connection);
            dacSearch = new SqlDataAdapter(new SqlCommand(string.Empty, Connection));
            Unit_Resource_Adapter = new SqlDataAdapter(new SqlCommand(
                "SELECT UserSettingsID, ModuleSetting, Username, SystemSetting, Custom FROM UserSettings ORDER BY UserSettingsID", Connection));
            Unit_Resource_Command = new SqlCommand("SELECT System AS Hostname FROM Server ORDER BY System", Connection);
            Unit_Modules_Command = new SqlCommand(string.Empty, Connection);
            Unit_Save_Command = new SqlCommand(string.Empty, Connection);
            Unit_Delete_Command = new SqlCommand(string.Empty, Connection);
            AdministrativeNotesAdapter = new SqlDataAdapter(new SqlCommand("SELECT * FROM AdministrativeNotes ORDER BY SystemName", Connection));
            UpdateCommand = new SqlCommand(string.Empty, Connection);
            DeleteCommand = new SqlCommand(string.Empty, Connection);
            CredentialInfoCommand = new SqlCommand("SELECT * FROM Credentials", Connection);
            ClearTargetsCommand = new SqlCommand(string.Empty, Connection);
        }

        public void Dispose()
        {
            UserProfileCommand.Dispose();
            Connection.Dispose();
        }
    }
}
