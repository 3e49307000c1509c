using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Welvetro.MInfraIS2;
using Xunit;

namespace Project.Tests.Service
{
    public partial class ServiceTests
    {
        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>
        /// TCP sockets of this process that listen (the in-process agent hosts listen on
        /// loopback ports of their own): /proc/self/net/tcp rows whose inode is one of this
        /// process's socket descriptors.
        /// </summary>
        private static int ListeningPorts()
        {
            HashSet<string> sockets = new HashSet<string>();
            byte[] buffer = new byte[256];
            foreach (string fd in Directory.GetFiles("/proc/self/fd"))
            {
                int length = readlink(fd, buffer, buffer.Length);
                string target = length > 0 ? Encoding.ASCII.GetString(buffer, 0, length) : string.Empty;
                if (target.StartsWith("socket:["))
                    sockets.Add(target.Substring(8, target.Length - 9));
            }
            return File.ReadAllLines("/proc/self/net/tcp").Skip(1).Concat(File.ReadAllLines("/proc/self/net/tcp6").Skip(1))
                .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Count(row => row[3] == "0A" && sockets.Contains(row[9]));
        }

        /// <summary>
        /// The agent hosts and channels a scan opens are closed when it stops: as many ports
        /// listen as before the scan.
        /// </summary>
        [Fact]
        public void StoppedScanClosesTheHostsItOpened()
        {
            RecordingClientCallback callback = new RecordingClientCallback();
            Guid id = Guid.NewGuid();
            IClientInfo client = Registered(callback, id);
            try
            {
                int before = ListeningPorts();
                client.StartScan(id, 1, new StartScanParams { ClientDataRootPath = root });
                Assert.True(callback.WaitFor("ServiceState Changed True", 180000));
                Assert.True(ListeningPorts() > before);

                client.StopScan(id);
                Assert.True(callback.WaitFor("ServiceState Changed False", 180000));
                DateTime end = DateTime.Now.AddSeconds(60);
                while (ListeningPorts() > before && DateTime.Now < end)
                    System.Threading.Thread.Sleep(500);
                Assert.InRange(ListeningPorts(), 0, before);
            }
            finally
            {
                Drop(client);
            }
        }
    }
}
