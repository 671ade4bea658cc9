/*
 * Checks the internet search popup that the main page opens for a logged event. OpenFor seeds one
 * message row, one alarm history row and one event-log row for a fresh system. It then logs on,
 * picks that system, clicks its grid link and loads the popup page in the same session. Each test
 * reads the page held by the returned browser or posts that page's form. All tests share one site
 * and database, so each test passes its own id.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class SearchInternetTests
    {
        readonly Site site;

        public SearchInternetTests(Site site) { this.site = site; }

        /// <summary>Logs on, and opens the internet search from the main page's link of a message
        /// whose logged event is given.</summary>
        Browser OpenFor(int id, string os, string source = "Srv")
        {
            // Naming the system after the id keeps the rows that different tests seed apart in the
            // shared database.
            string system = "sys-inet-" + id;
            site.Execute("INSERT INTO WBMessages (SystemName, Priority, ObjectName, TimeStamp) VALUES (@s, '(new) warning', @s, @t)", ("@s", system), ("@t", DateTime.Now));
            site.Execute("INSERT INTO WBMesaAlarmMessageHist (MessageID, ObjectName, SystemID, SystemName, DateTime, State, Locked, address, type) "
                + "VALUES (@id, 'Disk', 'sid', @s, @t, 'active', 0, @s, 0)", ("@id", id), ("@s", system), ("@t", DateTime.Now));
            // The values go in column order with no column list; the tests below look for the
            // service pack, the message text, the source and the event number 2013 on the popup
            // page.
            site.Execute("INSERT INTO Eventlog VALUES (@id, @s, @os, 'SP1', 'The disk is full.', @src, 2013, 'checked', 4)", ("@id", id), ("@s", system), ("@os", os), ("@src", source));
            Browser browser = site.LogOn(1);
            browser.Get("WebFormMain.aspx");
            // The __EVENTTARGET field makes the page treat the post as a change of the drop-down,
            // so the grid is rebuilt for the chosen system.
            string html = browser.Post(("DropDownListSystems", system), ("__EVENTTARGET", "DropDownListSystems"));
            // Singleline lets the lazy match span lines, so it takes the first
            // LinkButtonDataGridMain postback after the system's own anchor; the group is that
            // control's name, and on no match it is empty and the check below fails.
            string link = Regex.Match(html, ">" + system + "</a>.*?__doPostBack\\(&#39;([^&]*LinkButtonDataGridMain)&#39;", RegexOptions.Singleline).Groups[1].Value;
            html = browser.Post(("__EVENTTARGET", link));
            // The link's postback only returns script that opens the popup, so the popup page has
            // to be fetched next with the same session cookie.
            Assert.Contains("window.open('FormSearchInternet.aspx'", html);
            browser.Get("FormSearchInternet.aspx");
            return browser;
        }

        [Fact]
        public void TheEventsFieldsAndTheThreeLookupsAreShown()
        {
            string html = OpenFor(9001, "Windows Server 2012").Html;
            Assert.Contains("value=\"SP1\"", html);
            Assert.Contains("The disk is full.", html);
            // The title pairs Windows Server 2008 with the event's Windows Server 2012 and the
            // field is red; the next test shows that an event on Windows Server 2008 R2 is left
            // unmarked.
            Assert.Matches("title=\"This system Windows Server 2008 has the error on Windows Server 2012\" style=\"color:Red;\"", html);
            Assert.Contains("<div id=\"DivMicrosoft\">Event 2013 of SrvKnown causes and their fixes.</div>", html);
            Assert.Contains("<a href=2013 target=\"_blank\">2013</a>", html);
            // The lazy match stops at the first closing div, so only the Google block is checked
            // for bold tags.
            string google = Regex.Match(html, "<div id=\"DivGoogle\">.*?</div>", RegexOptions.Singleline).Value;
            Assert.Matches("<div id=\"DivGoogle\"><p><a href=\"http://example.invalid/Srv[^\"]*\" target=\"blank\">#Link#Srv", google);
            Assert.DoesNotContain("<b>", google);
        }

        [Fact]
        public void AnEventOnTheDefaultSystemIsNotMarked()
        {
            string html = OpenFor(9002, "Windows Server 2008 R2").Html;
            string system = Regex.Match(html, "<input[^>]*TextBoxSystem[^>]*>").Value;
            Assert.Contains("value=\"sys-inet-9002\"", system);
            Assert.DoesNotContain("color:Red", system);
        }

        [Fact]
        public void TheAnswersSitesReplyForAnUnknownSourceIsShownAsText()
        {
            string html = OpenFor(9004, "Windows Server 2008", "no source").Html;
            Assert.Contains("<div id=\"DivInternet\">Unknown eventsource</div>", html);
        }

        [Fact]
        public void IgnoreStoresTheEventsIdentAndDateAndRefusesANonDate()
        {
            Browser browser = OpenFor(9003, "Windows Server 2008");
            browser.Post(("TextBoxIgnoreUntil", "not a date"), ("ButtonIgnore", "Ignore"));
            Assert.True(site.WaitForEvent("Error: Time format"));
            // The refused input must not leave a row with an empty ignore date.
            Assert.Empty(site.Execute("SELECT 1 FROM IgnoreInternetSearch WHERE IgnoreUntil IS NULL OR IgnoreUntil = ''"));
            browser.Post(("TextBoxIgnoreUntil", "2030-01-02"), ("ButtonIgnore", "Ignore"));
            // Execute joins columns with '|'; the ident joins the event's source and number as
            // Srv_2013, and the entered day comes back with a zero time and milliseconds.
            Assert.Contains("Srv_2013|2030-01-02 00:00:00.000", site.Execute("SELECT Ident, IgnoreUntil FROM IgnoreInternetSearch"));
        }
    }
}
