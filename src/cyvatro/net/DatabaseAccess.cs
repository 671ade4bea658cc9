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
        public SqlConnection con;
        // The profile of one user, by "domain\user" or "user".
        public SqlCommand proc1;
        // The logged events: their systems with admin notes, and the search.
        public SqlConnection cn;
        public SqlCommand cm;
        public SqlDataAdapter dacSearch;
        // The users' settings, and the systems and modules they choose from; the caller sets the
        // text and the parameters of the modules, save and delete commands.
        public SqlConnection Unit_Resource_Connection;
        public SqlDataAdapter Unit_Resource_Adapter;
        public SqlCommand Unit_Resource_Command;
        public SqlCommand Unit_Modules_Command;
        public SqlCommand Unit_Save_Command;
        public SqlCommand Unit_Delete_Command;
        // The administrative notes and the credentials they use; the caller sets the text and the
        // parameters of the update and delete commands.
        public SqlConnection Connection;
        public SqlDataAdapter AdministrativeNotesAdapter;
        public SqlCommand UpdateCommand;
        public SqlCommand DeleteCommand;
        public SqlCommand CredentialInfoCommand;
        public SqlCommand ClearTargetsCommand;

        public DatabaseAccess(string connectionString)
        {
            con = new SqlConnection(connectionString);
            proc1 = new SqlCommand("SELECT FirstName, CurrentGUID, AccessLevel FROM UserProfile WHERE Qualified = @Qualified", con);
            proc1.Parameters.Add("@Qualified", SqlDbType.NVarChar, 256);
            cn = con;
            cm = new SqlCommand("SELECT DISTINCT SystemName, AdminNote FROM EventType ORDER BY SystemName", con);
            dacSearch = new SqlDataAdapter(new SqlCommand(string.Empty, con));
            Unit_Resource_Connection = con;
            Unit_Resource_Adapter = new SqlDataAdapter(new SqlCommand(
                "SELECT UserSettingsID, ModuleSetting, Username, SystemSetting, Custom FROM UserSettings ORDER BY UserSettingsID", con));
            Unit_Resource_Command = new SqlCommand("SELECT System AS Hostname FROM Server ORDER BY System", con);
            Unit_Modules_Command = new SqlCommand(string.Empty, con);
            Unit_Save_Command = new SqlCommand(string.Empty, con);
            Unit_Delete_Command = new SqlCommand(string.Empty, con);
            Connection = con;
            AdministrativeNotesAdapter = new SqlDataAdapter(new SqlCommand("SELECT * FROM AdministrativeNotes ORDER BY SystemName", con));
            UpdateCommand = new SqlCommand(string.Empty, con);
            DeleteCommand = new SqlCommand(string.Empty, con);
            CredentialInfoCommand = new SqlCommand("SELECT * FROM Credentials", con);
            ClearTargetsCommand = new SqlCommand(string.Empty, con);
        }

        public void Dispose()
        {
            proc1.Dispose();
            con.Dispose();
        }
    }
}
