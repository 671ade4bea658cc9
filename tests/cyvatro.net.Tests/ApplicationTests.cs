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
    }
}
