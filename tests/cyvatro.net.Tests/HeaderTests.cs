/*
 * Drives the header user control's menu through postbacks: one menu entry leads to the ignore
 * list, and log off ends the session, so that later requests are sent to the login page.
 */
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class HeaderTests
    {
        readonly Site site;

        public HeaderTests(Site site) { this.site = site; }

        [Fact]
        public void AMenuEntryLandsOnItsPageAndLogOffEndsTheSession()
        {
            Browser browser = site.LogOn(1);
            browser.Get("WebFormGlobalSettings.aspx");
            // Posting the link's control name as __EVENTTARGET does what a click on the menu link
            // does through __doPostBack.
            string html = browser.Post(("__EVENTTARGET", "UserControl1$IgnoreListOption"));
            Assert.EndsWith("/WebFormIgnoredMessages.aspx", browser.Location.AbsolutePath);
            Assert.Contains("HitWaitBox (BETA) 1.0", html);
            html = browser.Post(("__EVENTTARGET", "UserControl1$LogoffOption"));
            // Log off answers with a script rather than a redirect, so the test requests
            // default.aspx itself, as the browser would.
            Assert.Contains("top.location.href='default.aspx'", html);
            browser.Get("default.aspx");
            Assert.EndsWith("/login.aspx", browser.Location.AbsolutePath);
            browser.Get("WebFormIgnoredMessages.aspx");
            Assert.EndsWith("/login.aspx", browser.Location.AbsolutePath);
        }
    }
}
