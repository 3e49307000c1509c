using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Project.Tests.Agents
{
    /// <summary>
    /// An HTTP device on 127.0.0.1 (or another loopback address) for the agent tests: every request gets the answer of the
    /// handler (method, path, request body) as text/html.
    /// </summary>
    public sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Func<string, string, string, string> handler;
        private readonly Thread thread;

        public LocalHttpServer(int port, Func<string, string, string, string> handler, string address = "127.0.0.1")
        {
            this.handler = handler;
            listener.Prefixes.Add("http://" + address + ":" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    string body;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream))
                        body = reader.ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes(handler(context.Request.HttpMethod, context.Request.Url.PathAndQuery, body));
                    context.Response.ContentType = "text/html";
                    context.Response.ContentLength64 = answer.Length;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
