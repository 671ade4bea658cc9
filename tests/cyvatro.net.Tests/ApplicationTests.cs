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
            Assert.True(site.WaitForEvent("The message cleanup is started."));
            string log = site.EventLog();
            Assert.Contains("The application settings are loaded.", log);
            Assert.Contains("InstanceID: 111", log);
            Assert.Contains("cyvatro.net\nHitWaitBox monitoring console", new Browser().Get("login.aspx").Replace("\r", ""));
        }

        [Fact]
        public void ExceptionInARequestShowsTheErrorPageWithItsMessage()
        {
            string html = new Browser().Get("nothing.aspx");
            Assert.Contains("<span id=\"LabelException\">Error Message: The file '/nothing.aspx' does not exist.</span>", html);
            Assert.Contains("id=\"ButtonRestart\"", html);
            Assert.True(site.WaitForEvent("Error: The file '/nothing.aspx' does not exist."));
        }

        [Fact]
        public void CleanupPurgesMessagesAndHistoryOlderThanTheirAgeSettings()
        {
            Assert.True(site.WaitForEvent("message history age limit in days: -90"));
            Assert.Equal(new[] { "new" }, site.Execute("SELECT SystemName FROM WBMessages WHERE SystemName IN ('old', 'new')"));
            Assert.Equal(new[] { "new" }, site.Execute("SELECT SystemName FROM WBMesaAlarmMessageHist WHERE SystemName IN ('old', 'new')"));
        }

        [Fact]
        public void AfterARestartTheSiteAnswersAndAUserLogsOnToTheMessages()
        {
            const string started = "The application settings are loaded.";
            Assert.True(site.WaitForEvent(started));
            int starts = Regex.Matches(site.EventLog(), started).Count;
            site.Execute("INSERT INTO WBMessages (SystemName, Priority, ObjectName, TimeStamp) VALUES ('sys-restart', 'critical', 'sys-restart', @t)",
                ("@t", DateTime.Now));
            File.SetLastWriteTimeUtc(Path.Combine(Site.Root, "web", "web.config"), DateTime.UtcNow);
            for (int i = 0; i < 100 && Regex.Matches(site.EventLog(), started).Count == starts; i++)
            {
                new Browser().Get("login.aspx");
                Thread.Sleep(200);
            }
            Browser browser = site.LogOn(1);
            Assert.Contains(">sys-restart<", browser.Get("WebFormMain.aspx"));
        }
    }
}
