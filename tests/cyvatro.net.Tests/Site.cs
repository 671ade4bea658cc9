using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

namespace cyvatro.net.Tests
{
    /// <summary>
    /// Starts the site with the README's start command in a folder of its own, seeds the rows
    /// that the tests need before the first request runs the application start, and stops it.
    /// </summary>
    public class Site : IDisposable
    {
        public const string Url = "http://127.0.0.1:8080/";
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        public readonly string Var = Path.Combine(Path.GetTempPath(), "cyvatro.net.tests." + Environment.ProcessId);

        public Site()
        {
            Run("start.sh");
            Execute("INSERT INTO WBMessages (SystemName, TimeStamp) VALUES ('old', @old), ('new', @new);"
                + "INSERT INTO WBMesaAlarmMessageHist (SystemName, DateTime) VALUES ('old', @oldest), ('new', @old);",
                ("@old", DateTime.Now.AddDays(-31)), ("@new", DateTime.Now.AddDays(-1)), ("@oldest", DateTime.Now.AddDays(-91)));
            new Browser().Get("login.aspx");
        }

        public void Dispose()
        {
            Run("start.sh", "stop");
        }

        void Run(string script, string argument = "")
        {
            var start = new ProcessStartInfo("bash", Path.Combine(Root, script) + " " + argument) { RedirectStandardOutput = true };
            start.Environment["VAR_DIR"] = Var;
            using Process process = Process.Start(start);
            process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        /// <summary>Runs SQL on the site's database file; DateTime values are stored as the
        /// stand-in stores them.</summary>
        public List<string> Execute(string sql, params (string Name, object Value)[] parameters)
        {
            using var db = new SqliteConnection("Data Source=" + Path.Combine(Var, "data", "HitWaitBox.db"));
            db.Open();
            using var cmd = new SqliteCommand(sql, db);
            foreach (var (name, value) in parameters)
                cmd.Parameters.AddWithValue(name, value is DateTime t ? t.ToString("yyyy-MM-dd HH:mm:ss.fff") : value);
            using var reader = cmd.ExecuteReader();
            var rows = new List<string>();
            while (reader.Read())
                rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetValue(i).ToString())));
            return rows;
        }

        /// <summary>Adds an account to the Windows logon stand-in and, with a level, a user
        /// profile for it.</summary>
        public void AddUser(string qualified, string password, int? level)
        {
            File.AppendAllText(Path.Combine(Var, "accounts"), qualified + " " + password + "\n");
            if (level != null)
                Execute("INSERT INTO UserProfile (Qualified, FirstName, CurrentGUID, AccessLevel) VALUES (@q, 'First', @g, @l)",
                    ("@q", qualified), ("@g", Guid.NewGuid().ToString()), ("@l", level));
        }

        /// <summary>A browser logged on as a new user of the given access level.</summary>
        public Browser LogOn(int level)
        {
            string user = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AddUser("LAB\\" + user, "pw", level);
            var browser = new Browser();
            browser.Get("login.aspx");
            browser.Post(("TextBoxDomain", "LAB"), ("TextBoxUsername", user), ("TextBoxPassword", "pw"), ("ButtonLogon", "Log on"));
            return browser;
        }

        /// <summary>The text of every event-log entry written so far.</summary>
        public string EventLog()
        {
            string folder = Path.Combine(Var, "eventlog");
            return string.Join("\n", Directory.GetFiles(folder, "*.log", SearchOption.AllDirectories)
                .OrderBy(f => File.GetLastWriteTimeUtc(f)).Select(File.ReadAllText));
        }

        /// <summary>Waits up to the given seconds for the event log to hold the text.</summary>
        public bool WaitForEvent(string text, int seconds = 20)
        {
            for (int i = 0; i < seconds * 5; i++)
            {
                if (EventLog().Contains(text)) return true;
                Thread.Sleep(200);
            }
            return false;
        }
    }

    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>
    /// One user's browser: keeps the session cookie and posts a page's form back with its hidden
    /// fields.
    /// </summary>
    public class Browser
    {
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true })
        {
            BaseAddress = new Uri(Site.Url)
        };
        public string Html { get; private set; }
        public Uri Location { get; private set; }
        public string ContentType { get; private set; }
        public string Disposition { get; private set; }

        public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

        /// <summary>Posts the last page's form to the page's URL as a browser does, with its hidden
        /// and text fields, checked boxes and selected options, then the given fields and, for a
        /// button, its name.</summary>
        public string Post(params (string Name, string Value)[] fields)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string Attribute(string name) => WebUtility.HtmlDecode(Regex.Match(m.Value, " " + name + "=\"([^\"]*)\"").Groups[1].Value);
                string type = Attribute("type");
                if (type == "hidden" || type == "text" || type == "password"
                    || ((type == "checkbox" || type == "radio") && m.Value.Contains("checked=\"checked\"")))
                    form[Attribute("name")] = type == "checkbox" && Attribute("value") == "" ? "on" : Attribute("value");
            }
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (option.Success) form[m.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
            }
            foreach (var (name, value) in fields) form[name] = value;
            return Send(new HttpRequestMessage(HttpMethod.Post, Location) { Content = new FormUrlEncodedContent(form) });
        }

        string Send(HttpRequestMessage request)
        {
            using HttpResponseMessage response = client.Send(request);
            Location = response.RequestMessage.RequestUri;
            ContentType = response.Content.Headers.ContentType?.MediaType;
            Disposition = response.Content.Headers.TryGetValues("Content-Disposition", out var values) ? values.First()
                : response.Headers.TryGetValues("Content-Disposition", out values) ? values.First() : null;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }
    }
}
