using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Web.Hosting;
using System.Web.Caching;

using System.Data.SqlClient;
using System.DirectoryServices;

using System.DirectoryServices.AccountManagement;


namespace cyvatro.net
{

    // Provide the ProjectInstaller class which allows 
    // the service to be installed by the Installutil.exe tool
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {

        private IContainer components;
        private EventLogInstaller EventLogInstaller1;

        public Installer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Changes the application setting in the web.config.
        /// </summary>
        /// <param name="applicationSettingsName">Name of the application settings.</param>
        /// <param name="newValue">The new value.</param>
        public void ChangeAppSettings(string applicationSettingsName, string newValue)
        {
            // get path to current assembly.
            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // convert path to configfile.
            string configFile = Path.Combine(Path.GetDirectoryName(assemblyPath), "web.config");

            // read the config file.
            StreamReader sr = new StreamReader(configFile);
            // The whole file is read and the reader closed before the same path is reopened for
            // writing below; FileMode.Create truncates the file, so reading after that would find
            // it empty.
            string config = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();

            // replace the settings in the config file.
            config = config.Replace("<add key=\"HitWaitBoxSecret\" value=\"n/a\" />", String.Format("<add key=\"{0}\" value=\"{1}\" />", applicationSettingsName, newValue));

            // write the new config file to disk.
            FileStream fs = new FileStream(configFile, FileMode.Create);
            // Only the exact placeholder line with value "n/a" is replaced; if that text is absent
            // or already replaced, the file is rewritten unchanged.
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(config);
            sw.Close();
            fs.Close();
        }

        private void DelCompMembers(string CompName)
        {

            // The entry name is the install folder name, so the entry removed depends on where the
            // site was installed.
            string defPath = "WinNT://" + CompName + "";
            DirectoryEntry entry;
            try
            {
                entry = new DirectoryEntry(defPath);
                // Any failure, including a missing entry, is swallowed so rollback and uninstall
                // can finish.
                entry.DeleteTree();
                entry.CommitChanges();
            }
            catch { //directory entry not found)
            }
        }


        public override void Rollback(IDictionary savedState)
        {
            try
            {
                // The base rollback is skipped for a null state, but the directory entry is still
                // removed.
                if (savedState != null)
                {
                    base.Rollback(savedState);
                }

                string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Takes the parent of the assembly folder, for example C:\site\bin gives C:\site
                // and the name "site".
                string folderpath = Path.GetDirectoryName(assemblyPath);
                string foldernaam = Path.GetFileName(folderpath);
                DelCompMembers(foldernaam);
             }
            catch
            {

            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            try
            {
                // If the base uninstall throws, the directory entry is not removed, since the
                // exception jumps straight to the empty catch.
                base.Uninstall(savedState);

                string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string folderpath = Path.GetDirectoryName(assemblyPath);
                string foldernaam = Path.GetFileName(folderpath);
                DelCompMembers(foldernaam);

            }
            catch
            {

            }
        }



        public override void Install(IDictionary stateSaver)
        {
            // The base install runs first, so the event log and source exist before the error
            // entry below can be written.
            base.Install(stateSaver);

            try
            {
                // change the connectionstring in the web.config file.
                if (Context.Parameters.ContainsKey("pwd"))
                {
                    string pwd = Context.Parameters["pwd"].ToString();
                    // The value is escaped for XML because it is written inside a quoted
                    // attribute; a quote left in would end the attribute early, and a raw & or <
                    // would break the file.
                    ChangeAppSettings("HitWaitBoxSecret", System.Security.SecurityElement.Escape(pwd));
                }
            }
                   catch (Exception ex)
                   {
                       // Errors are logged, not rethrown, so a failed config update does not roll
                       // back the install.
                       EventLog.WriteEntry("SW-HWBInstaller", "Error:\r\n" + ex.ToString(), EventLogEntryType.Error);
                   }
        }

        private void EventLogInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The event log installer is added as a child, so it runs with this installer's install,
        /// rollback and uninstall.
        /// </summary>
        private void InitializeComponent()
        {
            //
            //EventLogInstaller1
            //
            EventLogInstaller1 = new EventLogInstaller();
            EventLogInstaller1.CategoryCount = 0;
            EventLogInstaller1.CategoryResourceFile = null;
            EventLogInstaller1.Log = "HitWaitbox";
            EventLogInstaller1.MessageResourceFile = null;
            EventLogInstaller1.ParameterResourceFile = null;
            EventLogInstaller1.Source = "HitWaitbox";
            EventLogInstaller1.AfterInstall += new InstallEventHandler(this.EventLogInstaller1_AfterInstall);
            //
            //Installer
            //
            this.Installers.AddRange(new System.Configuration.Install.Installer[1] { EventLogInstaller1 });

            this.BeforeInstall += (sender, e) => { };

        }

    }
}
