/*
 * Checks that posting the wizard's Delete button with a system name sets CurrentInventoryID to -1
 * only for modules whose check boxes are posted, and leaves unchecked rows unchanged. The module
 * check box field names are read once from the wizard page and reused in later posts.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class WizardTests
    {
        readonly Site site;

        public WizardTests(Site site) { this.site = site; }

        /// <summary>The check box field of a module, by the ModuleID it stands for.</summary>
        static (string, string) Module(string html, int id) =>
            (Regex.Match(html, "name=\"(CheckBoxListModules\\$\\d+)\" value=\"" + id + "\"").Groups[1].Value, id.ToString());

        [Fact]
        public void DeleteSetsTheCheckedModulesInventoryAndLeavesTheOthersAlone()
        {
            // Three rows share inventory 5, so any row that changes stands out.
            site.Execute("INSERT INTO ModuleInventory (System, CurrentInventoryID, ModuleID) VALUES ('wiz-sys', 5, 1), ('wiz-sys', 5, 2), ('wiz-sys', 5, 3)");
            Browser browser = site.LogOn(1);
            string html = browser.Get("WebFormWizard.aspx");
            // No module boxes are posted here, so Delete must change nothing.
            browser.Post(("TextBoxSystem", "wiz-sys"), ("ButtonDelete", "Delete"));
            Assert.Equal(new[] { "1|5", "2|5", "3|5" }, site.Execute("SELECT ModuleID, CurrentInventoryID FROM ModuleInventory WHERE System = 'wiz-sys' ORDER BY ModuleID"));
            // Each Module call posts a check box field whose value is that ModuleID.
            browser.Post(("TextBoxSystem", "wiz-sys"), Module(html, 1), Module(html, 3), ("ButtonDelete", "Delete"));
            Assert.Equal(new[] { "1|-1", "2|5", "3|-1" }, site.Execute("SELECT ModuleID, CurrentInventoryID FROM ModuleInventory WHERE System = 'wiz-sys' ORDER BY ModuleID"));
        }
    }
}
