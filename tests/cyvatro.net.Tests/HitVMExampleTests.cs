using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

namespace cyvatro.net.Tests
{
    [Collection("Site")]
    public class HitVMExampleTests
    {
        readonly Site site;

        public HitVMExampleTests(Site site) { this.site = site; }

        /// <summary>
        /// Runs a program in the given folder and returns its standard output followed by its
        /// standard error, failing the test, with that output as the message, when the exit code is
        /// not 0.
        /// </summary>
        static string Run(string folder, string file, string arguments)
        {
            string bin = Path.Combine(Site.Root, "web", "bin");
            var start = new ProcessStartInfo(file, arguments) { WorkingDirectory = folder, RedirectStandardOutput = true, RedirectStandardError = true };
            // Both paths point at web/bin, so that the compiled example finds cyvatro.net.dll and
            // VimApi.dll when Mono runs it.
            start.Environment["MONO_PATH"] = bin;
            start.Environment["LD_LIBRARY_PATH"] = bin;
            using Process process = Process.Start(start);
            string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, output);
            return output;
        }

        [Fact]
        public void TheReadmesExampleConnectsReadsAndDisconnects()
        {
            string folder = Path.Combine(site.Var, "example");
            Directory.CreateDirectory(folder);
            string readme = File.ReadAllText(Path.Combine(Site.Root, "README.md"));
            // Takes only the first csharp fenced block of the README, without its fences.
            File.WriteAllText(Path.Combine(folder, "Example.cs"), Regex.Match(readme, "```csharp\n(.*?)```", RegexOptions.Singleline).Groups[1].Value);
            // The inventory has one account and one virtual machine that has a name but no
            // guest.ipAddress property.
            File.WriteAllText(Path.Combine(folder, "inventory.txt"), "account administrator Secret1\nobject VirtualMachine vm-1 name=web01\n");
            string bin = Path.Combine(Site.Root, "web", "bin");
            Run(folder, "mcs", "Example.cs -r:" + bin + "/cyvatro.net.dll -r:" + bin + "/VimApi.dll -r:System.Web.Services");
            // The inventory's file URL is the example's only argument.
            string output = Run(folder, "mono", "Example.exe file://" + folder + "/inventory.txt");
            // The example is expected to print a refused login first, then a connected session.
            // After that come the machine's name with a null address (the inventory has none), an
            // SSPI session of the user running the tests, and the disconnect.
            Assert.Equal("refused: Cannot complete login due to an incorrect user name or password.\nconnected\n"
                + "name: web01, guest.ipAddress: null\nSSPI session of " + Environment.UserName + "\ndisconnected\n", output);
        }
    }
}
