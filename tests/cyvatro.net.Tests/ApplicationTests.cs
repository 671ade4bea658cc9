/*
 * Checks the web application's life cycle against the shared Site fixture: the entries logged at
 * start-up, the error page and what the event log keeps of a failing request, the message cleanup,
 * and restarts caused by changes to web.config. Tests that restart the site go through Restart. It
 * counts how often the start-up entry is in the log, applies the change, then polls login.aspx
 * until the page answers and a newer start-up entry has appeared. Every class in the "Site"
 * collection shares one fixture, so a test that rewrites web.config restores it in a finally
 * block.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class ApplicationTests
    {
        readonly Site site;

        public ApplicationTests(Site site) { this.site = site; }

        [Fact]
        public void ApplicationStartCompletesWithTheRealTimeFallback()
        {
            // The log is read only once the cleanup's start event has been seen, so the start-up
            // entries checked below are expected to be in it already.
            Assert.True(site.WaitForEvent("The message cleanup is started."));
            string log = site.EventLog();
            Assert.Contains("The application settings are loaded.", log);
            Assert.Contains("InstanceID: 111", log);
            // Carriage returns are stripped so that the two-line label matches whether the page
            // uses CRLF or LF line breaks.
            Assert.Contains("cyvatro.net\nHitWaitBox monitoring console", new Browser().Get("login.aspx").Replace("\r", ""));
        }

        [Fact]
        public void ExceptionInARequestShowsTheErrorPageWithItsMessageAndLogsNoFormValue()
        {
            var browser = new Browser();
            string html = browser.Get("nothing.aspx");
            // The label shows the exception message with its apostrophes HTML-encoded as &#39;.
            Assert.Contains("<span id=\"LabelException\">Error Message: The file &#39;/nothing.aspx&#39; does not exist.</span>", html);
            Assert.Contains("id=\"ButtonRestart\"", html);
            Assert.True(site.WaitForEvent("Error: The file '/nothing.aspx' does not exist."));
            // Posting back a password field must log the field's name but not the value typed into
            // it.
            browser.Post(("TextBoxPassword", "pw-of-the-form"));
            Assert.True(site.WaitForEvent("TextBoxPassword"));
            Assert.DoesNotContain("pw-of-the-form", site.EventLog());
        }

        [Fact]
        public void CleanupPurgesMessagesAndHistoryOlderThanTheirAgeSettings()
        {
            // Of the rows named 'old' and 'new' in both tables, only 'new' may remain once the
            // cleanup has logged its settings.
            Assert.True(site.WaitForEvent("message history age limit in days: -90"));
            Assert.Equal(new[] { "new" }, site.Execute("SELECT SystemName FROM WBMessages WHERE SystemName IN ('old', 'new')"));
            Assert.Equal(new[] { "new" }, site.Execute("SELECT SystemName FROM WBMesaAlarmMessageHist WHERE SystemName IN ('old', 'new')"));
        }

        [Fact]
        public void ACleanupCycleThatFailsIsLoggedAndTheSiteGoesOn()
        {
            string config = Path.Combine(Site.Root, "web", "web.config");
            string original = File.ReadAllText(config);
            try
            {
                // Swapping the numeric age for text makes each cleanup cycle fail, and the login
                // page must still be served while that happens.
                Restart(() => File.WriteAllText(config, original.Replace("key=\"MaxMessageAgeDays\" value=\"30\"", "key=\"MaxMessageAgeDays\" value=\"thirty\"")));
                Assert.True(site.WaitForEvent("A message cleanup cycle failed: "));
                Assert.Contains("id=\"ButtonLogon\"", new Browser().Get("login.aspx"));
            }
            finally
            {
                // Restoring the text goes through Restart too, so that later tests find the
                // application running with the original settings.
                Restart(() => File.WriteAllText(config, original));
            }
        }

        [Fact]
        public void AfterARestartTheSiteAnswersAndAUserLogsOnToTheMessages()
        {
            // The message is inserted before the restart, so the main page can only list it if the
            // data outlives the restart.
            site.Execute("INSERT INTO WBMessages (SystemName, Priority, ObjectName, TimeStamp) VALUES ('sys-restart', 'critical', 'sys-restart', @t)",
                ("@t", DateTime.Now));
            // Touching the file's write time restarts the ASP.NET application without changing any
            // setting.
            Restart(() => File.SetLastWriteTimeUtc(Path.Combine(Site.Root, "web", "web.config"), DateTime.UtcNow));
            Browser browser = site.LogOn(1);
            Assert.Contains(">sys-restart<", browser.Get("WebFormMain.aspx"));
        }

        /// <summary>Makes the change to web.config and waits until the application has started
        /// again and answers.</summary>
        void Restart(Action change)
        {
            const string started = "The application settings are loaded.";
            // Waits for at least one start before counting, so the count taken next is a real
            // baseline.
            Assert.True(site.WaitForEvent(started));
            int starts = Regex.Matches(site.EventLog(), started).Count;
            change();
            // A request that reaches the application while it unloads is never answered, so each
            // try gives up after a few seconds.
            using var client = new HttpClient { BaseAddress = new Uri(Site.Url), Timeout = TimeSpan.FromSeconds(5) };
            bool answered = false;
            // Stops after 100 tries, or sooner once a try has answered with success and the log
            // holds more start-up entries than before the change.
            for (int i = 0; i < 100 && !(answered && Regex.Matches(site.EventLog(), started).Count > starts); i++)
            {
                try
                {
                    // A refused connection or a timeout faults the task, and Result throws it
                    // wrapped in an AggregateException.
                    answered = client.GetAsync("login.aspx").Result.IsSuccessStatusCode;
                }
                catch (AggregateException)
                {
                    answered = false;
                }
                Thread.Sleep(200);
            }
        }
    }
}
