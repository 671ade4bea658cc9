/*
 * Checks that a session's start and end reach the event log, and that the real-time poll handler
 * holds its reply for about a minute and a half before answering.
 */
using System.Diagnostics;
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class SessionAndPollTests
    {
        readonly Site site;

        public SessionAndPollTests(Site site) { this.site = site; }

        [Fact]
        public void ASessionStartIsLoggedWithTheClientsAddressAndALoggedOnUsersEndWithTheUser()
        {
            Browser browser = site.LogOn(1);
            Assert.True(site.WaitForEvent("Client address: 127.0.0.1\n\nSession started from localhost"));
            browser.Get("WebFormGlobalSettings.aspx");
            browser.Post(("__EVENTTARGET", "UserControl1$LogoffOption"));
            Assert.True(site.WaitForEvent("Session ended for user "));
        }

        [Fact]
        public void ARealTimePollAnswersZeroAfterItsWait()
        {
            // The default HttpClient timeout of 100 seconds would end the request too early; this
            // client sends no session cookie.
            using var client = new HttpClient { BaseAddress = new Uri(Site.Url), Timeout = TimeSpan.FromSeconds(120) };
            var watch = Stopwatch.StartNew();
            string answer = client.GetStringAsync("HitRealTime.ashx").Result;
            Assert.Equal("{0}", answer);
            Assert.InRange(watch.Elapsed.TotalSeconds, 89, 100);
        }
    }
}
