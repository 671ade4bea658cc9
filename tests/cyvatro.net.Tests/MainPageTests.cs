/*
 * Checks the main message console: the system list with its status, expanding a system's messages,
 * sorting and paging them, and the view choices. It also checks locking, unlocking and
 * acknowledging, the system selectors, the ignored objects list, the wizard button and the
 * redirect of a new session. AddSystem seeds a system and its messages straight into the database;
 * the Regex helpers then read message ids, checkbox names and row prefixes from the HTML. Open
 * logs on and can move to a system's row, and each test then posts forms as the browser would.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class MainPageTests
    {
        readonly Site site;
        /// <summary>
        /// Shared by every test in the process and raised with Interlocked.Increment, so each
        /// seeded message gets its own id; the first is 101.
        /// </summary>
        static int nextId = 100;

        public MainPageTests(Site site) { this.site = site; }

        /// <summary>Adds a system to the console with its messages (object name, view type), and
        /// returns the messages' ids.</summary>
        int[] AddSystem(string system, string priority, params (string ObjectName, int Type)[] messages)
        {
            // The system name is also used as its object name, and that name is what the selectors
            // and row links show.
            site.Execute("INSERT INTO WBMessages (SystemName, Priority, ObjectName, TimeStamp) VALUES (@s, @p, @s, @t)",
                ("@s", system), ("@p", priority), ("@t", DateTime.Now));
            var ids = new List<int>();
            foreach (var (objectName, type) in messages)
            {
                // Type 0 is a current message and 1 an acknowledged one, as the acknowledge test
                // reads it back.
                int id = Interlocked.Increment(ref nextId);
                // Each message is timed id - 1000 minutes from now, so a larger id is newer: id
                // 101 is 899 minutes back and id 102 is 898.
                site.Execute("INSERT INTO WBMesaAlarmMessageHist (MessageID, ObjectName, SystemID, SystemName, DateTime, State, Locked, address, type) "
                    + "VALUES (@id, @o, 'sid', @s, @t, 'active', 0, @s, @type)",
                    ("@id", id), ("@o", objectName), ("@s", system), ("@t", DateTime.Now.AddMinutes(id - 1000)), ("@type", type));
                ids.Add(id);
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Returns the ids of the message labels in the order the page shows them.
        /// </summary>
        static string[] Shown(string html) =>
            Regex.Matches(html, "LabelDataGridMessageID[^>]*>(\\d+)<").Select(m => m.Groups[1].Value).ToArray();

        /// <summary>
        /// Finds the name of the checkbox whose row carries the given id. The lookahead stops the
        /// match from running past a later checkbox, so it cannot pair one row's checkbox with
        /// another row's id.
        /// </summary>
        static string Checkbox(string html, int id) =>
            Regex.Match(html, "name=\"([^\"]+CheckBoxDataGridMain)\"(?:(?!\\$CheckBoxDataGridMain).)*?LabelDataGridMessageID[^>]*>" + id + "<", RegexOptions.Singleline).Groups[1].Value;

        /// <summary>
        /// Returns the GridViewMaster$ctlNN prefix of the system's row, as its link button's
        /// __doPostBack names it; the detail grid's controls are named under that prefix.
        /// </summary>
        static string SystemRow(string html, string system) =>
            Regex.Match(html, "__doPostBack\\(&#39;(GridViewMaster\\$ctl\\d+)\\$LinkButtonSystemObjectName&#39;,&#39;&#39;\\)\">" + system + "<").Groups[1].Value;

        /// <summary>Logs on and opens the main page, at the page of the system's row where one
        /// is given.</summary>
        Browser Open(string system = null)
        {
            Browser browser = site.LogOn(1);
            browser.Get("WebFormMain.aspx");
            if (system != null)
                browser.Post(("DropDownListSystems", system), ("__EVENTTARGET", "DropDownListSystems"));
            return browser;
        }

        [Fact]
        public void ListsTheSystemsWithTheirStatusAndExpandsTheirMessagesNewestFirst()
        {
            // The third message has type 1, so the current view must leave it out.
            int[] ids = AddSystem("sys-list", "(new) critical", ("PROCESS.STATUS", 0), ("OS.UNAVAILABLE", 0), ("CPT.STATUS", 1));
            string html = Open("sys-list").Html;
            Assert.Matches("<img id=\"[^\"]*ImageStatus[^\"]*\" src=\"resources/st04.gif\" alt=\"\\(new\\) Critical\" />\\s*<span id=\"[^\"]*LabelMasterSystemName[^\"]*\">sys-list</span>", html);
            string[] shown = Shown(html);
            // ids[1] is one minute newer than ids[0], so newest first puts it ahead.
            Assert.True(Array.IndexOf(shown, ids[1].ToString()) < Array.IndexOf(shown, ids[0].ToString()));
            Assert.DoesNotContain(ids[2].ToString(), shown);
        }

        [Fact]
        public void SortingTheMessagesTurnsTheirOrderAndTheRowCountPagesThem()
        {
            int[] ids = AddSystem("sys-sort", "(new) warning", ("A", 0), ("B", 0), ("C", 0), ("D", 0), ("E", 0), ("F", 0));
            Browser browser = Open("sys-sort");
            string row = SystemRow(browser.Html, "sys-sort");
            // ctl01$ctl00 is the first header link of the system's detail grid. After one click
            // the six messages must come out oldest first, which is their insertion order.
            string html = browser.Post(("__EVENTTARGET", row + "$DataGridMain$ctl01$ctl00"));
            string[] shown = Shown(html).Where(id => ids.Contains(int.Parse(id))).ToArray();
            Assert.Equal(ids.Select(i => i.ToString()), shown);
            // Five rows per page out of six messages leave five on page 1 and make two pages.
            html = browser.Post(("DropDownListSelectRowcount", "5"), ("__EVENTTARGET", "DropDownListSelectRowcount"));
            Assert.Equal(5, Shown(html).Count(id => ids.Contains(int.Parse(id))));
            Assert.Contains("Page: 1 of 2", html);
        }

        [Fact]
        public void SortingByAcknowledgedLeavesOutTheClearedMessages()
        {
            int[] ids = AddSystem("sys-sort10", "(new) critical", ("A", 0), ("B", 0));
            // The second message is set to cleared, so the Acknowledged sort must drop it.
            site.Execute("UPDATE WBMesaAlarmMessageHist SET State = 'cleared' WHERE MessageID = @id", ("@id", ids[1]));
            Browser browser = Open("sys-sort10");
            string row = SystemRow(browser.Html, "sys-sort10");
            // The Acknowledged header's control number is read from the page instead of being
            // fixed.
            string link = Regex.Match(browser.Html, "__doPostBack\\(&#39;(" + Regex.Escape(row) + "\\$DataGridMain\\$ctl01\\$ctl\\d+)&#39;,&#39;&#39;\\)\">Acknowledged<").Groups[1].Value;
            string html = browser.Post(("__EVENTTARGET", link));
            Assert.Contains(ids[0].ToString(), Shown(html));
            Assert.DoesNotContain(ids[1].ToString(), Shown(html));
        }

        [Fact]
        public void TheViewChoicesShowTheAcknowledgedMessages()
        {
            int[] ids = AddSystem("sys-view", "acknowledged", ("A", 0), ("B", 1));
            Browser browser = Open("sys-view");
            // Both radio buttons share the "View" group, so the posted value selects the view and
            // the event target fires its postback.
            string html = browser.Post(("View", "RadioButtonSelectAcknowledged"), ("__EVENTTARGET", "RadioButtonSelectAcknowledged"));
            Assert.Contains(ids[1].ToString(), Shown(html));
            Assert.DoesNotContain(ids[0].ToString(), Shown(html));
            html = browser.Post(("View", "RadioButtonSelectCurrent"), ("__EVENTTARGET", "RadioButtonSelectCurrent"));
            Assert.Contains(ids[0].ToString(), Shown(html));
        }

        [Fact]
        public void LockLocksTheSelectedMessagesToTheUserAndUnlockFreesThem()
        {
            int[] ids = AddSystem("sys-lock", "(new) critical", ("A", 0), ("B", 0));
            Browser browser = Open("sys-lock");
            browser.Post((Checkbox(browser.Html, ids[0]), "on"), ("ButtonLock", "Lock"));
            string lockedBy = site.Execute("SELECT Locked, LockedBy FROM WBMesaAlarmMessageHist WHERE MessageID = @id", ("@id", ids[0])).Single();
            // Locked is 1 and LockedBy starts with the logged-on user; the other message must stay
            // at 0 with no owner.
            Assert.Matches("^1\\|lab\\\\user", lockedBy);
            Assert.Equal("0|", site.Execute("SELECT Locked, LockedBy FROM WBMesaAlarmMessageHist WHERE MessageID = @id", ("@id", ids[1])).Single());
            browser.Post((Checkbox(browser.Html, ids[0]), "on"), ("ButtonUnlock", "Unlock"));
            Assert.StartsWith("0|", site.Execute("SELECT Locked, LockedBy FROM WBMesaAlarmMessageHist WHERE MessageID = @id", ("@id", ids[0])).Single());
        }

        [Fact]
        public void AcknowledgeAcknowledgesTheSelectedMessages()
        {
            int[] ids = AddSystem("sys-ack", "(new) critical", ("PROCESS.STATUS", 0), ("PROCESS.STATUS", 0));
            Browser browser = Open("sys-ack");
            browser.Post((Checkbox(browser.Html, ids[0]), "on"), ("ButtonAcknowledge", "Acknowledge"));
            // After acknowledging, type is 1, and the operator and time are filled; the second
            // message with the same object name must stay at type 0.
            Assert.Matches("^1\\|lab\\\\user\\w+\\|\\d", site.Execute("SELECT type, AckOperator, AckTime FROM WBMesaAlarmMessageHist WHERE MessageID = @id", ("@id", ids[0])).Single());
            Assert.Equal("0", site.Execute("SELECT type FROM WBMesaAlarmMessageHist WHERE MessageID = @id", ("@id", ids[1])).Single());
        }

        [Fact]
        public void TheHeaderCheckBoxAcknowledgesAllCurrentMessages()
        {
            int[] ids = AddSystem("sys-all", "(new) critical", ("A", 0), ("B", 0));
            Browser browser = Open();
            // The header checkbox acknowledges across systems, so no type 0 row may remain in the
            // whole table afterwards.
            string html = browser.Post(("GridViewMaster$ctl01$HeaderCheckBox", "on"), ("ButtonAcknowledge", "Acknowledge"));
            Assert.Matches("alert\\('Acknowledged \\d+ lines.'\\)", html);
            Assert.Empty(site.Execute("SELECT 1 FROM WBMesaAlarmMessageHist WHERE type = 0"));
        }

        [Fact]
        public void WithNothingSelectedLockAndAcknowledgeChangeNothing()
        {
            int[] ids = AddSystem("sys-none", "(new) critical", ("PROCESS.STATUS", 0));
            Browser browser = Open("sys-none");
            browser.Post(("ButtonLock", "Lock"));
            browser.Post(("ButtonAcknowledge", "Acknowledge"));
            // Locked 0, type 0 and an empty AckOperator show that both buttons did nothing without
            // a selection.
            Assert.Equal("0|0|", site.Execute("SELECT Locked, type, AckOperator FROM WBMesaAlarmMessageHist WHERE MessageID = @id", ("@id", ids[0])).Single());
        }

        [Fact]
        public void UpdateNowReadsTheMessagesAgain()
        {
            // The page is loaded before the system is added, so the HTML it keeps cannot list the
            // new message until Update now reads the data again.
            Browser browser = Open();
            int[] ids = AddSystem("sys-update", "(new) normal", ("A", 0));
            Assert.DoesNotContain(ids[0].ToString(), Shown(browser.Html));
            string html = browser.Post(("ButtonUpdateNow", "Update now"));
            Assert.Contains(ids[0].ToString(), Shown(html));
        }

        [Fact]
        public void TheSystemSelectorsJumpToOrOpenTheSystem()
        {
            AddSystem("sys-jump", "(new) normal", ("A", 0));
            Browser browser = Open();
            string html = browser.Post(("DropDownListSystems", "sys-jump"), ("__EVENTTARGET", "DropDownListSystems"));
            Assert.NotEqual("", SystemRow(html, "sys-jump"));
            // The quick selector lists systems from WBAlias; INSERT OR IGNORE skips the row when
            // it would break the table's uniqueness rules.
            site.Execute("INSERT OR IGNORE INTO WBAlias (SystemName) VALUES ('sys-jump')");
            html = browser.Get("WebFormMain.aspx");
            html = browser.Post(("DropDownListQuickSystemSelector", "sys-jump"), ("__EVENTTARGET", "DropDownListQuickSystemSelector"));
            // A system picked in the quick selector opens in a pop-up window, by a script rather
            // than a redirect.
            Assert.Contains("window.open('PopUp.aspx'", html);
        }

        [Fact]
        public void ShowIgnoredListsTheIgnoredObjects()
        {
            site.Execute("INSERT INTO IgnoredObjects (SystemName, ObjectID) VALUES ('sys-quiet', 'disk-d')");
            Browser browser = Open();
            // An image button posts the click position as name.x and name.y, so any values stand
            // for a click.
            string html = browser.Post(("ImageButtonShowIgnored.x", "1"), ("ImageButtonShowIgnored.y", "1"));
            Assert.Contains("<tr><td>sys-quiet(disk-d)</td></tr>", html);
        }

        [Fact]
        public void TheWizardButtonOpensTheWizard()
        {
            Browser browser = Open();
            browser.Post(("ImageButtonWizard.x", "1"), ("ImageButtonWizard.y", "1"));
            Assert.EndsWith("/WebFormWizard.aspx", browser.Location.AbsolutePath);
        }

        [Fact]
        public void ANewSessionIsSentToTheLogin()
        {
            var browser = new Browser();
            // A browser without a session is sent from the main page to the login page.
            browser.Get("WebFormMain.aspx");
            Assert.EndsWith("/login.aspx", browser.Location.AbsolutePath);
        }
    }
}
