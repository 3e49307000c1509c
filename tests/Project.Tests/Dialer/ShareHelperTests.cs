using System;
using System.IO;
using MCommon.LocalShare;
using Xunit;

namespace Project.Tests.Dialer
{
    /// <summary>
    /// The elevated share helper as LocalShareHelper starts it from the program's folder, and a
    /// command line it cannot read, which ends it with the exit code LocalShareHelper reads as
    /// InvalidCmdLine.
    /// </summary>
    public class ShareHelperTests
    {
        [Fact]
        public void DeleteShareStartsTheHelperBesideTheProgram()
        {
            // the helper is where the build puts it, beside the program; the program is started
            // with another working folder (e.g. from a shortcut)
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetTempPath();
            try
            {
                // the helper's own exit code comes back (here, without WMI, the runtime's for its
                // failure): not ExeNotFound, nor the Unknown_Failure of a helper that did not run
                LocalShareHelper_ReturnValues ret = LocalShareHelper.DeleteDISK_DRIVEShare("Daten");
                Assert.NotEqual(LocalShareHelper_ReturnValues.ExeNotFound, ret);
                Assert.NotEqual(LocalShareHelper_ReturnValues.Unknown_Failure, ret);
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }

        [Fact]
        public void BadCommandLineGivesInvalidCmdLine()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Netzmanager_Freigabe_Verwaltung.exe");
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
