using System;
using System.Reflection;
using System.Runtime.Serialization;
using DlgManagerNS.Pages.PageDlgConnectionStatistics;
using Xunit;

namespace Project.Tests.Dialogs
{
    /// <summary>
    /// The texts the connection statistics dialog shows for a volume and an online time.
    /// </summary>
    public class ConnectionStatisticsTextTests
    {
        static string Call(string method, long value)
        {
            // the page's own formatting, without the WPF view model behind it
            object page = FormatterServices.GetUninitializedObject(typeof(VMLPageDlgConnectionStatistics));
            MethodInfo m = typeof(VMLPageDlgConnectionStatistics).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            return (string)m.Invoke(page, new object[] { value });
        }

        [Fact]
        public void OnlineTimeCountsHoursBeyondADay()
        {
            Assert.Equal("25:00:03", Call("ToSpecifiedTimeFormat", TimeSpan.FromSeconds(90003).Ticks));
            Assert.Equal("00:01:05", Call("ToSpecifiedTimeFormat", TimeSpan.FromSeconds(65).Ticks));
            Assert.Equal(string.Empty, Call("ToSpecifiedTimeFormat", 0));
        }

        [Fact]
        public void VolumeIsShownInBinaryMegabytes()
        {
            Assert.Equal((1.5).ToString("F"), Call("ToMegaByte", 1572864));
            Assert.Equal(string.Empty, Call("ToMegaByte", 0));
        }
    }
}
