using System;
using System.IO;
using System.Linq;
using MVShared.Model;
using Xunit;

namespace Project.Tests.MVSharedTests
{
    /// <summary>
    /// The error history of the access-error assistant keeps the newest N codes in its file and
    /// has them again when it is opened anew.
    /// </summary>
    public class PersistentErrorListTests
    {
        [Fact]
        public void KeepsTheLastEntriesAndReloadsThem()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mvshared-errorlist-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, "errors.bin");
            try
            {
                PersistentErrorList<int> list = new PersistentErrorList<int>(2, file, dir);
                list.Add(new ErrorInformation<int>(1001, "erste"));
                list.Add(new ErrorInformation<int>(1002, "zweite"));
                list.Add(new ErrorInformation<int>(1003, "dritte"));

                Assert.Equal(new[] { 1003, 1002 }, list.List.Select(e => e.errorCode).ToArray());

                PersistentErrorList<int> reloaded = new PersistentErrorList<int>(2, file);
                Assert.Equal(new[] { 1003, 1002 }, reloaded.List.Select(e => e.errorCode).ToArray());
                Assert.Equal("dritte", reloaded.List.First.Value.errorMessage);

                reloaded.Add(new ErrorInformation<int>(1004, "vierte"));
                Assert.Equal(new[] { 1004, 1003 }, new PersistentErrorList<int>(2, file).List.Select(e => e.errorCode).ToArray());
            }
            finally
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
