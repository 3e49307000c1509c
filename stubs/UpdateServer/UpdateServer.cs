// Stand-in for the program's update server, listening on 127.0.0.1: it answers GET requests
// below /netzmanager/ with the files of the "files" folder beside it (update.ini, HotspotDB.xml,
// PushNotifications.xml, the repeater firmware W100_1.1.0.bin) and 404 for anything else. The
// program reaches it through its setting UpdateServerUri (default http://127.0.0.1:8733/netzmanager/).
// update.ini also carries the firmware information (one section per product class and model).
// Start: UpdateServer.exe [port] [folder]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UpdateServer
{
    public static class Program
    {
        const string BasePath = "/netzmanager/";

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8733;
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files");
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("update server on http://127.0.0.1:{0}{1} serving {2}", port, BasePath, folder);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                    Answer(client.GetStream(), folder);
            }
        }

        static void Answer(NetworkStream stream, string folder)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            string path = request.Length > 1 ? Uri.UnescapeDataString(request[1].Split('?')[0]) : string.Empty;
            string name = path.StartsWith(BasePath) ? path.Substring(BasePath.Length) : null;
            string file = string.IsNullOrEmpty(name) || name.Contains("/") || name.Contains("..") ? null : Path.Combine(folder, name);
            byte[] body = request[0] == "GET" && file != null && File.Exists(file) ? File.ReadAllBytes(file) : null;
            string head = body != null
                ? "HTTP/1.0 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: " + body.Length + "\r\n\r\n"
                : "HTTP/1.0 404 Not Found\r\nContent-Length: 0\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            if (body != null)
                stream.Write(body, 0, body.Length);
            Console.WriteLine("{0} {1} -> {2}", request[0], path, body != null ? "200" : "404");
        }
    }
}
