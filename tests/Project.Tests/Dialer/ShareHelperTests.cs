using System;
using System.IO;
using MCommon.LocalShare;
using Xunit;

namespace Project.Tests.Dialer
{
    /// <summary>
    /// The elevated share helper as LocalShareHelper starts it: a command line it cannot read ends
    /// it with the exit code LocalShareHelper reads as InvalidCmdLine.
    /// </summary>
    public class ShareHelperTests
    {
        [Fact]
        public void BadCommandLineGivesInvalidCmdLine()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App.NetworkShares.exe");
            AppDomain domain = AppDomain.CreateDomain("share helper");
            try
            {
                // a known switch without its options, and an unknown switch
                Assert.Equal((int)LocalShareHelper_ReturnValues.InvalidCmdLine,
                             domain.ExecuteAssembly(exe, new[] { "/Delete_DISK_DRIVEShare" }));
                Assert.Equal((int)LocalShareHelper_ReturnValues.InvalidCmdLine,
                             domain.ExecuteAssembly(exe, new[] { "/FormatDisk", "/Name:x" }));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
