/*
 * Checks the global settings form: reading it, storing a valid update, refusing a value that a
 * validator rejects, the Back button, and sending away a user without edit rights. Results are
 * checked in the GlobalSettings table through the fixture's Execute.
 */
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class GlobalSettingsTests
    {
        readonly Site site;

        public GlobalSettingsTests(Site site) { this.site = site; }

        [Fact]
        public void AnEditorSeesTheSettingsAndUpdatesThemWithThePasswordEncrypted()
        {
            Browser browser = site.LogOn(1);
            string html = browser.Get("WebFormGlobalSettings.aspx");
            Assert.Contains("HitWaitBox (BETA) 1.0", html);
            Assert.Contains("value=\"127.0.0.1\" name=\"TextBoxTimeServer\"", html);
            browser.Post(("TextBoxScanInterval", "600"), ("TextBoxScanTimeout", "20"), ("TextBoxFirewall", "rule"),
                ("TextBoxFirewallPort", "8080"), ("TextBoxHttpThreshold", "5"), ("TextBoxDSThreshold", "80"),
                ("TextBoxTimeServer", "time.lab"), ("TextBoxPassword", "Secret1"), ("ButtonUpdate", "Update"));
            // Execute gives each row as its columns joined by '|', so the last field here is the
            // stored password column.
            string row = site.Execute("SELECT sdbScanIntervalSec, sdbFirewallRuleName, sdbTimeServer, sdbForceUserPasswordToBlock FROM GlobalSettings").Single();
            Assert.StartsWith("600|rule|time.lab|", row);
            // The password column must be filled, yet must not hold the typed text.
            Assert.DoesNotContain("Secret1", row);
            Assert.True(row.Split('|')[3].Length > 0);
        }

        [Fact]
        public void AnEntryThatAValidatorRefusesIsNotStored()
        {
            Browser browser = site.LogOn(1);
            browser.Get("WebFormGlobalSettings.aspx");
            // A scan interval of 0 is refused, so the time server posted with it must not be
            // stored either.
            string html = browser.Post(("TextBoxScanInterval", "0"), ("TextBoxTimeServer", "refused.lab"), ("ButtonUpdate", "Update"));
            Assert.Contains("The scan interval is 1 to 86400 seconds", html);
            Assert.Empty(site.Execute("SELECT 1 FROM GlobalSettings WHERE sdbTimeServer = 'refused.lab' OR sdbScanIntervalSec = 0"));
        }

        [Fact]
        public void BackGoesToTheIgnoreList()
        {
            Browser browser = site.LogOn(1);
            browser.Get("WebFormGlobalSettings.aspx");
            browser.Post(("ButtonBack", "Back"));
            Assert.EndsWith("/WebFormIgnoredMessages.aspx", browser.Location.AbsolutePath);
        }

        [Fact]
        public void AUserWithoutEditRightsIsSentAway()
        {
            Browser browser = site.LogOn(2);
            string html = browser.Get("WebFormGlobalSettings.aspx");
            Assert.DoesNotContain("TextBoxTimeServer", html);
            // LogOn(2) gives an account without edit rights, which is redirected to the login
            // page.
            Assert.EndsWith("/login.aspx", browser.Location.AbsolutePath);
        }
    }
}
