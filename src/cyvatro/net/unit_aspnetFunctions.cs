/*
 * Static helpers shared by the pages. They cover Windows logon and impersonation through advapi32
 * P/Invoke, and credential and group checks against the machine or domain directory. They also
 * write the event log, read app settings and embedded resources, run DNS lookups, and build client
 * script strings. Several helpers catch failures and return a fallback instead: a false flag, the
 * input host name, or the string "False". ImpersonateUser changes the calling thread's identity
 * until UndoImpersonation reverts it.
 */
using System;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Net;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Security.Principal;
using System.IO;
using System.Reflection;
using System.Configuration;
using System.Runtime.InteropServices;
namespace cyvatro.net
{
    public static class unit_aspnetFunctions
    {

        /// <summary>
        /// On success LogonUser writes a token handle into phToken. SetLastError lets
        /// Marshal.GetLastWin32Error report why a call failed.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        public static extern bool LogonUser([MarshalAs(UnmanagedType.LPWStr)] string lpszUserName, [MarshalAs(UnmanagedType.LPWStr)] string lpszDomain,
            [MarshalAs(UnmanagedType.LPWStr)] string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);
        [DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto,
        SetLastError = true)]
        public static extern bool DuplicateToken(IntPtr hToken,
        int ImpersonationLevel, ref IntPtr hNewToken);
        [DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto,
        SetLastError = true)]
        public static extern bool RevertToSelf();
        [DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr Handle);
        /// <summary>
        /// Returns a string rather than a flag: "True", "False" or a lockout message. An empty
        /// domain validates against the local machine's accounts; otherwise a context for the
        /// current domain is used. Any exception is caught by the outer handler, which returns
        /// result as it stood, normally "False".
        /// </summary>
        static internal String ValidateUserCredentials(string domain, string userName, string password)
        {
            PrincipalContext context = null;
            Boolean result = false;
            try
            {
                context = null;
                try
                {
                    // The do/while(false) runs once, so break can skip the domain branch.
                    do
                    {
                        if (domain.Length == 0)
                        { // Nothing in there, so must be the local machine account.
                            PrincipalContext machineContext = new PrincipalContext(ContextType.Machine);
                            context = machineContext;
                            break;
                        }
                        // What we continue with if not a local account. 
                        context = new PrincipalContext(ContextType.Domain);
                        domain += "\\";
                    } while (false);
                    result = context.ValidateCredentials(domain + userName, password);
                    if (!result)
                        return "False";
                    //check if account is locked out        
                    UserPrincipal user = new UserPrincipal(context, userName, password, true);
                    if (user.IsAccountLockedOut())
                    {
                        return "Account is locked out :: Lockout time is : " + user.AccountLockoutTime.Value.ToString();
                    }
                    return result.ToString();
                }
                finally
                {
                    context.Dispose();
                }
            }
            catch
            {
                return result.ToString();
            }
        }
        /// <summary>
        /// The pattern matches any run of at least maxWordLength non-space characters starting at a
        /// word boundary. The evaluator searches backward over the last min(7, length) characters
        /// for '&amp;'. It inserts WordBreak before that '&amp;', keeping a trailing entity whole;
        /// otherwise it appends WordBreak. With maxWordLength 5, "abcd&amp;amp;" becomes "abcd" +
        /// WordBreak + "&amp;amp;", and "abcdefgh" becomes "abcdefgh" + WordBreak.
        /// </summary>
        public static String BreakLongWords(String input, int maxWordLength, String WordBreak)
        {
            MatchEvaluator evaluator =
                new MatchEvaluator(match => { String s = match.Value; int l = s.Length; int i = s.LastIndexOf('&', l - 1, Math.Min(7, l)); if (i == -1) return s + WordBreak; return s.Insert(i, WordBreak); });
            string regex = String.Format("\\b[^\\s]{{{0},}}", maxWordLength);
            string result = Regex.Replace(input, regex, evaluator);
            // A trailing "<br/>" is dropped. The cut uses the TrimEnd length, so leading
            // whitespace is kept and trailing whitespace goes with it.
            if (result.Trim().EndsWith("<br/>"))
            {
                result = result.Substring(0, result.TrimEnd().Length - "<br/>".Length);
            }
            return result;
        }
        /// <summary>
        /// Drops any current impersonation, logs the user on interactively, duplicates the token
        /// and impersonates it on the current thread. The result is false when RevertToSelf or
        /// LogonUser fails, and a failed revert still goes on to the logon. A failed DuplicateToken
        /// leaves the result unchanged.
        /// </summary>
        static internal Boolean ImpersonateUser(string domain, string userName, string password)
        {
            Boolean rs = true;
            IntPtr token = IntPtr.Zero;
            IntPtr dupToken = IntPtr.Zero;
            try
            {
                if (!RevertToSelf())
                    rs = false;
                int LOGON32_LOGON_INTERACTIVE = 0x00000002;
                int LOGON32_PROVIDER_DEFAULT = 0;
                if (!LogonUser(userName, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref token))
                {
                    rs = false;
                    return rs;
                }

                if (DuplicateToken(token, 2, ref dupToken))
                {
                    WindowsIdentity identity = new WindowsIdentity(dupToken);
                    // The context returned by Impersonate is not kept, so the new identity lasts
                    // until UndoImpersonation calls RevertToSelf.
                    identity.Impersonate();
                }
                CloseHandle(token);
                CloseHandle(dupToken);
                return rs;
            }
            catch (Exception ex)
            {
                // Logs the user name and exception message to the "cyvatro.net" event log as an
                // error with ID 801.
                LogEvent("cyvatro.net", "cyvatro.net", "Login Failed using: " + userName + ":\n" + ex.Message, EventLogEntryType.Error, 801);
                rs = false;
                return rs;
            }

        }
        /// <summary>
        /// Overwrites the caller's builder with a stylesheet link to the given href plus a wait()
        /// function that drives the client-side hit_WaitBox object. The closing tag is appended in
        /// two pieces, and the output equals a single "&lt;/script&gt;".
        /// </summary>
        public static void ChangeStyleSheet(ref StringBuilder sbStyleSheet, String NewStyleSheetHRef)
        {
            sbStyleSheet = new StringBuilder();
            sbStyleSheet.Append("<LINK id=lnkStyleSheet ");
            sbStyleSheet.Append("rel=\"stylesheet\" type=\"text/css\" href=\"");
            sbStyleSheet.Append(NewStyleSheetHRef + "\" ></LINK>");
            sbStyleSheet.Append("<script language='javascript'>");
            sbStyleSheet.Append("function wait(strSpinImage){hit_WaitBox.changeImage(strSpinImage);hit_WaitBox.show();}");
            sbStyleSheet.Append("<");
            sbStyleSheet.Append("/script>");
        }
        /// <summary>
        /// Defines three client functions. doThings sends the browser to noactivex.aspx when
        /// IsActiveXExist returns false, and reloadpage reloads the current page.
        /// </summary>
        public static void JSActiveX(ref StringBuilder ActiveXobj)
        {
            ActiveXobj = new StringBuilder();
            ActiveXobj.Append("<script language='javascript'>");
            ActiveXobj.Append(@"function IsActiveXExist(){var yourax='';try {yourax=new ActiveXObject(""PACKAGE.InventoryServerCtrl.1"");}
  catch(e){;}
if (yourax!='undefined') { return true; }else { return false;}}");
            ActiveXobj.Append(@"function reloadpage(){window.location.reload();}");
            ActiveXobj.Append(@"function doThings() {if (IsActiveXExist()==false) { location.href='noactivex.aspx'; return false}}");
            ActiveXobj.Append("<");
            ActiveXobj.Append(@"/script>");
        }
        /// <summary>
        /// Binds to the domain or machine through the WinNT provider, finds the user and group
        /// entries, and asks the group's IsMember about the user's path. Any failure, such as a
        /// missing user or group or an unreachable host, is logged as warning 741 and yields false.
        /// </summary>
        public static bool IsUserInGroup(string Domain, string Username, string Groupname)
        {
            bool result = false;
            DirectoryEntry RootEntry, UserEntry, GroupEntry;
            try
            {
                RootEntry = new DirectoryEntry("WinNT://" + Domain);
                UserEntry = RootEntry.Children.Find(Username, "user");
                GroupEntry = RootEntry.Children.Find(Groupname, "group");

                result = (bool)GroupEntry.Invoke("IsMember", new object[] { UserEntry.Path.ToString() });
            }
            catch (Exception ex)
            {
                LogEvent("cyvatro.net", "cyvatro.net", "User: " + Username + ":\n" + ex.Message, EventLogEntryType.Warning, 741);
                result = false;
            }
            return result;
        }
        public static void UndoImpersonation()
        {
            RevertToSelf();
        }
        /// <summary>
        /// Registers the source under LogName on first use, which needs administrative rights, then
        /// writes through the static WriteEntry. The objEvent instance is only configured and
        /// disposed. Exceptions from registration or writing propagate to the caller.
        /// </summary>
        public static void LogEvent(String LogName, String Source, String Msg, EventLogEntryType EventType, int EventId)
        {
            EventLog objEvent = new EventLog(LogName);            
            try
            {
                if (!EventLog.SourceExists(Source))
                    EventLog.CreateEventSource(Source, LogName);
                objEvent.Source = Source;
                EventLog.WriteEntry(Source, Msg, EventType, EventId);
            }
            finally
            {
                objEvent.Dispose();
            }
        }
        /// <summary>
        /// AppSettingsReader.GetValue throws InvalidOperationException when the key is absent from
        /// appSettings, so callers get no default.
        /// </summary>
        public static String GetApplicationSetting(string Key)
        {
            string result;
            AppSettingsReader appReader = new AppSettingsReader();
            result = appReader.GetValue(Key, typeof(string)).ToString();
            return result;
        }
        public static void CheckSecurity()
        {
            // The permission object is created in the unrestricted state that the next line tests.
            SecurityPermission FilePermission = new SecurityPermission(PermissionState.Unrestricted);
            if (!FilePermission.IsUnrestricted())
                throw (new InvalidOperationException("Permission Asp.net modify Registry required."));
        }
        public static void RequestFileIOPermission()
        {
            FileIOPermission iPermission = new FileIOPermission(PermissionState.Unrestricted);
            iPermission.AllFiles = FileIOPermissionAccess.AllAccess;
            // Demand walks the call stack and throws SecurityException if any caller lacks full
            // access to all files.
            iPermission.Demand();
        }
        public static String GetEmbeddedResource(string filename)
        {
            Assembly assemble = Assembly.GetExecutingAssembly();
            // The name is prefixed "cyvatro.net.", so "help.txt" reads "cyvatro.net.help.txt". A
            // missing resource gives a null stream, and the StreamReader constructor then throws.
            Stream fileStream = assemble.GetManifestResourceStream("cyvatro.net." + filename);
            StreamReader reader =
                new StreamReader(fileStream);
            return reader.ReadToEnd();
        }
        /// <summary>
        /// Input that parses as an IP address after trimming gets a reverse lookup; other input
        /// gets a forward lookup of the untrimmed text. Either way the resolved host name is
        /// returned, or the input unchanged if the lookup throws.
        /// </summary>
        public static string DnsQuery(string HostOrIP)
        {
            System.Net.IPHostEntry hostEntry;
            string result;
            try
            {
                IPAddress hostip;
                if (IPAddress.TryParse(HostOrIP.Trim(), out hostip))
                {
                    System.Net.IPHostEntry hostEntryFromIP = Dns.GetHostByAddress(hostip);
                    hostEntry = hostEntryFromIP;
                }
                else
                {
                    System.Net.IPHostEntry hostEntryByName = Dns.GetHostByName(HostOrIP);
                    hostEntry = hostEntryByName;
                }
                String hostName = hostEntry.HostName;result = hostName;
            }
            catch
            {
                result = HostOrIP;
            }
            return result;
        }    

    }   


    
}
