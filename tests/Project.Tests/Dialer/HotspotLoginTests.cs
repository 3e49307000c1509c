using System;
using System.Collections.Concurrent;
using System.Net;
using System.Threading;
using MCommon.Dialer;
using MCommon.Dialer.HSSession;
using Welvetro.MSystemHlp.WLAN;
using Xunit;

namespace Project.Tests.Dialer
{
    /// <summary>
    /// The hotspot login of the hotspot dialer (its portal session as Connecting hands it out)
    /// against the stand-in WISPr portal, which is the HTTP proxy of the test as a hotspot is.
    /// </summary>
    public class HotspotLoginTests : IDisposable
    {
        private readonly HotspotPortal.HotspotPortal _portal = new HotspotPortal.HotspotPortal(0, "kunde@example.org", "geheim");
        private readonly IWebProxy _proxy = WebRequest.DefaultWebProxy;
        private readonly BlockingCollection<Tuple<WLANCONNSTATE, WLANERRES>> _events = new BlockingCollection<Tuple<WLANCONNSTATE, WLANERRES>>();

        public HotspotLoginTests()
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + this._portal.Port);
            Connecting.TalvoZoHSSession = null;
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = this._proxy;
            Connecting.TalvoZoHSSession = null;
            this._portal.Dispose();
        }

        private long OnSessionEvent(IntPtr hConnection, TalvoZoHSSession.MSG_WLANCB eType, long wparam, object lparam)
        {
            if (eType == TalvoZoHSSession.MSG_WLANCB.WLANCONNEVENT)
            {
                this._events.Add(Tuple.Create((WLANCONNSTATE)wparam, (WLANERRES)lparam));
            }
            return 1;
        }

        // the last event of the login: CONNECTED or DISCONNECTED
        private Tuple<WLANCONNSTATE, WLANERRES> Login(string password)
        {
            Connecting.TalvoZoHSSession.Connect(IntPtr.Zero, this.OnSessionEvent, new ManualResetEvent(false), "talvozo",
                                                "kunde@example.org", password, WlanHotspotAuthentication.Whispr);
            Tuple<WLANCONNSTATE, WLANERRES> e;
            do
            {
                Assert.True(this._events.TryTake(out e, 60000), "no answer of the hotspot session");
            }
            while (e.Item1 != WLANCONNSTATE.CONNECTED && e.Item1 != WLANCONNSTATE.DISCONNECTED);
            return e;
        }

        [Fact]
        public void LoginAndLogoff()
        {
            Assert.Equal(Tuple.Create(WLANCONNSTATE.CONNECTED, WLANERRES.NONE), this.Login("geheim"));
            Assert.True(this._portal.LoggedIn);
            Assert.True(Connecting.IsTalvoZoHSSessionAlive);
            Assert.NotNull(Connecting.GetTalvoZoDialerSession());

            Assert.Equal(WLANERRES.NONE, Connecting.TalvoZoHSSession.Hangup(IntPtr.Zero));
            Assert.False(this._portal.LoggedIn);
            Assert.False(Connecting.IsTalvoZoHSSessionAlive);
        }

        [Fact]
        public void LoginWithFormCharactersInPassword()
        {
            using (HotspotPortal.HotspotPortal portal = new HotspotPortal.HotspotPortal(0, "kunde@example.org", "ge&heim+50%"))
            {
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + portal.Port);
                Assert.Equal(Tuple.Create(WLANCONNSTATE.CONNECTED, WLANERRES.NONE), this.Login("ge&heim+50%"));
                Assert.True(portal.LoggedIn);
                Assert.Equal(WLANERRES.NONE, Connecting.TalvoZoHSSession.Hangup(IntPtr.Zero));
            }
        }

        [Fact]
        public void RefusedLogin()
        {
            Assert.Equal(Tuple.Create(WLANCONNSTATE.DISCONNECTED, WLANERRES.TALVOZO_ACCESSNOTGRANTED), this.Login("falsch"));
            Assert.False(this._portal.LoggedIn);
            Assert.False(Connecting.IsTalvoZoHSSessionAlive);

            WebExceptionStatus status;
            string reply;
            Assert.Equal((long)WLANERRES.TALVOZO_ACCESSNOTGRANTED, Connecting.TalvoZoHSSession.GetLastErrorExtInfo(out status, out reply));
            Assert.Equal("Login failed", reply);
        }
    }
}
