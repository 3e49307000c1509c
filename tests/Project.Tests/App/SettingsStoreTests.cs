using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using BELVOLIA.Pages.PageNetworkOverview;
using BELVOLIA.Pages.PageShares;
using BELVOLIA.Shared;
using BELVOLIA.Shared.Model;
using BELVOLIA.Shared.Settings;
using BELVOLIA.Shared.View.Helper;
using ELBEREN.CoreStorage;
using MVShared.Model;
using MVShared.MView;
using MVShared.View.Helper;
using Project.Tests.MCommonTests;
using Xunit;

namespace Project.Tests.App
{
    /// <summary>
    /// The program's per-user settings: attributes of the user's configuration document (and the
    /// login data document), binary view states beside it, written through on every change.
    /// </summary>
    [Collection("ProgramSettings")]
    public class SettingsStoreTests
    {
        static string UserFile
        {
            get { return "User" + System.Environment.UserName.ToLower().Replace('.', '_').Trim() + "Config.xml"; }
        }

        static void ForgetCachedDocuments()
        {
            ConfigUser.UserConfig = null;
            SecureStore.UserConfig = null;
        }

        [Fact]
        public void ChangedSettingsAreWrittenToTheUsersConfigurationAtOnce()
        {
            using (new TempAppData())
            {
                ForgetCachedDocuments();
                Configuration config = new Configuration();

                config.StartAppMode = StartAppMode.MiniNM;
                config.ServiceScanMode = ScanMode.high;
                config.MinimizeOnClose = true;
                ConfigUser.NumberOfNetzmanagerStarts = 3;
                ConfigUser.LastActivePageIDAppStack = new[] { PageIDApp.PageConnOverview, PageIDApp.PageSettings };

                XmlDocument stored = ELBERENCoreStorage.ReadDocument(ELBERENStorageLocation.Configuration, UserFile);
                Assert.NotNull(stored);
                XmlElement root = stored.DocumentElement;
                Assert.Equal("ConfigUser", root.Name);
                Assert.Equal(StartAppMode.MiniNM, (StartAppMode)Enum.Parse(typeof(StartAppMode), root.GetAttribute("StartAppMode")));
                Assert.Equal(ScanMode.high, (ScanMode)Enum.Parse(typeof(ScanMode), root.GetAttribute("ServiceScanMode")));
                Assert.Equal("True", root.GetAttribute("MinimizeOnClose"));
                Assert.Equal("3", root.GetAttribute("NumberOfNetzmanagerStarts"));
                XmlNodeList pages = root.SelectNodes("PageIDApps/PageIDApp");
                Assert.Equal(2, pages.Count);
                Assert.Equal(PageIDApp.PageConnOverview, (PageIDApp)Enum.Parse(typeof(PageIDApp), pages[0].InnerText, true));

                Assert.Equal(StartAppMode.MiniNM, config.StartAppMode);
                Assert.Equal(ScanMode.high, config.ServiceScanMode);
                Assert.True(config.MinimizeOnClose);
                Assert.Equal(3u, ConfigUser.NumberOfNetzmanagerStarts);
                Assert.Equal(new[] { PageIDApp.PageConnOverview, PageIDApp.PageSettings }, ConfigUser.LastActivePageIDAppStack);
            }
        }

        [Fact]
        public void MissingOrUnknownValuesGiveTheDefaults()
        {
            using (new TempAppData())
            {
                ForgetCachedDocuments();
                Assert.Equal(StartAppMode.Full, ConfigUser.StartAppMode);
                Assert.Equal(ScanMode.NotScanning, ConfigUser.ServiceScanMode);
                Assert.Equal(0u, ConfigUser.NumberOfNetzmanagerStarts);
                Assert.True(ConfigUser.MiniNMVisibility);

                ConfigUser.UserConfig.DocumentElement.SetAttribute("StartAppMode", "SomethingElse");
                Assert.Equal(StartAppMode.Full, ConfigUser.StartAppMode);
            }
        }

        [Fact]
        public void ADateWrittenUnderAnotherCultureReadsAsTheDefault()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            using (new TempAppData())
            {
                try
                {
                    ForgetCachedDocuments();
                    CultureInfo.CurrentCulture = new CultureInfo("en-US");
                    ConfigUser.LastOnlineUpdateCheck = new DateTime(2026, 12, 13, 18, 30, 0);

                    CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                    Assert.Equal(DateTime.MinValue, ConfigUser.LastOnlineUpdateCheck);
                }
                finally
                {
                    CultureInfo.CurrentCulture = culture;
                }
            }
        }

        [Fact]
        public void LoginDataAndViewStatesSurviveAFreshRead()
        {
            using (TempAppData dir = new TempAppData())
            {
                ForgetCachedDocuments();
                Configuration config = new Configuration();
                config.EMailUser = "hotspot@example.invalid";
                config.StartGalraTiaVPN = true;
                ConfigUser.VisualStateShares = new VisualStateShares { ExpanderOwnSharesIsExpanded = true, ViewSelectorNetworkShares = 2 };

                ForgetCachedDocuments();
                Assert.Equal("hotspot@example.invalid", config.EMailUser);
                Assert.True(config.StartGalraTiaVPN);
                VisualStateShares state = ConfigUser.VisualStateShares;
                Assert.NotNull(state);
                Assert.True(state.ExpanderOwnSharesIsExpanded);
                Assert.Equal(2u, state.ViewSelectorNetworkShares);
            }
        }

        [Fact]
        public void ViewStateFilesLoadTheStoredTypesAndNoOther()
        {
            using (new TempAppData())
            {
                ForgetCachedDocuments();
                Guid device = Guid.NewGuid();
                ConfigUser.VisualStateShares = new VisualStateShares { VMDNetworkShareCategorys = new List<VMDNetworkShareCategory> {
                    new VMDNetworkShareCategory { BaseObID = device, CategoryName = "NAS", VisibilityState = MVNetworkDeviceVisibility.Mounted } } };
                ConfigUser.GuiWndPlacement = new WINDOWPLACEMENTWrapper(new WINDOWPLACEMENT { showCmd = 1, maxPosition = new POINT(-1, -1), normalPosition = new RECT(10, 20, 300, 400) });
                ConfigUser.VisualStateNetworkOverview = new VisualStateNetworkOverview { IsListViewActive = true };

                VMDNetworkShareCategory category = ConfigUser.VisualStateShares.VMDNetworkShareCategorys[0];
                Assert.Equal(device, category.BaseObID);
                Assert.Equal(MVNetworkDeviceVisibility.Mounted, category.VisibilityState);
                Assert.Equal(-1, ConfigUser.GuiWndPlacement.wp.maxPosition.Y);
                Assert.Equal(400, ConfigUser.GuiWndPlacement.wp.normalPosition.Bottom);
                Assert.True(ConfigUser.VisualStateNetworkOverview.IsListViewActive);

                ConfigUser.SetUserConfigData(ConfigUser.ObjectToByteArray(new ArrayList { "other" }), "VisualStateShares");
                Assert.Null(ConfigUser.ByteArrayToObject(ConfigUser.GetUserConfigData("VisualStateShares")));
            }
        }
    }
}
