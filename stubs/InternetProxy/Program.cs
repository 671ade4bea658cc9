// Stand-in for the internet, which no machine here reaches. It is not the internet: a small HTTP
// proxy on 127.0.0.1 that answers the three lookups of the internet search page
// (TWebFormSearchInternet) itself, each with a small page in the shape the page reads, built
// from the request's own query:
//   - www.binerdz.com/featuredproduct/search.php?ErrorCode=..&ErrorSource=..: a table;
//   - answers.microsoft.com/en-us/acfewiki/query/~/<id>/<source>: a solution list item, or
//     "Unknown eventsource" for the source "no source";
//   - www.google.com/search?q=..: a result list with one result, the query in bold in it.
// Any other address is answered 404. Usage: InternetProxy <port>
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("Internet stand-in listening on 127.0.0.1:" + args[0]);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() => Answer(client)) { IsBackground = true }.Start();
}

static void Answer(TcpClient client)
{
    using (client)
    try
    {
        NetworkStream stream = client.GetStream();
        var reader = new StreamReader(stream, Encoding.ASCII);
        string requestLine = reader.ReadLine() ?? "";
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
        string[] parts = requestLine.Split(' ');
        Uri url = parts.Length > 1 && Uri.TryCreate(parts[1], UriKind.Absolute, out Uri u) ? u : null;
        string page = url == null ? null : Page(url);
        byte[] body = Encoding.UTF8.GetBytes(page ?? "not found");
        string head = "HTTP/1.0 " + (page == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: text/html; charset=utf-8\r\n"
            + "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
        stream.Write(Encoding.ASCII.GetBytes(head));
        stream.Write(body);
    }
    catch (IOException)
    {
        // The client left before the answer: nothing to do.
    }
}

static string Page(Uri url)
{
    var query = HttpUtility.ParseQueryString(url.Query);
    string Encode(string text) => HttpUtility.HtmlEncode(text);
    switch (url.Host)
    {
        case "www.binerdz.com":
            return "<html><body><table cellspacing=\"0\"><tr><td>Event " + Encode(query["ErrorCode"]) + " of "
                + Encode(query["ErrorSource"]) + "</td></tr><tr><td>Known causes and their fixes.</td></tr></table></body></html>";
        case "answers.microsoft.com":
            string[] path = url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
            // An event logged with no source is one the site has no entry for.
            if (HttpUtility.UrlDecode(path[^1]) == "no source")
                return "<html><body><p>Unknown eventsource</p></body></html>";
            return "<html><body><ul><li class=\"content-solution-list-item\">&nbsp;" + Encode(path[^2]) + "</li></ul></body></html>";
        case "www.google.com":
            string q = query["q"] ?? "";
            return "<html><body><h1 id=\"title\">Results</h1><div id=\"res\"><div class=\"g\"><a href=\"http://example.invalid/"
                + Uri.EscapeDataString(q.Trim()) + "\"><b>" + Encode(q.Trim()) + "</b></a> one result</div></div></body></html>";
        default:
            return null;
    }
}
