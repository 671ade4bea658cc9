/*
 * Checks the disruption details page for the account LogOn(2) gives, which sees the list and its
 * export, and for LogOn(1), which is sent to the error page.
 */
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class DisruptionDetailsTests
    {
        readonly Site site;

        public DisruptionDetailsTests(Site site) { this.site = site; }

        [Fact]
        public void AUserSeesTheEmptyListAndItsExportAnswersAsTheCodeDoes()
        {
            Browser browser = site.LogOn(2);
            string html = browser.Get("WebFormDisruptionDetails.aspx");
            Assert.EndsWith("/WebFormDisruptionDetails.aspx", browser.Location.AbsolutePath);
            Assert.Contains("id=\"ButtonExport\"", html);
            Assert.DoesNotContain("LinkButtonImpact", html);
            browser.Post(("ButtonExport", "Export"));
            // Pressing Export ends on the SLA error page, with "Export" as the return code in the
            // query string.
            Assert.Equal("/SLAError.aspx?ReturnCode=Export", browser.Location.PathAndQuery);
        }

        [Fact]
        public void AViewerIsSentToTheErrorPage()
        {
            Browser browser = site.LogOn(1);
            browser.Get("WebFormDisruptionDetails.aspx");
            Assert.Equal("/SLAError.aspx", browser.Location.AbsolutePath);
        }
    }
}
