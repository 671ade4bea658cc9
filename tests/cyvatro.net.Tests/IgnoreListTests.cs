/*
 * Checks the ignore list page: inserting, editing and deleting entries, refusing a delete with an
 * empty filter text box, and moving to the page that holds the entry chosen in the drop-down. Rows
 * are seeded straight into IgnoreMessages, and the results are read back from the table and from
 * the returned HTML.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class IgnoreListTests
    {
        readonly Site site;

        public IgnoreListTests(Site site) { this.site = site; }

        /// <summary>
        /// An entry counts as selected when its row is bold and the checkbox in front of its label
        /// is checked. The text is escaped so that characters such as ':' match literally.
        /// </summary>
        static bool Selected(string html, string text) =>
            Regex.IsMatch(html, "<tr style=\"font-weight:bold;\">\\s*<td>\\s*<input[^>]*checked=\"checked\"[^>]*/>\\s*</td><td>\\s*<span id=\"[^\"]*LabelMessageText[^\"]*\">" + Regex.Escape(text) + "</span>");

        /// <summary>
        /// Logs on with the account LogOn(1) gives, which the tests use as the editor, and opens
        /// the ignore list.
        /// </summary>
        Browser OpenAsEditor()
        {
            Browser browser = site.LogOn(1);
            browser.Get("WebFormIgnoredMessages.aspx");
            return browser;
        }

        [Fact]
        public void InsertOnPageTwoWithAnotherEntrySelectedListsTheNewEntryAndSelectsIt()
        {
            // Sixteen entries give the list more than one page, as the page-count check in
            // PickingAnEntryOfPageTwoShowsPageTwoWithItSelected relies on.
            for (int i = 0; i < 16; i++)
                site.Execute("INSERT INTO IgnoreMessages (LogEntry, IgnoreUntil) VALUES (@e, '2029-05-01 00:00:00.000')", ("@e", "Insert entry " + i));
            Browser browser = OpenAsEditor();
            // Choosing an entry in the drop-down posts back with the list itself as __EVENTTARGET,
            // as its auto postback would.
            browser.Post(("DropDownListIgnoreList", "Insert entry 15"), ("__EVENTTARGET", "DropDownListIgnoreList"));
            string html = browser.Post(("TextBoxFilter", "Disk C: nearly full"), ("TextBoxIgnoreUntil", "2030-01-31"), ("ButtonInsertFilter", "Insert"));
            // A date entered without a time is stored at midnight, as "2030-01-31 00:00:00.000".
            Assert.Equal(new[] { "2030-01-31 00:00:00.000" }, site.Execute("SELECT IgnoreUntil FROM IgnoreMessages WHERE LogEntry = 'Disk C: nearly full'"));
            Assert.True(Selected(html, "Disk C: nearly full"));
            Assert.Contains("value=\"Disk C: nearly full\" size=\"60\" name=\"TextBoxFilter\"", html);
        }

        [Fact]
        public void EditChangesTheSelectedEntrysTextAndDate()
        {
            site.Execute("INSERT INTO IgnoreMessages (LogEntry, IgnoreUntil) VALUES ('Backup late', '2029-05-01 00:00:00.000')");
            Browser browser = OpenAsEditor();
            browser.Post(("DropDownListIgnoreList", "Backup late"), ("__EVENTTARGET", "DropDownListIgnoreList"));
            browser.Post(("TextBoxFilter", "Backup very late"), ("TextBoxIgnoreUntil", "2031-02-03"), ("ButtonEditFilter", "Edit"));
            Assert.Empty(site.Execute("SELECT 1 FROM IgnoreMessages WHERE LogEntry = 'Backup late'"));
            Assert.Equal(new[] { "2031-02-03 00:00:00.000" }, site.Execute("SELECT IgnoreUntil FROM IgnoreMessages WHERE LogEntry = 'Backup very late'"));
        }

        [Fact]
        public void DeleteRemovesTheSelectedEntry()
        {
            site.Execute("INSERT INTO IgnoreMessages (LogEntry, IgnoreUntil) VALUES ('Printer offline', '2029-05-01 00:00:00.000')");
            Browser browser = OpenAsEditor();
            string html = browser.Post(("DropDownListIgnoreList", "Printer offline"), ("__EVENTTARGET", "DropDownListIgnoreList"));
            // The delete button carries a confirm script; no script runs here, so the delete
            // posted next goes through without that prompt.
            Assert.Contains("return confirm(", html);
            browser.Post(("ButtonDeleteFilter", "Delete"));
            Assert.Empty(site.Execute("SELECT 1 FROM IgnoreMessages WHERE LogEntry = 'Printer offline'"));
        }

        [Fact]
        public void DeleteWithAnEmptyTextBoxChangesNothing()
        {
            site.Execute("INSERT INTO IgnoreMessages (LogEntry, IgnoreUntil) VALUES ('Fan speed low', '2029-05-01 00:00:00.000')");
            Browser browser = OpenAsEditor();
            browser.Post(("DropDownListIgnoreList", "Fan speed low"), ("__EVENTTARGET", "DropDownListIgnoreList"));
            // Deleting with an empty filter answers with an alert, and the row stays.
            string html = browser.Post(("TextBoxFilter", ""), ("ButtonDeleteFilter", "Delete"));
            Assert.Contains("alert('Please specify a value in the Filter text box')", html);
            Assert.Single(site.Execute("SELECT 1 FROM IgnoreMessages WHERE LogEntry = 'Fan speed low'"));
        }

        [Fact]
        public void PickingAnEntryOfPageTwoShowsPageTwoWithItSelected()
        {
            for (int i = 0; i < 16; i++)
                site.Execute("INSERT INTO IgnoreMessages (LogEntry, IgnoreUntil) VALUES (@e, '2029-05-01 00:00:00.000')", ("@e", "Paging entry " + i));
            Browser browser = OpenAsEditor();
            string html = browser.Post(("DropDownListIgnoreList", "Paging entry 15"), ("__EVENTTARGET", "DropDownListIgnoreList"));
            // Any page from 2 to 9 is accepted, since the page size is not fixed by the test.
            Assert.Matches("Page [2-9] of [2-9]", html);
            Assert.True(Selected(html, "Paging entry 15"));
            Assert.Contains("value=\"Paging entry 15\" size=\"60\" name=\"TextBoxFilter\"", html);
        }
    }
}
