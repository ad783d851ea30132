// Stand-ins for two servers that can't be had here, started together by one command:
// - the licence manager's SOAP gateway (Check, GetBent, GetServerDate, GetServerTime), answered
//   here on GatewayPrefix. Check always answers false, as a licence server's stand-in refuses;
//   GetBent answers the connection string in Bent, which points at the second stand-in;
// - SQL Server: TdsServer (Tds.cs) speaks SQL Server's wire protocol on TdsPort and hands each
//   stored-procedure call on to MariaDB.
// The settings are in settings.json beside the program.
using System.Net;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

var settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json"))).RootElement;
string bent = settings.GetProperty("Bent").GetString();

new TdsServer(settings.GetProperty("TdsPort").GetInt32(), settings.GetProperty("MariaDB").GetString()).Start();

var listener = new HttpListener();
listener.Prefixes.Add(settings.GetProperty("GatewayPrefix").GetString());
listener.Start();
Console.WriteLine("stand-ins ready");

while (true)
{
    var context = listener.GetContext();
    ThreadPool.QueueUserWorkItem(_ => Answer(context));
}

void Answer(HttpListenerContext context)
{
    string operation = null;
    try
    {
        operation = XDocument.Load(context.Request.InputStream).Descendants()
            .First(e => e.Name.LocalName == "Body").Elements().First().Name.LocalName;
    }
    catch (Exception) { }

    string result = operation switch
    {
        "Check" => "false",
        "GetBent" => bent,
        "GetServerDate" => DateTime.Now.ToString("yyyy-MM-dd"),
        "GetServerTime" => DateTime.Now.ToString("HH:mm:ss"),
        _ => null,
    };
    string body = result == null
        ? "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown operation</faultstring></soap:Fault>"
        : $"<{operation}Response xmlns=\"http://203.0.113.10/\"><{operation}Result>{SecurityElement.Escape(result)}</{operation}Result></{operation}Response>";
    byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
        + body + "</soap:Body></soap:Envelope>");

    context.Response.StatusCode = result == null ? 500 : 200;
    context.Response.ContentType = "text/xml; charset=utf-8";
    context.Response.OutputStream.Write(answer);
    context.Response.Close();
}
