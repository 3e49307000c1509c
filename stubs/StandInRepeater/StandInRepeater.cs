// Stand-in for a repeater (a device is not rebuilt here): a plain HTTP server on 127.0.0.1 for runs
// and tests of the firmware-update wizard. It answers the status query the wizard posts to
// /html/getstatus.cgi ("Object,Param1|Param2|..." answered as Object,"value1"|"value2"|... with its
// model, serial and firmware version) and takes a firmware image posted as multipart/form-data
// field "imagefilename" to /html/management/uploadimage.cgi. The image is the stand-in's own plain
// format: a text line "Version=<version>". A taken image is answered with the page the query names
// (RequestFile); then the repeater restarts: it refuses connections for RestartDelay and comes back
// with the image's version. An image without a version line is answered with an empty page and
// changes nothing.
namespace StandInRepeater
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    public sealed class StandInRepeater : IDisposable
    {
        private readonly object _lock = new object();
        private readonly string _model;
        private readonly string _serial;
        private HttpListener _listener;
        private bool _disposed;

        public StandInRepeater(string model, string serial, string firmwareVersion)
        {
            _model = model;
            _serial = serial;
            FirmwareVersion = firmwareVersion;
            RestartDelay = TimeSpan.FromSeconds(30);
        }

        public TimeSpan RestartDelay { get; set; }
        public string FirmwareVersion { get; private set; }
        public int Port { get; private set; }

        /// <summary>The address the wizard is given as the repeater's IP address.</summary>
        public string Address
        {
            get { return "127.0.0.1:" + Port; }
        }

        /// <summary>Number of images taken so far.</summary>
        public int Uploads { get; private set; }

        /// <summary>Port 0 takes a free port.</summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            Listen();
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _disposed = true;
                if (_listener != null)
                    _listener.Close();
                _listener = null;
            }
        }

        private void Listen()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            lock (_lock)
            {
                if (_disposed)
                    return;
                listener.Start();
                _listener = listener;
            }
            new Thread(() => Serve(listener)) { IsBackground = true, Name = "StandInRepeater" }.Start();
        }

        private void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string newVersion = null;
                try
                {
                    newVersion = Answer(ctx);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("stand-in repeater: " + ex.Message);
                }
                if (newVersion != null)
                {
                    Restart(listener, newVersion);
                    return;
                }
            }
        }

        /// <summary>The new firmware version when an image was taken, else null.</summary>
        private string Answer(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                req.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            string path = req.Url.AbsolutePath;
            string newVersion = null;
            string answer;
            if (req.HttpMethod == "POST" && path == "/html/getstatus.cgi")
            {
                answer = Status(Encoding.ASCII.GetString(body).Trim());
            }
            else if (req.HttpMethod == "POST" && path == "/html/management/uploadimage.cgi")
            {
                byte[] image = FormField(req.ContentType, body, "imagefilename");
                newVersion = image == null ? null : ImageVersion(image);
                answer = newVersion == null ? string.Empty
                    : "<html><body>" + req.QueryString["RequestFile"] + ": firmware " + newVersion + " is being written, the repeater restarts.</body></html>";
                if (newVersion != null)
                    Uploads++;
            }
            else
            {
                answer = null;
            }
            ctx.Response.StatusCode = answer == null ? 404 : 200;
            byte[] bytes = Encoding.ASCII.GetBytes(answer ?? string.Empty);
            ctx.Response.ContentType = "text/html";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
            Console.WriteLine("{0} {1} -> {2}", req.HttpMethod, req.Url.PathAndQuery, ctx.Response.StatusCode);
            return newVersion;
        }

        /// <summary>"Object,Param1|Param2" answered with the values this repeater has.</summary>
        private string Status(string query)
        {
            int comma = query.IndexOf(',');
            if (comma < 0 || query.Substring(0, comma) != "InternetGatewayDevice.DeviceInfo")
                return null;
            StringBuilder sb = new StringBuilder(query.Substring(0, comma + 1));
            foreach (string name in query.Substring(comma + 1).Split('|'))
            {
                string value;
                switch (name)
                {
                    case "SoftwareVersion": value = FirmwareVersion; break;
                    case "SerialNumber": value = _serial; break;
                    case "ModelName": value = _model; break;
                    default: value = string.Empty; break;
                }
                sb.Append('"').Append(value).Append("\"|");
            }
            return sb.ToString();
        }

        /// <summary>Refuses connections for RestartDelay, then answers with the new version.</summary>
        private void Restart(HttpListener listener, string newVersion)
        {
            Console.WriteLine("stand-in repeater restarts with firmware {0}", newVersion);
            listener.Close();
            Thread.Sleep(RestartDelay);
            FirmwareVersion = newVersion;
            Listen();
        }

        private static string ImageVersion(byte[] image)
        {
            using (StringReader reader = new StringReader(Encoding.ASCII.GetString(image)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("Version=") && line.Length > "Version=".Length)
                        return line.Substring("Version=".Length).Trim();
                }
            }
            return null;
        }

        /// <summary>The content of one field of a multipart/form-data body, or null.</summary>
        private static byte[] FormField(string contentType, byte[] body, string field)
        {
            int b = contentType == null ? -1 : contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0)
                return null;
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + contentType.Substring(b + "boundary=".Length).Trim('"'));
            byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            int pos = IndexOf(body, delimiter, 0);
            while (pos >= 0)
            {
                int headStart = pos + delimiter.Length + 2;
                int contentStart = IndexOf(body, headerEnd, headStart);
                if (contentStart < 0)
                    return null;
                string headers = Encoding.ASCII.GetString(body, headStart, contentStart - headStart);
                contentStart += headerEnd.Length;
                int next = IndexOf(body, delimiter, contentStart);
                if (next < 0)
                    return null;
                if (headers.Contains("name=\"" + field + "\""))
                {
                    byte[] content = new byte[next - 2 - contentStart];
                    Array.Copy(body, contentStart, content, 0, content.Length);
                    return content;
                }
                pos = next;
            }
            return null;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int start)
        {
            for (int i = start; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
