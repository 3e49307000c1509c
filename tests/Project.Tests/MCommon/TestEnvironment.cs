using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Project.Tests.MCommonTests
{
    /// <summary>
    /// Points the user's data folder (ApplicationData, where storage and updates write) at a fresh
    /// temporary folder for the life of the object.
    /// </summary>
    internal sealed class TempAppData : IDisposable
    {
        readonly string _old;
        public readonly string Root;

        public TempAppData()
        {
            _old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Root = Path.Combine(Path.GetTempPath(), "mcommon-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _old);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Stand-in update server for the tests: serves fixed files from 127.0.0.1.
    /// </summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        public readonly string BaseUri;

        public LocalHttpServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUri = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUri);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Add(string name, string content)
        {
            lock (_files)
                _files[name] = Encoding.UTF8.GetBytes(content);
        }

        public void Add(string name, byte[] content) { lock (_files) _files[name] = content; }

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                byte[] body;
                lock (_files)
                    _files.TryGetValue(ctx.Request.Url.AbsolutePath.TrimStart('/'), out body);
                ctx.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
