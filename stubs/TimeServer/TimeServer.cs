// Stand-in for the time zone web service (api.timezonedb.com) that the daily bonus asks: a small HTTP
// server on 127.0.0.1 that answers "?zone=NAME" with an XML result whose eighth child is the current
// time in that zone as Unix seconds, computed when asked. The game reaches it as its HTTP proxy.
// Usage: dotnet run --project stubs/TimeServer -- PORT
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public sealed class TimeServer : IDisposable
{
    readonly TcpListener listener;

    public int Port { get; }

    /// <summary>Starts answering on 127.0.0.1; port 0 takes a free one.</summary>
    public TimeServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(Serve);
    }

    public static int Main(string[] args)
    {
        using var server = new TimeServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
        Console.WriteLine("Time server on http://127.0.0.1:" + server.Port + "/");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Answer(client));
        }
    }

    static void Answer(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine() ?? string.Empty;
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }

            string[] parts = requestLine.Split(' ');
            string target = parts.Length > 1 ? parts[1] : "/";
            int status = 200;
            string body = Result(Query(target, "zone"), ref status);
            byte[] content = Encoding.UTF8.GetBytes(body);
            string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Bad Request") + "\r\nContent-Type: text/xml; charset=utf-8\r\n"
                + "Content-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(content);
        }
    }

    static string Query(string target, string name)
    {
        int q = target.IndexOf('?');
        if (q < 0) return null;
        foreach (string pair in target.Substring(q + 1).Split('&'))
        {
            int eq = pair.IndexOf('=');
            if (eq > 0 && pair.Substring(0, eq) == name) return Uri.UnescapeDataString(pair.Substring(eq + 1));
        }
        return null;
    }

    /// <summary>The service's XML layout: status, message, countryCode, zoneName, abbreviation, gmtOffset, dst, timestamp.</summary>
    static string Result(string zoneName, ref int status)
    {
        TimeZoneInfo zone;
        try { zone = TimeZoneInfo.FindSystemTimeZoneById(zoneName ?? string.Empty); }
        catch (Exception)
        {
            status = 400;
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><result><status>FAILED</status><message>Invalid zone</message></result>";
        }
        DateTime now = DateTime.UtcNow;
        TimeSpan offset = zone.GetUtcOffset(now);
        long timestamp = new DateTimeOffset(now).ToUnixTimeSeconds() + (long)offset.TotalSeconds;
        return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><result><status>OK</status><message></message><countryCode></countryCode>"
            + "<zoneName>" + zone.Id + "</zoneName><abbreviation>" + (zone.IsDaylightSavingTime(now) ? zone.DaylightName : zone.StandardName)
            + "</abbreviation><gmtOffset>" + (long)offset.TotalSeconds + "</gmtOffset><dst>" + (zone.IsDaylightSavingTime(now) ? 1 : 0)
            + "</dst><timestamp>" + timestamp + "</timestamp></result>";
    }

    public void Dispose() { listener.Stop(); }
}
