/*
 * Checks the login form: the labels it shows, a good logon with its log entry, and refusals for an
 * empty username, a wrong password and an account without a user profile.
 */
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class LoginTests
    {
        readonly Site site;

        public LoginTests(Site site) { this.site = site; }

        [Fact]
        public void AUserWithAProfileLandsOnTheMainPageAndIsLogged()
        {
            Browser browser = site.LogOn(1);
            Assert.EndsWith("/WebFormMain.aspx", browser.Location.AbsolutePath);
            // The event log must name the user who logged on, starting with the LAB domain.
            Assert.Contains("The User 'LAB\\", site.EventLog());
        }

        [Fact]
        public void TheFormShowsTheCompanyAndApplicationNames()
        {
            string html = new Browser().Get("login.aspx");
            Assert.Contains("<span id=\"LabelBottom\">cyvatro.net\nHitWaitBox monitoring console</span>", html.Replace("\r", ""));
            Assert.Contains("id=\"ButtonLogon\"", html);
        }

        [Fact]
        public void AnEmptyUsernameShowsTheValidatorAndLogsNobodyOn()
        {
            var browser = new Browser();
            browser.Get("login.aspx");
            // An empty username is stopped by the validator before any credential check, so no
            // credentials alert is shown.
            string html = browser.Post(("TextBoxDomain", "LAB"), ("TextBoxUsername", ""), ("TextBoxPassword", "pw"), ("ButtonLogon", "Log on"));
            Assert.Contains("Enter your username</span>", html);
            Assert.DoesNotContain("Invalid credentials", html);
            Assert.EndsWith("/login.aspx", browser.Location.AbsolutePath);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            // The account gets a profile, so only the wrong password can be the reason for the
            // refusal.
            site.AddUser("LAB\\carol", "right", 1);
            var browser = new Browser();
            browser.Get("login.aspx");
            string html = browser.Post(("TextBoxDomain", "LAB"), ("TextBoxUsername", "carol"), ("TextBoxPassword", "wrong"), ("ButtonLogon", "Log on"));
            Assert.Contains("alert('Invalid credentials')", html);
            Assert.EndsWith("/login.aspx", browser.Location.AbsolutePath);
        }

        [Fact]
        public void AnAccountWithoutAProfileIsRefused()
        {
            // A null profile makes an account that can log on but has no user profile; the domain
            // field is left empty to match its plain name.
            site.AddUser("dave", "pw", null);
            var browser = new Browser();
            browser.Get("login.aspx");
            string html = browser.Post(("TextBoxDomain", ""), ("TextBoxUsername", "dave"), ("TextBoxPassword", "pw"), ("ButtonLogon", "Log on"));
            Assert.Contains("alert('You have no user profile')", html);
        }
    }
}
