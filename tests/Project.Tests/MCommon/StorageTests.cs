using System.Xml;
using ELBEREN.CoreStorage;
using Xunit;

namespace Project.Tests.MCommonTests
{
    public class StorageTests
    {
        [Fact]
        public void UserConfigurationIsWrittenAndReadBack()
        {
            using (new TempAppData())
            {
                XmlDocument config = ELBERENCoreStorage.GetUser2Configuration("Usertester", "ConfigUser");
                config.DocumentElement.SetAttribute("LastAccessType", "WLAN");
                ELBERENCoreStorage.WriteUser2Configuration("Usertester", "ConfigUser");

                XmlDocument stored = ELBERENCoreStorage.ReadDocument(ELBERENStorageLocation.Configuration,
                    ELBERENCoreStorage.GetConfigFilename("Usertester"));
                Assert.Equal("ConfigUser", stored.DocumentElement.Name);
                Assert.Equal("WLAN", stored.DocumentElement.GetAttribute("LastAccessType"));
            }
        }

        [Fact]
        public void WritingNoDocumentResetsTheStoredData()
        {
            using (new TempAppData())
            {
                XmlDocument data = ELBERENCoreStorage.GetUser2Datas("reset", "LORRAVEXUserConfig");
                data.DocumentElement.SetAttribute("EMailUser", "someone");
                ELBERENCoreStorage.WriteUser2Datas("reset", "LORRAVEXUserConfig");

                ELBERENCoreStorage.WriteDocument(ELBERENStorageLocation.UserSpecData, ELBERENCoreStorage.GetDataFilename("reset"), null);

                Assert.Null(ELBERENCoreStorage.ReadDocument(ELBERENStorageLocation.UserSpecData, ELBERENCoreStorage.GetDataFilename("reset")));
                Assert.Equal("", ELBERENCoreStorage.GetUser2Datas("reset", "LORRAVEXUserConfig").DocumentElement.GetAttribute("EMailUser"));
            }
        }
    }
}
