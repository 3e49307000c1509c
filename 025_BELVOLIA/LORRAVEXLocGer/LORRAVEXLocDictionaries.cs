using System.Windows;
using System.Windows.Documents;

namespace LORRAVEXLocGer
{
    // One dictionary per property of BELVOLIA.Shared.View.Helper.LORRAVEXLanguageResourceContainer
    // (class name "LORRAVEXLoc" + property). Pages carry their title (PAGE_CONTENT_TITLE2, the
    // breadcrumb text of the top bar); the share errors their message (Text).
    public class LORRAVEXLocNavigLeft : ResourceDictionary
    {
        public LORRAVEXLocNavigLeft()
        {
            this["PAGE_CONTENT_TITLE2"] = "Navigation";
        }
    }

    public class LORRAVEXLocPageConnCnfNetw2 : ResourceDictionary
    {
        public LORRAVEXLocPageConnCnfNetw2()
        {
            this["PAGE_CONTENT_TITLE2"] = "Verbindungen";
        }
    }

    public class LORRAVEXLocPageShares : ResourceDictionary
    {
        public LORRAVEXLocPageShares()
        {
            this["PAGE_CONTENT_TITLE2"] = "Freigaben";
        }
    }

    public class LORRAVEXLocPageConnOverview : ResourceDictionary
    {
        public LORRAVEXLocPageConnOverview()
        {
            this["PAGE_CONTENT_TITLE2"] = "Verbindungsübersicht";
        }
    }

    public class LORRAVEXLocPageCnfConnHomeLAN : ResourceDictionary
    {
        public LORRAVEXLocPageCnfConnHomeLAN()
        {
            this["PAGE_CONTENT_TITLE2"] = "Heimnetz";
        }
    }

    public class LORRAVEXLocPageConnTest : ResourceDictionary
    {
        public LORRAVEXLocPageConnTest()
        {
            this["PAGE_CONTENT_TITLE2"] = "Verbindungstest";
        }
    }

    public class LORRAVEXLocPageHotspotSearchConn : ResourceDictionary
    {
        public LORRAVEXLocPageHotspotSearchConn()
        {
            this["PAGE_CONTENT_TITLE2"] = "HotSpot-Suche";
        }
    }

    public class LORRAVEXLocPageNetworkOverview : ResourceDictionary
    {
        public LORRAVEXLocPageNetworkOverview()
        {
            this["PAGE_CONTENT_TITLE2"] = "Netzwerkübersicht";
        }
    }

    public class LORRAVEXLocPageRouterCnfOverview : ResourceDictionary
    {
        public LORRAVEXLocPageRouterCnfOverview()
        {
            this["PAGE_CONTENT_TITLE2"] = "Router";
        }
    }

    public class LORRAVEXLocPageSystemDiag : ResourceDictionary
    {
        public LORRAVEXLocPageSystemDiag()
        {
            this["PAGE_CONTENT_TITLE2"] = "Systemdiagnose";
        }
    }

    public class LORRAVEXLocPageInetLinks : ResourceDictionary
    {
        public LORRAVEXLocPageInetLinks()
        {
            this["PAGE_CONTENT_TITLE2"] = "Internet-Links";
        }
    }

    public class LORRAVEXLocPageFAQ : ResourceDictionary
    {
        public LORRAVEXLocPageFAQ()
        {
            this["PAGE_CONTENT_TITLE2"] = "Häufige Fragen";
        }
    }

    public class LORRAVEXLocPageSecure : ResourceDictionary
    {
        public LORRAVEXLocPageSecure()
        {
            this["PAGE_CONTENT_TITLE2"] = "Sicherheit";
        }
    }

    public class LORRAVEXLocPageHelpErrorDiag : ResourceDictionary
    {
        public LORRAVEXLocPageHelpErrorDiag()
        {
            this["PAGE_CONTENT_TITLE2"] = "Hilfe";
        }
    }

    public class LORRAVEXLocPageStatusCheck : ResourceDictionary
    {
        public LORRAVEXLocPageStatusCheck()
        {
            this["PAGE_CONTENT_TITLE2"] = "Statuscheck";
        }
    }

    public class LORRAVEXLocPageBandwidthTest : ResourceDictionary
    {
        public LORRAVEXLocPageBandwidthTest()
        {
            this["PAGE_CONTENT_TITLE2"] = "Bandbreitentest";
        }
    }

    public class LORRAVEXLocPageSettings : ResourceDictionary
    {
        public LORRAVEXLocPageSettings()
        {
            this["PAGE_CONTENT_TITLE2"] = "Einstellungen";
        }
    }

    public class LORRAVEXLocWindowMain : ResourceDictionary
    {
        public LORRAVEXLocWindowMain()
        {
            this["PAGE_CONTENT_TITLE2"] = "Netzmanager";
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageConnTest : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageConnTest()
        {
            this["PAGE_CONTENT_TITLE2"] = "Verbindungstest";
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageBandwidthTest : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageBandwidthTest()
        {
            this["PAGE_CONTENT_TITLE2"] = "Bandbreitentest";
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageStatusCheck : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageStatusCheck()
        {
            this["PAGE_CONTENT_TITLE2"] = "Statuscheck";
        }
    }

    public class LORRAVEXLocEnumValuePageIDResultPageBandwidthTestStart : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDResultPageBandwidthTestStart()
        {
            this["PAGE_CONTENT_TITLE2"] = "Bandbreitentest";
        }
    }

    public class LORRAVEXLocEnumValuePageIDResultPageBandwidthTestMedium : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDResultPageBandwidthTestMedium()
        {
            this["PAGE_CONTENT_TITLE2"] = "Bandbreitentest";
        }
    }

    public class LORRAVEXLocEnumValuePageIDResultPageBandwidthTestStop : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDResultPageBandwidthTestStop()
        {
            this["PAGE_CONTENT_TITLE2"] = "Bandbreitentest";
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageNetworkOverview : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageNetworkOverview()
        {
            this["PAGE_CONTENT_TITLE2"] = "Netzwerkübersicht";
        }
    }

    public class LORRAVEXLocEnumValuePageIDResultPageConnOvrview : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDResultPageConnOvrview()
        {
            this["PAGE_CONTENT_TITLE2"] = "Verbindungsübersicht";
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageSecure : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageSecure()
        {
            this["PAGE_CONTENT_TITLE2"] = "Sicherheit";
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageSettings : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageSettings()
        {
            this["PAGE_CONTENT_TITLE2"] = "Einstellungen";
            // the overlay help of the page's help button (OverlayHelpTopic.PageHelp)
            this["PageHelp"] = new FlowDocument(new Paragraph(new Run(
                "Hier legen Sie fest, wie der Netzmanager startet, welche Hinweise er zeigt und wie er Ihr Netzwerk durchsucht.")));
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageFAQ : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageFAQ()
        {
            this["PAGE_CONTENT_TITLE2"] = "Häufige Fragen";
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageInetLinks : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageInetLinks()
        {
            this["PAGE_CONTENT_TITLE2"] = "Internet-Links";
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageShares : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageShares()
        {
            this["PAGE_CONTENT_TITLE2"] = "Freigaben";
        }
    }

    public class LORRAVEXLocEnumValuePageIDPageSystemDiag : ResourceDictionary
    {
        public LORRAVEXLocEnumValuePageIDPageSystemDiag()
        {
            this["PAGE_CONTENT_TITLE2"] = "Systemdiagnose";
        }
    }

    public class LORRAVEXLocNetworkShareAccessErrorErrorUnknown : ResourceDictionary
    {
        public LORRAVEXLocNetworkShareAccessErrorErrorUnknown()
        {
            this["Text"] = "Auf die Freigabe konnte nicht zugegriffen werden.";
        }
    }

    public class LORRAVEXLocNetworkShareAccessErrorErrorUserNotLoggedIn : ResourceDictionary
    {
        public LORRAVEXLocNetworkShareAccessErrorErrorUserNotLoggedIn()
        {
            this["Text"] = "Sie sind an der Freigabe nicht angemeldet.";
        }
    }

    public class LORRAVEXLocNetworkShareAccessErrorErrorLoginToNetworkShareFailed : ResourceDictionary
    {
        public LORRAVEXLocNetworkShareAccessErrorErrorLoginToNetworkShareFailed()
        {
            this["Text"] = "Die Anmeldung an der Freigabe ist fehlgeschlagen.";
        }
    }

    public class LORRAVEXLocNetworkShareAccessErrorErrorLoginToNetworkShareFailedPasswordInvalid : ResourceDictionary
    {
        public LORRAVEXLocNetworkShareAccessErrorErrorLoginToNetworkShareFailedPasswordInvalid()
        {
            this["Text"] = "Die Anmeldung an der Freigabe ist fehlgeschlagen: Das Kennwort ist falsch.";
        }
    }

}
