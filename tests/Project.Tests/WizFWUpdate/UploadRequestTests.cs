using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using WizFWUpdateNS.Shared.Model;
using Xunit;

namespace Project.Tests.WizFWUpdate
{
    public class UploadRequestTests
    {
        [Fact]
        public void ImageIsPostedAsMultipartFieldAndTheDevicesAnswerIsReturned()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string image = Path.Combine(Path.GetTempPath(), "wizfw-image-" + Guid.NewGuid().ToString("N") + ".bin");
            byte[] content = new byte[100 * 1024];
            new Random(7).NextBytes(content);
            File.WriteAllBytes(image, content);

            string method = null, pathAndQuery = null, contentType = null;
            byte[] body = null;
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                Thread server = new Thread(() =>
                {
                    HttpListenerContext ctx = listener.GetContext();
                    method = ctx.Request.HttpMethod;
                    pathAndQuery = ctx.Request.Url.PathAndQuery;
                    contentType = ctx.Request.ContentType;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ctx.Request.InputStream.CopyTo(ms);
                        body = ms.ToArray();
                    }
                    byte[] answer = Encoding.ASCII.GetBytes("upload accepted");
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                });
                server.Start();

                string response = new HttpUploader().UploadFile(image, "http://127.0.0.1:" + port + "/html/management/uploadimage.cgi", null, "RequestFile=html/management/firmware.gz.html");
                server.Join();

                Assert.Equal("upload accepted", response);
            }
            File.Delete(image);

            Assert.Equal("POST", method);
            Assert.Equal("/html/management/uploadimage.cgi?RequestFile=html/management/firmware.gz.html", pathAndQuery);
            Assert.StartsWith("multipart/form-data; boundary=", contentType);
            string boundary = contentType.Substring("multipart/form-data; boundary=".Length);
            byte[] head = Encoding.ASCII.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"imagefilename\"; filename=\""
                + Path.GetFileName(image) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            byte[] tail = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
            byte[] expected = new byte[head.Length + content.Length + tail.Length];
            head.CopyTo(expected, 0);
            content.CopyTo(expected, head.Length);
            tail.CopyTo(expected, head.Length + content.Length);
            Assert.Equal(expected, body);
        }
    }
}
