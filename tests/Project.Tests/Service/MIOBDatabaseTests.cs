using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using MInfraIS2Mgmt;
using MInfraIS2Mgmt.MIOBDatabase;
using MInfraIS2Mgmt.MIOBSignals;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Xunit;

namespace Project.Tests.Service
{
    public class MIOBDatabaseTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "miobdb-" + Guid.NewGuid().ToString("N"));
        private readonly RecordingClientCallback client = new RecordingClientCallback();
        private readonly ManagMIOBSignalsImpl signals = new ManagMIOBSignalsImpl();

        public MIOBDatabaseTests()
        {
            Managers.MIOBSignals = signals;
            signals.AddClient(Guid.NewGuid(), client);
        }

        public void Dispose()
        {
            Managers.MIOBSignals = null;
            Directory.Delete(root, true);
        }

        [Fact]
        public void ObjectIsStoredEncryptedReloadedAndDeleted()
        {
            IManagMIOBDatabase db = new ManagMIOBDatabaseImpl(root);
            CMIOB_Adapter created = db.GetOrCreateCMIOB_Adapter("dev-1");
            Assert.Contains("Adapter NewData dev-1 ", client.Received);

            CMIOB_Adapter change = new CMIOB_Adapter("dev-1");
            change.Name = "Realtek LAN";
            signals.InfoCMIOB_AdapterChange(change);
            Assert.Contains("Adapter Changed dev-1 Realtek LAN", client.Received);
            string file = Directory.GetFiles(root).Single();
            Assert.EndsWith("CMIOB_Adapter@br" + created.ID.ToString("N"), file);
            Assert.DoesNotContain("Realtek", Encoding.ASCII.GetString(File.ReadAllBytes(file)));

            // A second open of the same folder reads the object back from its file.
            db = new ManagMIOBDatabaseImpl(root);
            CMIOB_Adapter reloaded = db.FindCMIOB_Adapter("dev-1");
            Assert.Equal("Realtek LAN", reloaded.Name);
            Assert.Equal(created.ID, reloaded.ID);
            Assert.Single(db.GetCMIOB_AdapterList());

            // An unchanged copy is no change for the clients.
            int before = client.Received.Count;
            signals.InfoCMIOB_AdapterChange(reloaded);
            Assert.Equal(before, client.Received.Count);

            change.DeletionPending = true;
            signals.InfoCMIOB_AdapterChange(change);
            Assert.Contains("Adapter Delete dev-1 Realtek LAN", client.Received);
            Assert.Empty(Directory.GetFiles(root));
            db = new ManagMIOBDatabaseImpl(root);
            Assert.Null(db.FindCMIOB_Adapter("dev-1"));
        }

        [Fact]
        public void OldXmlFileIsMigratedToAnEncryptedFile()
        {
            Directory.CreateDirectory(root);
            CMIOB_TR64Router router = new CMIOB_TR64Router("SN4711");
            router.Modelname = "Speedport";
            string xml = Path.Combine(root, "CMIOB_TR64Router@SN4711.xml");
            using (FileStream stream = File.Create(xml))
                new DataContractSerializer(typeof(CMIOB_TR64Router)).WriteObject(stream, router);

            IManagMIOBDatabase db = new ManagMIOBDatabaseImpl(root);
            Assert.Equal("Speedport", db.FindCMIOB_TR64Router("SN4711").Modelname);
            Assert.False(File.Exists(xml));
            Assert.True(File.Exists(Path.Combine(root, "CMIOB_TR64Router@brSN4711")));

            db = new ManagMIOBDatabaseImpl(root);
            Assert.Equal(router.ID, db.GetCMIOB_TR64RouterList().Single().ID);
        }

        [Fact]
        public void ClientsGetOnlyTheKindsTheirMaskSelects()
        {
            Guid other = Guid.NewGuid();
            RecordingClientCallback routerOnly = new RecordingClientCallback();
            signals.AddClient(other, routerOnly);
            Assert.Equal(CommonReturn.CommonReturn_OK, signals.SelectMask(other, CMIOBObjectMask.TR64Router));
            Assert.Equal(CommonReturn.Unexpected, signals.SelectMask(Guid.NewGuid(), CMIOBObjectMask.All));

            IManagMIOBDatabase db = new ManagMIOBDatabaseImpl(root);
            db.GetOrCreateCMIOB_UPnPDevice("uuid:1");
            db.GetOrCreateCMIOB_TR64Router("SN1");
            Assert.Equal(new[] { "TR64Router NewData SN1" }, routerOnly.Received);
            Assert.Contains("UPnPDevice NewData uuid:1", client.Received);
        }
    }
}
