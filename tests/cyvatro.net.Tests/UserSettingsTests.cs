/*
 * Drives the user settings page, where a user gets a role plus a set of modules or a set of
 * systems. Rows are seeded and read back through Site.Execute. Each step posts the page's form
 * back with one button press or list change, so the list contents build up across posts in one
 * session. Options reads a list box's option texts for the checks, and a level-2 user is
 * redirected to the permissions page instead of the settings page.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class UserSettingsTests
    {
        readonly Site site;

        public UserSettingsTests(Site site) { this.site = site; }

        /// <summary>
        /// Returns the option texts in page order, or an empty array when the named list box is not
        /// on the page.
        /// </summary>
        static string[] Options(string html, string listBox) =>
            Regex.Matches(Regex.Match(html, "<select[^>]*name=\"" + listBox + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value,
                "<option[^>]*>([^<]*)</option>").Select(m => m.Groups[1].Value).ToArray();

        Browser Open()
        {
            // Level 1 may open this page; the last test shows that level 2 may not.
            Browser browser = site.LogOn(1);
            browser.Get("WebFormUserSettings.aspx");
            return browser;
        }

        /// <summary>Inserts a setting for the user through the form, based on modules.</summary>
        static string InsertByModules(Browser browser, string user, params string[] modules)
        {
            // The radio button posts back when changed, so __EVENTTARGET names it and the page
            // switches to the module lists.
            browser.Post(("Based", "RadioButtonSelectBasedOnModule"), ("__EVENTTARGET", "RadioButtonSelectBasedOnModule"));
            // One post per module, each moving only the module selected in that post into the
            // chosen list.
            foreach (string module in modules) browser.Post(("ListBoxModules", module), ("ButtonAddOne", ">"));
            return browser.Post(("TextBoxUsername", user), ("DropDownListUserrole", "Viewer"), ("ButtonInsertUserSettings", "Insert"));
        }

        [Fact]
        public void ASettingBasedOnModulesIsInsertedAndListed()
        {
            string html = InsertByModules(Open(), "mod-user", "Ping", "DFS");
            // The comma lists in each column are sorted before comparing, so the stored module
            // order does not matter; a module-based row stores Custom 2, and the role lands in
            // SystemSetting.
            Assert.Equal(new[] { "DFS,Ping|Viewer|2" }, site.Execute("SELECT ModuleSetting, SystemSetting, Custom FROM UserSettings WHERE Username = 'mod-user'")
                .Select(r => string.Join("|", r.Split('|').Select(v => string.Join(",", v.Split(',').OrderBy(x => x))))));
            Assert.Contains("<option value=\"mod-user\">mod-user</option>", html);
        }

        [Fact]
        public void ASettingBasedOnSystemsIsInsertedAndListed()
        {
            // OR IGNORE lets this test and the move test add the same hosts in either order.
            site.Execute("INSERT OR IGNORE INTO Server (System) VALUES ('host-1'), ('host-2')");
            Browser browser = Open();
            browser.Post(("Based", "RadioButtonSelectBasedOnSystem"), ("__EVENTTARGET", "RadioButtonSelectBasedOnSystem"));
            browser.Post(("ListBoxServers", "host-2"), ("ButtonAddOneSystem", ">"));
            browser.Post(("TextBoxUsername", "sys-user"), ("DropDownListUserrole", "Overview"), ("ButtonInsertUserSettings", "Insert"));
            // A system-based row keeps the chosen host in ModuleSetting and stores Custom 1.
            Assert.Equal(new[] { "host-2|Overview|1" }, site.Execute("SELECT ModuleSetting, SystemSetting, Custom FROM UserSettings WHERE Username = 'sys-user'"));
        }

        [Fact]
        public void SelectingAUserFillsTheFormAndTheListBoxes()
        {
            site.Execute("INSERT INTO UserSettings (ModuleSetting, Username, SystemSetting, Custom) VALUES ('Cluster,TNSPing', 'pick-user', 'Overview', '2')");
            Browser browser = Open();
            string html = browser.Post(("DropDownListUser", "pick-user"), ("__EVENTTARGET", "DropDownListUser"));
            // With the name attribute removed, the value attribute and the id attribute can be
            // matched side by side.
            Assert.Contains("value=\"pick-user\" id=\"TextBoxUsername\"", html.Replace("name=\"TextBoxUsername\" ", ""));
            Assert.Contains("<option selected=\"selected\" value=\"Overview\">Overview</option>", html);
            // The stored comma list is split into one option per module, in stored order.
            Assert.Equal(new[] { "Cluster", "TNSPing" }, Options(html, "ListBoxSelectedModules"));
            Assert.DoesNotContain("Cluster", Options(html, "ListBoxModules"));
        }

        [Fact]
        public void EditChangesTheSelectedRow()
        {
            site.Execute("INSERT INTO UserSettings (ModuleSetting, Username, SystemSetting, Custom) VALUES ('Ping', 'edit-user', 'Viewer', '2')");
            Browser browser = Open();
            browser.Post(("DropDownListUser", "edit-user"), ("__EVENTTARGET", "DropDownListUser"));
            browser.Post(("ListBoxModules", "DFS"), ("ButtonAddOne", ">"));
            browser.Post(("TextBoxUsername", "edited-user"), ("DropDownListUserrole", "Administrator"), ("ButtonEditUserSettings", "Edit"));
            // Edit renames the row rather than adding one, so the old name must be gone.
            Assert.Empty(site.Execute("SELECT 1 FROM UserSettings WHERE Username = 'edit-user'"));
            // DFS is added to the existing Ping, and the role is replaced by Administrator.
            Assert.Equal(new[] { "DFS,Ping|Administrator" }, site.Execute("SELECT ModuleSetting, SystemSetting FROM UserSettings WHERE Username = 'edited-user'"));
        }

        [Fact]
        public void DeleteRemovesTheSelectedRow()
        {
            site.Execute("INSERT INTO UserSettings (ModuleSetting, Username, SystemSetting, Custom) VALUES ('Ping', 'gone-user', 'Viewer', '2')");
            Browser browser = Open();
            string html = browser.Post(("DropDownListUser", "gone-user"), ("__EVENTTARGET", "DropDownListUser"));
            // The confirm runs only in a real browser; Post runs no script, so the delete below
            // goes through directly.
            Assert.Contains("return confirm(&#39;Are you sure to delete the settings?&#39;)", html);
            browser.Post(("ButtonDeleteUserSettings", "Delete"));
            Assert.Empty(site.Execute("SELECT 1 FROM UserSettings WHERE Username = 'gone-user'"));
        }

        [Fact]
        public void TheMoveButtonsMoveAllOrOneItemAndKeepWhatTheOtherListHeld()
        {
            site.Execute("INSERT OR IGNORE INTO Server (System) VALUES ('host-1'), ('host-2')");
            site.Execute("INSERT INTO UserSettings (ModuleSetting, Username, SystemSetting, Custom) VALUES ('Ping', 'move-user', 'Viewer', '2'), ('host-1', 'move-sys-user', 'Viewer', '1')");
            Browser browser = Open();
            // The same steps run first for the module lists and then for the system lists, each
            // with its own buttons and a seeded user that holds one entry.
            foreach (var (user, from, to, addAll, removeOne, removeAll) in new[] {
                ("move-user", "ListBoxModules", "ListBoxSelectedModules", "ButtonAddAll", "ButtonRemoveOne", "ButtonRemoveAll"),
                ("move-sys-user", "ListBoxServers", "ListBoxSelectedServers", "ButtonAddAllSystems", "ButtonRemoveOneServer", "ButtonRemoveAllSystems") })
            {
                string html = browser.Post(("DropDownListUser", user), ("__EVENTTARGET", "DropDownListUser"));
                // The union of both lists, sorted, is what every move must keep.
                string[] all = Options(html, from).Concat(Options(html, to)).OrderBy(x => x).ToArray();
                Assert.NotEmpty(Options(html, to));
                html = browser.Post((addAll, ">>"));
                Assert.Empty(Options(html, from));
                Assert.Equal(all, Options(html, to).OrderBy(x => x));
                string item = Options(html, to).Last();
                // The option's text is posted as its value, which holds only while option text and
                // value match.
                html = browser.Post((to, item), (removeOne, "<"));
                Assert.Equal(new[] { item }, Options(html, from));
                Assert.DoesNotContain(item, Options(html, to));
                html = browser.Post((removeAll, "<<"));
                Assert.Empty(Options(html, to));
                Assert.Equal(all, Options(html, from).OrderBy(x => x));
            }
        }

        [Fact]
        public void AUserWhoIsNotAnAdministratorIsSentAway()
        {
            Browser browser = site.LogOn(2);
            browser.Get("WebFormUserSettings.aspx");
            // Redirects are followed, so Location holds the final page reached after the
            // permission check.
            Assert.Equal("/HitWaitBox/WebForm_Insufficient_Permissions.aspx", browser.Location.AbsolutePath);
        }
    }
}
