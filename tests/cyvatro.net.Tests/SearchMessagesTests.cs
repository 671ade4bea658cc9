/*
 * Checks the message search page against EventType and AdminEvents rows that are seeded once per
 * run. Each test logs on afresh, opens the page and posts a search, mostly through Search, which
 * ticks CheckBoxSelectEVT and presses the search button. Each test then reads the LabelMessage
 * spans that Messages collects in page order. The seeded rows give fixed answers: six events over
 * three days on two systems serve the filters, and 55 admin changes serve paging.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class SearchMessagesTests
    {
        readonly Site site;
        /// <summary>
        /// xUnit builds a new instance for each test, so this static flag keeps the rows from being
        /// inserted more than once in a run; duplicates would break the exact result lists below.
        /// </summary>
        static bool seeded;

        public SearchMessagesTests(Site site)
        {
            this.site = site;
            if (seeded) return;
            seeded = true;
            // Six rows in all, one event per day for three days on each of the two systems; the
            // day-2 message holds "quota exceeded", the event id is 4000 plus the day, and evt-a
            // carries the note patched while evt-b carries watched.
            for (int day = 1; day <= 3; day++)
                foreach (string system in new[] { "evt-a", "evt-b" })
                    site.Execute("INSERT INTO EventType (TimeGenerated, SourceName, Message, EventId, SystemName, AdminNote) VALUES (@t, 'Disk', @m, @id, @s, @n)",
                        ("@t", new DateTime(2026, 3, day, 12, 0, 0)), ("@m", system + " day " + day + (day == 2 ? " quota exceeded" : " ok")),
                        ("@id", 4000 + day), ("@s", system), ("@n", system == "evt-a" ? "patched" : "watched"));
            // These 55 rows, one minute apart, hold messages change 0 to change 54, and no other
            // seeded message contains "change", so a search for that word pages as 50 and then 5.
            for (int i = 0; i < 55; i++)
                site.Execute("INSERT INTO AdminEvents (TimeGenerated, SourceName, Message, EventId, SystemName, Username) VALUES (@t, 'Admin', @m, 1, 'evt-admin', 'alice')",
                    ("@t", new DateTime(2026, 4, 1).AddMinutes(i)), ("@m", "change " + i));
        }

        /// <summary>
        /// The captured text stops at the first '&lt;', so a message holding markup comes back cut
        /// short.
        /// </summary>
        static string[] Messages(string html) =>
            Regex.Matches(html, "LabelMessage_\\d+\">([^<]*)<").Select(m => m.Groups[1].Value).ToArray();

        Browser Open()
        {
            Browser browser = site.LogOn(1);
            browser.Get("TWebFormSearchMessages.aspx");
            return browser;
        }

        /// <summary>
        /// The extra fields are applied last, so they override whatever the page's own form held
        /// for them.
        /// </summary>
        string Search(Browser browser, params (string, string)[] fields) =>
            browser.Post(fields.Concat(new[] { ("CheckBoxSelectEVT", "on"), ("ButtonSearch", "Search") }).ToArray());

        [Fact]
        public void ThePageOffersTheSystemsAndTheAdminNotes()
        {
            string html = Open().Html;
            Assert.Contains("<option value=\"evt-a\">evt-a</option>", html);
            Assert.Contains("<option value=\"evt-b\">evt-b</option>", html);
            Assert.Contains("<option value=\"watched\">watched</option>", html);
        }

        [Fact]
        public void ASearchBySystemReturnsItsEventsInTheChosenOrder()
        {
            string html = Search(Open(), ("DropDownListSystems", "evt-b"), ("DropDownListOrderBy", "DESC"));
            Assert.Equal(new[] { "evt-b day 3 ok", "evt-b day 2 quota exceeded", "evt-b day 1 ok" }, Messages(html));
        }

        [Fact]
        public void ASearchByTextReturnsTheEventsHoldingIt()
        {
            string html = Search(Open(), ("TextBoxMessageText", "quota"));
            // The list is sorted because the two systems' rows may come back in either order.
            Assert.Equal(new[] { "evt-a day 2 quota exceeded", "evt-b day 2 quota exceeded" }, Messages(html).OrderBy(m => m));
        }

        [Fact]
        public void AMessageEndingInALineBreakIsShownWithoutIt()
        {
            // This test alone inserts the row, under a system name that no other row uses, so the
            // text search below finds only this row.
            site.Execute("INSERT INTO EventType (TimeGenerated, SourceName, Message, EventId, SystemName, AdminNote) VALUES (@t, 'Disk', 'evt-br stopped<br/>', 4100, 'evt-br', 'watched')",
                ("@t", new DateTime(2026, 3, 5)));
            string html = Search(Open(), ("TextBoxMessageText", "evt-br"));
            // Messages stops at '<' and could not tell a trailing break apart, so the pattern
            // instead requires the closing span right after the text.
            Assert.Matches("LabelMessage_\\d+\">evt-br stopped</span>", html);
        }

        [Fact]
        public void ASearchByEventIdReturnsTheEventsWithIt()
        {
            Browser browser = Open();
            // The post skips Search, so the checkbox is sent only if the page renders it checked;
            // 4003 is the id of day 3 on both systems.
            string html = browser.Post(("TextBoxEventId", "4003"), ("ButtonSearch", "Search"));
            Assert.Equal(new[] { "evt-a day 3 ok", "evt-b day 3 ok" }, Messages(html).OrderBy(m => m));
        }

        [Fact]
        public void ASearchByDateRangeReturnsTheEventsWithinIt()
        {
            // The day-3 row at noon falls outside a range that ends on day 3, so only the day-2
            // row remains.
            string html = Search(Open(), ("DropDownListSystems", "evt-a"), ("TextBoxDateBegin", "2026-03-02"), ("TextBoxDateEnd", "2026-03-03"));
            Assert.Equal(new[] { "evt-a day 2 quota exceeded" }, Messages(html));
        }

        [Fact]
        public void PagingMovesThroughALongResult()
        {
            Browser browser = Open();
            // All 55 hits are admin rows, so the first page shows 50.
            string html = browser.Post(("TextBoxMessageText", "change"), ("ButtonSearch", "Search"));
            Assert.Equal(50, Messages(html).Length);
            Assert.Contains("Seite 1 von 2", html);
            // The match takes the first pager control of the grid, which this test expects to lead
            // to page 2.
            string pager = Regex.Match(html, "__doPostBack\\(&#39;(DataGridSearch\\$ctl\\d+\\$ctl01)&#39;").Groups[1].Value;
            html = browser.Post(("__EVENTTARGET", pager));
            Assert.Equal(5, Messages(html).Length);
            Assert.Contains("Seite 2 von 2", html);
        }

        [Fact]
        public void ExportSendsTheResultAsASpreadsheet()
        {
            Browser browser = Open();
            // Export works from the search kept in the session, so the search must run first; the
            // sheet then holds only evt-a rows.
            Search(browser, ("DropDownListSystems", "evt-a"));
            string sheet = browser.Post(("ButtonExport", "Export"));
            Assert.Equal("application/vnd.ms-excel", browser.ContentType);
            Assert.Matches("^attachment;filename=.*\\.xls$", browser.Disposition);
            Assert.Contains("evt-a day 2 quota exceeded", sheet);
            Assert.DoesNotContain("evt-b", sheet.Replace("evt-a", ""));
        }
    }
}
