using System;
using System.Collections.Generic;
using MCommon;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Web;
using Xunit;

namespace Project.Tests.MCommonTests
{
    /// <summary>
    /// The client model as the program joins it (ModelMain with its ClientInfoMain and callback
    /// object): a lost list is signalled object by object and read again. (A pushed change merged
    /// and answering a query rests on the service's state: ServiceTests.PushedChangeIsMergedAndAnswersTheQuery.)
    /// </summary>
    public class ClientModelTests
    {
        /// <summary>
        /// A file server with one visible share, seen or not seen on the LAN adapter.
        /// </summary>
        static CMIOB_IPMac FileServer(Visibility onAdapter)
        {
            CMIOB_IPMac host = new CMIOB_IPMac(MACAddress.Parse("00:11:22:33:44:55"), MACAddress.Parse("00:00:00:00:00:00"));
            host.NBShareList.SharesEx = new[] { new NBShare("Musik") { IsSeen = true } };
            host.Adapter_RefList.Add("{LAN}", DateTime.Now, onAdapter, "", true, "", "", "");
            return host;
        }

        static ModelMain ConnectedModel()
        {
            ModelMain model = new ModelMain();
            model.MISClientMain.Connect(model.MISClientCBImpl);
            return model;
        }

        [Fact]
        public void ListLossSignalsEveryObjectAsDeletedAndRefetches()
        {
            ModelMain model = ConnectedModel();
            ListService service = new ListService { IPMacs = new[] { FileServer(Visibility.Detected) } };
            model.MISClientCBImpl.GetIPMacList(service);
            List<MISCBCustomEventArgs<CMIOB_IPMac>> lost = new List<MISCBCustomEventArgs<CMIOB_IPMac>>();
            model.MISClientCBImpl.InfoCMIOB_IPMac_Changed += (s, e) => lost.Add(e);

            model.MISClientCBImpl.ClearAllListsWithSignals();

            Assert.Single(lost);
            Assert.Equal(SignalTyp.ListLost, lost[0].SignalTyp);
            Assert.Equal(Visibility.Deleted, lost[0].Data._Visibility);
            service.IPMacs = new CMIOB_IPMac[0];
            Assert.Empty(model.MISClientCBImpl.GetIPMacList(service));
            Assert.Equal(2, service.IPMacListCalls);
        }
    }
}
