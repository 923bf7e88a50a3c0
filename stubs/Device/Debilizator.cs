// Stand-in for www.debilizator.tv: its programme page and its session cookies, served on 127.0.0.1 from a schedule file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Device
{
    public sealed class Debilizator : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string schedulePath;

        public Debilizator(string schedulePath)
        {
            this.schedulePath = schedulePath;
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        // The session ids that the site has handed out, the newest last.
        public List<string> Sessions { get; } = new List<string>();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Dispose() => listener.Stop();

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        Answer(client.GetStream());
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // The site has stopped.
            }
        }

        private void Answer(Stream stream)
        {
            var reader = new StreamReader(stream);
            var target = reader.ReadLine()?.Split(' ')[1];
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            // Through the proxy the target is the whole address; its path says what is asked for.
            var path = new Uri(new Uri("http://www.debilizator.tv/"), target).AbsolutePath.Trim('/').Split('/');
            var status = "200 OK";
            var headers = new StringBuilder();
            var body = "";
            if (path.Length == 1 && path[0] == "")
            {
                body = Page();
            }
            else if (path.Length == 3)
            {
                var session = Guid.NewGuid().ToString("N").Substring(0, 12);
                lock (Sessions)
                {
                    Sessions.Add(session);
                }
                foreach (var cookie in new[] { "PHPSESSID=" + Guid.NewGuid().ToString("N"), "lang=ru", "channel=" + path[0], "date=" + path[1], "time=" + path[2], "config=\"" + session + ":" + path[0] + "\"" })
                {
                    headers.Append("Set-Cookie: " + cookie + "; path=/\r\n");
                }
            }
            else
            {
                status = "404 Not Found";
            }
            var content = Encoding.UTF8.GetBytes(body);
            var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n" + headers + "\r\n");
            stream.Write(head);
            stream.Write(content);
        }

        // Each channel as GetEPG reads it: its name in <h2>, then a table with a line for each programme.
        private string Page()
        {
            var page = new StringBuilder("<html><body>\n");
            foreach (var channel in File.ReadAllLines(schedulePath).Select(l => l.Split('\t')).Where(p => p.Length == 3).GroupBy(p => p[0]))
            {
                page.Append("<a href=\"/\"><h2>" + channel.Key + "</h2></a>\n<table>\n");
                foreach (var programme in channel)
                {
                    page.Append("<tr><td style=\"vertical-align: top;\"><b>" + programme[1] + "</b></td><td><div style=\"width: 100%;\">" + WebUtility.HtmlEncode(programme[2]) + "</div></td></tr>\n");
                }
                page.Append("</table>\n");
            }
            return page.Append("</body></html>\n").ToString();
        }
    }
}
