/*
 * Shows one stored event log record and collects web search results about it. On the first
 * request, Page_Load calls SetServerInfo, which reads the row named by
 * Session["SelectedMessageID"] into the text boxes. GetErrorRelatedInfo then takes the event ID
 * and source from those boxes, fetches a lookup page, an answers.microsoft.com query and a Google
 * search through GetUri, and writes reduced, encoded HTML into DivMicrosoft, DivInternet and
 * DivGoogle. GetUri returns error text in place of a body, so callers only test the returned
 * string for markers. ButtonIgnore_Click stores an ignore-until row for the event, and
 * ButtonHistory_Click passes the system name through the session to FormViewADM.aspx.
 */
using System;
using System.Net;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;
using System.Globalization;


namespace cyvatro.net
{

    public class TWebFormSearchInternet : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are bound to the page markup by control ID. SetServerInfo fills the text
        /// boxes, and GetErrorRelatedInfo fills the three divs.
        /// </summary>
        protected Panel Panel1;
        protected Panel Panel2;
        protected Panel Panel3;
        protected Panel Panel4;
        protected Panel Panel5;
        protected HtmlForm webformSearchInternet;
        protected Label LabelTitle;
        protected Panel PanelTop;
        protected Label LabelADM;
        protected TextBox TextBoxSystem;
        protected TextBox TextBoxTimesLogged;
        protected Label LabelTimesLogged;
        protected TextBox TextBoxEventSource;
        protected TextBox TextBoxEventID;
        protected Label LabelEvtID;
        protected Label LabelDescription;
        protected Label LabelOS;
        protected Label LabelSP;
        protected TextBox TextBoxDescription;
        protected TextBox TextBoxAdmNote;
        protected TextBox TextBoxOS;
        protected TextBox TextBoxSP;
        protected Label LabelSystem;
        protected Label LabelEvtSource;
        protected Label LabelInternetInfo;
        protected Panel PanelInternet;
        protected HtmlGenericControl DivMicrosoft;
        protected Label LabelRelatedInfo;
        protected Panel PanelRelatedInfo;
        protected HtmlGenericControl DivInternet;
        protected Label LabelGoogle;
        protected Panel PanelGoogle;
        protected HtmlGenericControl DivGoogle;
        protected Panel PanelBottom;
        protected Label LabelIgnore;
        protected TextBox TextBoxIgnoreUntil;
        protected Button ButtonHistory;
        protected Button ButtonIgnore;

        /// <summary>
        /// Throws if the session value is missing or not an integer. Page_Load calls this outside
        /// its try block, so such a failure is not logged there.
        /// </summary>
        private void SetServerInfo()
        {
            DataAccess DataAccessLayer = new DataAccess(Application["ConnectionString"].ToString());

            // Reads eventlog in Database
            int id = int.Parse(Session["SelectedMessageID"].ToString(), CultureInfo.InvariantCulture);
            // The id is passed as a parameter rather than placed in the SQL text.
            DataAccessLayer.cmdSelect.CommandText = "SELECT * FROM Eventlog WHERE id = @id";
            DataAccessLayer.cmdSelect.Parameters.AddWithValue("@id", id);
            DataAccessLayer.Connection.Open();
            SqlDataReader r = DataAccessLayer.cmdSelect.ExecuteReader();
            r.Read();
            // read values into memory
            TextBoxSystem.Text = r["System"].ToString();
            TextBoxOS.Text = r["OperatingSystem"].ToString();
            TextBoxSP.Text = r["ServicePack"].ToString();
            TextBoxSystem.ToolTip = TextBoxSystem.Text;
            TextBoxAdmNote.ToolTip = TextBoxAdmNote.Text;
            TextBoxOS.ToolTip = TextBoxOS.Text;
            TextBoxSP.ToolTip = TextBoxSP.Text;
            string desc = r["Description"].ToString();
            // Stored descriptions may carry Glyph markers. FilterGlyphErrors reduces them to one
            // piece per line before display.
            desc = FilterGlyphErrors(desc);
            TextBoxDescription.Text = desc;
            TextBoxEventSource.Text = r["EventSource"].ToString();
            TextBoxEventID.Text = r["EventID"].ToString();
            TextBoxAdmNote.Text = r["AdmNote"].ToString();
            TextBoxTimesLogged.Text = r["TimesLogged"].ToString();
            string os = r["OperatingSystem"].ToString();
            // check for selected system with error description from other servers
            // to inform about a server with unknown handling of the error description
            if (!os.Contains(Application["DefaultOSNameToMatch"].ToString()))
            {
                // The system box turns red only when the OS name lacks the configured
                // DefaultOSNameToMatch text but still contains "Server". For example, with a
                // setting of "X", the OS "Y Server" is flagged and "X Server" is not.
                if (os.Contains("Server"))
                {
                    TextBoxSystem.ForeColor = System.Drawing.Color.Red;
                    TextBoxSystem.ToolTip = string.Format(CultureInfo.InvariantCulture, "This system {0} has the error on {1}", Application["DefaultOSNameToMatch"].ToString(), os);
                }
            }
            DataAccessLayer.Connection.Close();
            LabelTitle.Text = "Internet Search from Eventlog Message, ID: ";
        }



        /// <summary>
        /// Splits the text into pieces at "GlyphThe" and "GlyphThis", both first rewritten to one
        /// "GlyphError" separator, and drops empty pieces. Null or empty input is returned
        /// unchanged. Every kept piece is passed through StripGlyphcoFormatting and followed by a
        /// newline, including the last one.
        /// </summary>
        private string FilterGlyphErrors(string text)
        {
            string[] result;
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            text = text.Replace("GlyphThe", "GlyphError");
            text = text.Replace("GlyphThis", "GlyphError");

            string filterText = text;
            result = filterText.Split(new string[] { "GlyphError", "GlyphError" }, StringSplitOptions.RemoveEmptyEntries);
            filterText = string.Empty;

            List<string> finalLines = new List<string>();

            foreach (string line in result)

            {
                // Adding 5 to the index of the six-character "Glyph<" lands on the "<". The kept
                // text therefore starts with it. For example, "A Glyph<xyz_1" gives startPos 7 and
                // endPos 11, which keeps "<xyz".
                int startPos = line.IndexOf("Glyph<");
                if (startPos < 0)
                {
                    // keep line as is
                    finalLines.Add(line);
                }
                else
                {
                    startPos = startPos + 5;
                    // A piece with "Glyph<" but no later "_" is kept whole.
                    int endPos = line.IndexOf("_", startPos);

                    if (endPos < 0)
                    {
                        // keep line as is
                        finalLines.Add(line);
                    }
                    else
                    {
                        // found appends right info
                        string lineText = line.Substring(startPos, (endPos - startPos));
                        finalLines.Add(lineText);
                    }
                }
            }
            foreach (string line in finalLines)
            {
                string snew = StripGlyphcoFormatting(line);
                filterText += snew + Environment.NewLine;
            }

            return filterText;
        }

        /// <summary>
        /// Repeatedly cuts from each "Glyph[" through the next "]" after it. For example, "a
        /// Glyph[x] b" becomes "a  b". Each pass removes at least three characters, so the loop
        /// ends. It stops at the first "Glyph[" that has no closing bracket and leaves the rest
        /// untouched. Null or empty input gives an empty string.
        /// </summary>
        public static string StripGlyphcoFormatting(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            while (true)
            {
                int firstSquarePos = text.IndexOf("Glyph[");
                if (firstSquarePos < 0 || firstSquarePos >= (text.Length - 2))
                {
                    return text;
                }
                int lastSquarePos = text.IndexOf(']', firstSquarePos + 2);
                if (lastSquarePos < 0)
                {
                    return text;
                }
                text = text.Substring(0, firstSquarePos) + text.Substring(1 + lastSquarePos);
            }
        }

        /// <summary>
        /// Turns remote HTML into displayable text. "&amp;nbsp;" is dropped, and "&lt;p&gt;" and
        /// the exact "&lt;br    /&gt;" form become newlines. Every other tag is removed by the lazy
        /// pattern.
        /// </summary>
        private string FilterHtm(string val)
        {
            string filteredText = val;

            filteredText = filteredText.Replace("&nbsp;", string.Empty);
            filteredText = filteredText.Replace("<p>", System.Environment.NewLine);

            filteredText = filteredText.Replace("<br    />", System.Environment.NewLine);

            string pattern = @"<(.|\n)*?>";

            filteredText = Regex.Replace(filteredText, pattern, string.Empty);

            // What is left of the remote page is shown as text.
            filteredText = System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlDecode(filteredText.Trim()));
            // Newlines become the only markup left in the result.
            filteredText = filteredText.Replace(System.Environment.NewLine, "<br    />");
            return filteredText;
        }
        /// <summary>
        /// Returns at most five entries built from Google result blocks, each taken from
        /// class="g"&gt; up to the next &lt;/div&gt;. Singleline lets a block span lines. Each
        /// entry is an opening anchor plus encoded text with no closing tag. The caller appends
        /// "&lt;/a&gt;".
        /// </summary>
        public static List<string> GoogleList(string file)
        {
            List<string> myList = new List<string>();
            MatchCollection matches = Regex.Matches(file, @"class=""g"">(.*?)</div>", RegexOptions.Singleline);

            int count = 5;
            int n = 1;
            foreach (Match match in matches)
            {
                // n starts at 1 and rises per match, so the loop breaks on the sixth match.
                if (n > count)
                {
                    break;
                }
                n = n + 1;


                string mString = match.Groups[1].Value;
                string s = string.Empty;
                // Only the first href in a block is used. When it is missing or is not http or
                // https, s stays empty and the anchor gets an empty href.
                Match matchSearch = Regex.Match(mString, @"href=""(.*?)""", RegexOptions.Singleline);
                // Only a web address is taken as the link target.
                if (matchSearch.Success && Regex.IsMatch(matchSearch.Groups[1].Value, "^https?://", RegexOptions.IgnoreCase))
                {
                    s = matchSearch.Groups[1].Value;
                }

                // Link openings inside the text are replaced by "#Link#" before the other tags are
                // removed, which marks where each link stood.
                string sfirst = Regex.Replace(mString, @"<a href(.|\n)*?>", "#Link#", RegexOptions.Singleline);
                string snew = sfirst.Replace("</a>", string.Empty);
                // The remote page's markup is shown as text: its tags are dropped and the rest is
                // encoded, as is the link target.
                snew = System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlDecode(Regex.Replace(snew, @"<(.|\n)*?>", string.Empty)));
                myList.Add(String.Format("<a href=\"{0}\" target=\"blank\">{1}", System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.HtmlDecode(s)), snew));
            }
            return myList;
        }

        /// <summary>
        /// Fills the three divs in order. Each later query runs only when the earlier one yields
        /// content: an unknown result on the first lookup stops before the answers query, and an
        /// unknown result on the answers query stops before Google.
        /// </summary>
        private void GetErrorRelatedInfo(string eventID, string eventSource)
        {
            DataAccess DataAccessLayer = new DataAccess(Application["ConnectionString"].ToString());
            DataAccessLayer.Connection.Close();
            DataAccessLayer.Connection.Open();

            // The first row of the settings command supplies the proxy host and port. They are
            // joined as "host:port", and unset values become an empty string, which GetUri treats
            // as no proxy.
            SqlDataReader r = DataAccessLayer.cmdSelectSetting.ExecuteReader(CommandBehavior.CloseConnection);
            r.Read();
            string proxy = r["Proxy"].ToString() + ":" + r["ProxyPort"].ToString();
            if (proxy == "undefined:undefined" | proxy == ":")
            {
                proxy = string.Empty;
            }
            DataAccessLayer.Connection.Close();

            string responseString = GetUri(string.Format("http://www.binerdz.com/featuredproduct/search.php?ErrorCode={0}&ErrorSource={1}",
                System.Web.HttpUtility.UrlEncode(eventID),
                System.Web.HttpUtility.UrlEncode(eventSource)),
                proxy,
                Application["DefaultUserAgent"].ToString());

            // filter result from table 
            if (responseString.Contains("<table cellspacing"))
            {
                responseString = responseString.Substring(responseString.IndexOf("<table cellspacing"));
                responseString = FilterHtm(responseString);
            }
            else
            {
                responseString = "<b>Unknown eventsource - No Info in binerdz.com</b>";
                DivMicrosoft.InnerHtml = responseString;
            }

            // return if no info was found (from binerdz.com)
            if (responseString.Contains("Unknown eventsource"))
            {
                DivMicrosoft.InnerHtml = responseString;
                DivGoogle.InnerHtml = responseString;
                return;
            }

            // Show binerdz.com result in ASP.net
            DivMicrosoft.InnerHtml = responseString;

            // query answers.microsoft.com
            responseString = GetUri(string.Format("http://answers.microsoft.com/en-us/acfewiki/query/~/{0}/{1}",
                eventID,
                System.Web.HttpUtility.UrlEncode(eventSource)),
                proxy,
                Application["DefaultUserAgent"].ToString());

            // This reply is shown as filtered text and the method returns, so Google is not
            // queried.
            if (responseString.Contains("Unknown eventsource"))
            {
                DivInternet.InnerHtml = FilterHtm(responseString);
                return;
            }
            // Null means no solution list items were found at all. An empty list means items were
            // found but none held an indented number.
            List<string> list = GetUniqueLinks(responseString);

            if (list != null)
            {
                // Duplicates are removed before display, keeping the first occurrence.
                list = RemoveDuplicates(list);

                DivInternet.InnerHtml = string.Empty;
                StringBuilder sbAnswers = new StringBuilder();
                foreach (string item in list)
                {
                    // The entries from GetUniqueLinks still start with "&nbsp;". Removing it
                    // leaves the bare value, which is used as both the link target and the link
                    // text.
                    string result = item.Replace("&nbsp;", string.Empty);
                    sbAnswers.Append("<p>");
                    sbAnswers.Append(String.Format("<a href={0} target=\"_blank\">{0}", System.Web.HttpUtility.HtmlAttributeEncode(result)));
                    sbAnswers.Append("</a>");
                    sbAnswers.Append("<p>");
                }
                DivInternet.InnerHtml += sbAnswers.ToString();
            }

            // Both the null case and the empty case replace anything written above with a hint to
            // use Google.
            if (list == null)
            {
                DivInternet.InnerHtml = "Click on Google for Internet Search";
            }
            else if (list.Count == 0)
            {
                DivInternet.InnerHtml = "Click on Google for Internet Search";
            }


            // Query google for related infomation
            string googleResponse = String.Empty;
            // A record without a source is searched by its description instead of its event
            // source.
            if (eventSource == "no source")
            {
                // use error description to search
                googleResponse = GetUri(string.Format("http://www.google.com/search?q={0}% + Error & btnG=Google+Search", TextBoxDescription.Text, string.Empty), proxy, Application["DefaultUserAgent"].ToString());
            }
            else
            {
                googleResponse = GetUri(string.Format("http://www.google.com/search?q={0}% + Error & btnG=Google+Search", eventSource, eventID), proxy, Application["DefaultUserAgent"].ToString());
            }
            // The response is cut first at "<h1 id" and then at the results div, so GoogleList
            // scans only the results area. Each cut happens only when its marker is present.
            if (googleResponse.Contains("<h1 id"))
            {
                googleResponse = googleResponse.Substring(googleResponse.IndexOf("<h1 id"));
            }
            if (googleResponse.Contains("<div id=\"res\""))
            {
                googleResponse = googleResponse.Substring(googleResponse.IndexOf("<div id=\"res\""));
            }
            // Newlines are removed so that the result blocks can be matched as single runs of
            // text.
            googleResponse = googleResponse.Replace(Environment.NewLine, string.Empty);
            List<string> googleList = GoogleList(googleResponse);

            {





                StringBuilder sbGoogle = new StringBuilder();
                // Every GoogleList entry is an unclosed anchor. This loop closes it with "</a>"
                // and places it between paragraph tags.
                foreach (string item in googleList)
                {
                    sbGoogle.Append("<p>");
                    if (!item.ToLower().Contains("<a href"))
                    {
                        sbGoogle.Append(item.Replace(@"<a href=", @"<br /><a href="));
                    }
                    else
                    {
                        sbGoogle.Append(item);
                    }
                    sbGoogle.Append("</a>");
                    sbGoogle.Append("<p>");
                }
                DivGoogle.InnerHtml = sbGoogle.ToString();
                // An empty list overwrites the empty markup set just above with "No info".
                if (googleList == null)
                {
                    DivGoogle.InnerHtml = "No info";
                    return; // No info
                }
                else if (googleList.Count == 0)
                {
                    DivGoogle.InnerHtml = "No info";
                }
            }
        }


        protected void ImageButtonSearchGoogle_Click(object sender, ImageClickEventArgs e)
        {
        }

        protected void ImageButtonSearchMS_Click(object sender, ImageClickEventArgs e)
        {
        }

        private void AddADMNote()
        {
        }

        /// <summary>
        /// Loading and searching run only on the first request. On postbacks the text boxes keep
        /// their posted values. Failures in the search are logged with their message, and the
        /// record already shown stays on the page.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                this.SetServerInfo();
                try
                {
                    this.GetErrorRelatedInfo(TextBoxEventID.Text, TextBoxEventSource.Text);
                }
                catch (Exception ex)
                {
                    Alerts.LogError("GetErrorRelatedInfo: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Fetches Url and returns the body only for an HTTP 200 response. An exception during the
        /// request returns "GetUrl 1: " plus the message without a proxy, or "GetUrl 2: " with one.
        /// Any other status that does not throw gives an empty string.
        /// </summary>
        public static string GetUri(string Url, string Proxy, string useragent)
        {
            System.Net.WebProxy proxy = null;
            System.Net.HttpWebRequest webRequest = null;
            System.Net.HttpWebResponse webResponse = null;

            try
            {
                // A non-blank proxy string must form a valid absolute Uri. Otherwise the
                // constructor throws, and the outer catch returns the error text.
                if (Proxy.Trim().Length > 0)
                {
                    System.Uri newUri = new System.Uri(Proxy);
                    proxy = new WebProxy();
                    proxy.Address = newUri;
                }

                System.Uri uri = new System.Uri(Url);
                string host = uri.Host;

                webRequest = (HttpWebRequest)WebRequest.Create(Url);
                if (proxy != null)
                {
                    webRequest.Proxy = proxy;
                }

                // Keep-alive is off, HTTP/1.0 is used and each request gets a new connection group
                // name, so no pooled connection is reused between fetches.
                webRequest.KeepAlive = false;
                webRequest.ProtocolVersion = HttpVersion.Version10;
                webRequest.ConnectionGroupName = System.Guid.NewGuid().ToString();

                webRequest.UserAgent = useragent;
                webRequest.Accept = "*/*";
                // The process's default credentials are offered if the server or proxy asks for
                // authentication.
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

                webResponse = null;
                StreamReader respStream = null;
                try
                {
                    // The 1500 ms timeout limits how long each of the three page-load queries can
                    // wait.
                    webRequest.Timeout = 1500;
                    webResponse = (HttpWebResponse)webRequest.GetResponse();

                    if (webResponse.StatusCode == HttpStatusCode.OK)
                    {
                        respStream = new System.IO.StreamReader(webResponse.GetResponseStream());
                        string s = respStream.ReadToEnd();
                        string filteredResult = s;
                        return filteredResult;
                    }
                }
                catch (Exception ex)
                {
                    if (Proxy.Trim().Length == 0)
                    {
                        return "GetUrl 1: " + ex.Message;
                    }
                    else
                    {
                        return "GetUrl 2: " + ex.Message;
                    }

                }
                finally
                {
                    // The finally block runs on the return paths above too, so the reader and
                    // response are closed in every case.
                    if (respStream != null)
                    {
                        respStream.Close();
                        respStream.Dispose();
                    }

                    if (webResponse != null)
                    {
                        webResponse.Close();
                    }
                }


            }
            catch (Exception ex)
            {

                string shortText = ex.Message;
                if (shortText.Contains("No such host is known"))
                {
                    shortText = "No network (offline)";
                }

                if (Proxy.Length == 0)
                {
                    return "GetUrl 1: " + ex.Message;
                }
                else
                {
                    return "GetUrl 2: " + ex.Message;
                }

            }
            return string.Empty;
        }

        /// <summary>
        /// Collects "&amp;nbsp;"-indented integers from solution list items. Without Singleline,
        /// "." stops at line breaks, so each match lies on one line. Returns null when the pattern
        /// matches nothing.
        /// </summary>
        private List<string> GetUniqueLinks(string html)
        {
            string pattern = @"<li class=""content-solution-list-item"">(.+?)*</li>";

            MatchCollection matches = Regex.Matches(html, pattern, RegexOptions.Multiline);
            if (matches.Count > 0)
            {
                List<string> uLinks = new List<string>();
                foreach (Match match in matches)
                {
                    string s = match.Value;
                    // Items holding an answers.microsoft.com address are split at commas, and each
                    // piece is tested on its own. Other items are tested whole.
                    if (s.Contains("http://answers.microsoft.com/en-us"))
                    {
                        string[] listLinks = s.Split(',');

                        foreach (string item in listLinks)
                        {
                            s = Regex.Replace(item, @"<(.|\n)*?>", string.Empty, RegexOptions.Multiline);
                            s = s.Replace("'", string.Empty);
                            // A piece is kept only if, once tags, apostrophes and "&nbsp;" are
                            // removed, it parses as an integer. For example, "<b>&nbsp;42</b>"
                            // gives "42", which parses, so "&nbsp;42" is passed on.
                            string linkNumber = s.Replace("&nbsp;", string.Empty);
                            int intOut = -1;
                            // voi konvertida stringi-int
                            if (int.TryParse(linkNumber, NumberStyles.Integer, CultureInfo.CurrentCulture, out intOut))
                            {
                                AddIfIndented(uLinks, s.Trim());

                            }
                        }
                    }
                    else
                    {
                        s = Regex.Replace(s, @"<(.|\n)*?>", string.Empty, RegexOptions.Multiline);
                        s = s.Replace("'", string.Empty);
                        string linkNumber = s.Replace("&nbsp;", string.Empty);
                        int intOut = -1;
                        // voi konvertida stringi-int
                        if (int.TryParse(linkNumber, NumberStyles.Integer, CultureInfo.CurrentCulture, out intOut))
                        {
                            AddIfIndented(uLinks, s.Trim());

                        }
                    }
                }
                return uLinks;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps only values that still begin with "&amp;nbsp;" after trimming, so a number without
        /// that prefix is dropped.
        /// </summary>
        private static void AddIfIndented(List<string> List, string s)
        {
            if (s.StartsWith("&nbsp;"))
            {
                List.Add(s);
            }
        }

        /// <summary>
        /// Keeps the first occurrence of each string in its original order. The dictionary serves
        /// as a set with the default case-sensitive comparison.
        /// </summary>
        private static List<string> RemoveDuplicates(List<string> List)
        {
            Dictionary<string, int> uLinks = new Dictionary<string, int>();
            List<string> result = new List<string>();
            foreach (string link in List)
            {
                if (!uLinks.ContainsKey(link))
                {
                    uLinks.Add(link, 0);
                    result.Add(link);
                }
            }
            return result;
        }

        protected override void OnInit(EventArgs e)
        {
            // In design mode, neither AddADMNote nor base.OnInit runs.
            if (!this.DesignMode)
            {
                this.AddADMNote();
                base.OnInit(e);
            }
        }

        protected void ButtonIgnore_Click(object sender, System.EventArgs e)
        {
            // Open sql connection - query
            DataAccess DataAccessLayer;
            {
                string ident = string.Empty;
                // The ignore key is "source_id", for example "Disk_11". When the source is "no
                // source", compared case-insensitively, the description text is the key instead.
                if (TextBoxEventSource.Text.ToLower() != "no source")
                {
                    ident = TextBoxEventSource.Text + "_" + TextBoxEventID.Text;
                }
                else
                {
                    ident = TextBoxDescription.Text;
                }

                DataAccessLayer = new DataAccess(Application["ConnectionString"].ToString());
                DataAccessLayer.cmdInsertIgnore.CommandText = "INSERT INTO IgnoreInternetSearch (Ident, IgnoreUntil) VALUES(@ident, @until)";
                DataAccessLayer.cmdInsertIgnore.Parameters.AddWithValue("@ident", ident);
                try
                {
                    // The date is parsed with the current culture. An unparsable value is logged,
                    // and the method returns before any connection is opened.
                    DataAccessLayer.cmdInsertIgnore.Parameters.AddWithValue("@until", DateTime.Parse(TextBoxIgnoreUntil.Text));
                }
                catch
                {
                    Alerts.LogError("Error: Time format - Enter the time --> Format YYYY-MM-DD / like 2009-12-31 / ButtonIgnore_Click");
                    return;
                }
            }
            // Open is called only on a closed connection, and the finally block below always
            // closes it again.
            if (DataAccessLayer.Connection.State == System.Data.ConnectionState.Closed)
            {
                DataAccessLayer.Connection.Open();
            }

            // Run query and parse result
            try
            {
                // Both outcomes are written through Alerts.LogError, including the success
                // message.
                if (DataAccessLayer.cmdInsertIgnore.ExecuteNonQuery() < 1)
                {
                    Alerts.LogError("Found no info about a server OS below the error description from selected system / TWebFormSearchInternet:ButtonIgnore_Click");
                }
                else
                {
                    Alerts.LogError("Add record to table IgnoreInternetSearch - will change to view 'Ignore' until the dates: " + TextBoxIgnoreUntil.Text);
                }
            }
            catch (Exception ex)
            {
                Alerts.LogError("Error ButtonIgnore_Click: " + ex.Message);
            }
            finally
            {
                DataAccessLayer.Connection.Close();
            }
        }

        protected void ButtonHistory_Click(object sender, EventArgs e)
        {
            // HttpSessionState.Add replaces any existing value under these keys, so the latest
            // system name and return flag are what FormViewADM.aspx can read.
            this.Session.Add("System", TextBoxSystem.Text);
            this.Session.Add("BackToInternetSearch", bool.TrueString);
            if (Request.Browser.Browser.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "IE")
            {
                // The startup script runs when the page from this postback loads in the browser,
                // and it moves the browser to FormViewADM.aspx.
                ClientScript.RegisterStartupScript(
                   this.GetType(),
                   "GoBack",
                    "window.location='FormViewADM.aspx';");
                return;
            }
            ClientScript.RegisterStartupScript(
                  this.GetType(),
                  "GoBack",
                   "window.location='FormViewADM.aspx';");
        }

        protected void ButtonHistory_Command(object sender, CommandEventArgs e)
        {

        }
    }
}
