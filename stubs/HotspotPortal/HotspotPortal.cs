// Stand-in for a hotspot's access gateway with a WISPr 1.0 login portal, listening on 127.0.0.1.
// It is the hotspot's HTTP proxy as well: until a client has logged in, any page it asks for is
// answered with a 302 to the login URL and the WISPr redirect message (MessageType 100). A POST of
// UserName/Password to the login URL logs in (120/50 with the logoff URL) or is refused (120/100);
// a GET of the login URL answers the keep-alive poll; a GET of the logoff URL logs off (130/150).
// Start: HotspotPortal.exe [port] [user] [password]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HotspotPortal
{
    public class HotspotPortal : IDisposable
    {
        private const string LoginPath = "/wispr/login";
        private const string LogoffPath = "/wispr/logoff";

        private readonly TcpListener _listener;
        private readonly string _user;
        private readonly string _password;
        private readonly Thread _thread;
        private volatile bool _loggedIn;

        public int Port { get; private set; }

        /// <summary>
        /// Whether a client is logged in.
        /// </summary>
        public bool LoggedIn
        {
            get { return this._loggedIn; }
        }

        /// <summary>
        /// Listens on 127.0.0.1:port (0: any free port) for a client with these credentials.
        /// </summary>
        public HotspotPortal(int port, string user, string password)
        {
            this._user = user;
            this._password = password;
            this._listener = new TcpListener(IPAddress.Loopback, port);
            this._listener.Start();
            this.Port = ((IPEndPoint)this._listener.LocalEndpoint).Port;
            this._thread = new Thread(this.Serve);
            this._thread.IsBackground = true;
            this._thread.Start();
        }

        public void Dispose()
        {
            this._listener.Stop();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8099;
            using (HotspotPortal portal = new HotspotPortal(port, args.Length > 1 ? args[1] : "user", args.Length > 2 ? args[2] : "secret"))
            {
                Console.WriteLine("hotspot portal on http://127.0.0.1:{0}/ (also as HTTP proxy); Enter ends it", portal.Port);
                Console.ReadLine();
            }
        }

        private string Url(string path)
        {
            return "http://127.0.0.1:" + this.Port + path;
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = this._listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    // Stopped before this thread reached its first accept.
                    return;
                }
                try
                {
                    using (client)
                    {
                        this.Answer(client.GetStream());
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        // one request per connection: request line, headers, a body of Content-Length bytes
        private void Answer(NetworkStream stream)
        {
            string head = ReadHead(stream);
            string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] requestLine = lines[0].Split(' ');
            if (requestLine.Length < 2)
            {
                return;
            }
            int length = 0;
            foreach (string line in lines)
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    length = int.Parse(line.Substring(15).Trim());
                }
            }
            byte[] body = new byte[length];
            for (int read = 0; read < length;)
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0)
                {
                    break;
                }
                read += n;
            }
            string method = requestLine[0];
            string target = requestLine[1];
            // a proxy request names the whole URL
            string path = target.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? new Uri(target).AbsolutePath : target.Split('?')[0];
            bool own = target.StartsWith("/", StringComparison.Ordinal) || new Uri(target).Port == this.Port;

            if (own && path == LoginPath && method == "POST")
            {
                Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(body));
                string user;
                string password;
                this._loggedIn = form.TryGetValue("UserName", out user) && form.TryGetValue("Password", out password)
                                 && user == this._user && password == this._password;
                Send(stream, "200 OK", null, this.AuthenticationReply());
            }
            else if (own && path == LoginPath)
            {
                Send(stream, "200 OK", null, this.AuthenticationReply());
            }
            else if (own && path == LogoffPath)
            {
                this._loggedIn = false;
                Send(stream, "200 OK", null, Wispr("<LogoffReply><MessageType>130</MessageType><ResponseCode>150</ResponseCode></LogoffReply>"));
            }
            else if (this._loggedIn)
            {
                Send(stream, "200 OK", null, "<html><body>online</body></html>");
            }
            else
            {
                Send(stream, "302 Found", this.Url(LoginPath), Wispr(
                    "<Redirect><AccessProcedure>1.0</AccessProcedure><AccessLocation>stand-in</AccessLocation>"
                    + "<LocationName>Hotspot stand-in</LocationName><LoginURL>" + this.Url(LoginPath) + "</LoginURL>"
                    + "<AbortLoginURL>" + this.Url(LogoffPath) + "</AbortLoginURL>"
                    + "<MessageType>100</MessageType><ResponseCode>0</ResponseCode></Redirect>"));
            }
        }

        // 120 with 50 (login succeeded) or 100 (login failed)
        private string AuthenticationReply()
        {
            return Wispr("<AuthenticationReply><MessageType>120</MessageType><ResponseCode>" + (this._loggedIn ? "50" : "100")
                         + "</ResponseCode><ReplyMessage>" + (this._loggedIn ? "Login succeeded" : "Login failed") + "</ReplyMessage>"
                         + "<LoginResultsURL>" + this.Url(LoginPath) + "</LoginResultsURL><LogoffURL>" + this.Url(LogoffPath)
                         + "</LogoffURL></AuthenticationReply>");
        }

        private static string Wispr(string message)
        {
            return "<html><!--\r\n<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<WISPAccessGatewayParam>" + message
                   + "</WISPAccessGatewayParam>\r\n--></html>";
        }

        private static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    form[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                }
            }
            return form;
        }

        private static string ReadHead(NetworkStream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    break;
                }
                head.Append((char)b);
            }
            return head.ToString();
        }

        private static void Send(NetworkStream stream, string status, string location, string content)
        {
            byte[] body = Encoding.UTF8.GetBytes(content);
            string head = "HTTP/1.1 " + status + "\r\n" + (location == null ? "" : "Location: " + location + "\r\n")
                          + "Content-Type: text/html; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            byte[] h = Encoding.ASCII.GetBytes(head);
            stream.Write(h, 0, h.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
