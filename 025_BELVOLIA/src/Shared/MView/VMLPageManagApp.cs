using System.Collections;
using System.Windows;
using System.Windows.Controls;
using MVShared;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using BELVOLIA.Shared.Model;
using BELVOLIA.Shared.MView;
using BELVOLIA.Shared.View.Helper;
using static BELVOLIA.Shared.MView.TAHMVMStatic;

namespace BELVOLIA.Shared.MView
{
    /// <summary>
    ///     Seitenmanager-Klasse. Kapselt die Realisierung der Seitenfunktionen.
    /// </summary>
    /// 
    class VMLPageManagApp : VMLPageManagBase
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public VMLPageManagApp()
            : base()
        {
        }

        /// <summary>
        /// Erzeugen des Seitenbearbeiters
        /// </summary>
        /// <returns>true, wenn durchgeführt werden konnte</returns>
        public override bool Create()
        {
            // The pages below are registered only after the base manager has been created
            // successfully; on failure nothing is added and false is returned.
            bool bOk = false;
            bOk = base.Create();
            if (!bOk)
                return bOk;

            // Anzeige Verbindungsstatusinformationen
            BELVOLIA.Pages.PageConnOverview.VMLPageConnOverview PageConnOverview = new BELVOLIA.Pages.PageConnOverview.VMLPageConnOverview();
            // The page gets its manager reference before AddPage, so it is already set when the
            // manager first handles the page.
            PageConnOverview._PM = this;
            // The page ID addresses the page later. The connection overview is also the fallback
            // start page used further down, so this registration has to stay.
            AddPage(PageConnOverview, (int)PageIDApp.PageConnOverview);

            //Seite für grundlegende netzwerkbezogene Konfigurationen   
            BELVOLIA.Pages.PageConnCnfNetw2.VMLPageConnCnfNetw2 PageConnCnfNetw2 = new BELVOLIA.Pages.PageConnCnfNetw2.VMLPageConnCnfNetw2();
            PageConnCnfNetw2._PM = this;
            AddPage(PageConnCnfNetw2, (int)PageIDApp.PageConnCnfNetw2);

            //Seite für Router-Konfiguration   
            BELVOLIA.Pages.PageRouterCnfOverview.VMLPageRouterCnfOverview PageRouterCnfOverview = new BELVOLIA.Pages.PageRouterCnfOverview.VMLPageRouterCnfOverview();
            PageRouterCnfOverview._PM = this;
            AddPage(PageRouterCnfOverview, (int)PageIDApp.PageRouterCnfOverview);

            //Anzeige der konfigurierten Netzwerke
            BELVOLIA.Pages.PageNetworkOverview.VMLPageNetworkOverview PageNetworkOverview = new BELVOLIA.Pages.PageNetworkOverview.VMLPageNetworkOverview();
            PageNetworkOverview._PM = this;
            AddPage(PageNetworkOverview, (int)PageIDApp.PageNetworkOverview);

            //Suche Netzwerk
            BELVOLIA.Pages.PageHotspotSearchConn.VMLPageHotspotSearchConn PageHotspotSearchConn = new BELVOLIA.Pages.PageHotspotSearchConn.VMLPageHotspotSearchConn();
            PageHotspotSearchConn._PM = this;
            AddPage(PageHotspotSearchConn, (int)PageIDApp.PageHotspotSearchConn);

            //Systemdiagnose
            BELVOLIA.Pages.PageSystemDiag.VMLPageSystemDiag PageSystemDiag = new BELVOLIA.Pages.PageSystemDiag.VMLPageSystemDiag();
            PageSystemDiag._PM = this;
            AddPage(PageSystemDiag, (int)PageIDApp.PageSystemDiag);

            //Home-LAN Verbindungsüberwachung-Konfigurationsseite
            BELVOLIA.Pages.PageCnfConnHomeLAN.VMLPageCnfConnHomeLAN PageCnfConnHomeLAN = new BELVOLIA.Pages.PageCnfConnHomeLAN.VMLPageCnfConnHomeLAN();
            PageCnfConnHomeLAN._PM = this;
            AddPage(PageCnfConnHomeLAN, (int)PageIDApp.PageCnfConnHomeLAN);

            //Hilfeseiten
            //FAQ
            BELVOLIA.Pages.PageFAQ.VMLPageFAQ PageFAQ = new BELVOLIA.Pages.PageFAQ.VMLPageFAQ();
            PageFAQ._PM = this;
            AddPage(PageFAQ, (int)PageIDApp.PageFAQ);

            //zusätzliche Internet-Links
            BELVOLIA.Pages.PageInetLinks.VMLPageInetLinks PageInetLinks = new BELVOLIA.Pages.PageInetLinks.VMLPageInetLinks();
            PageInetLinks._PM = this;
            AddPage(PageInetLinks, (int)PageIDApp.PageInetLinks);

            // Sicherheit
            BELVOLIA.Pages.PageSecure.VMLPageSecure PageSecure = new BELVOLIA.Pages.PageSecure.VMLPageSecure();
            PageSecure._PM = this;
            AddPage(PageSecure, (int)PageIDApp.PageSecure);

            BELVOLIA.Pages.PageConnTest.VMLPageConnTest PageConnTest = new BELVOLIA.Pages.PageConnTest.VMLPageConnTest();
            PageConnTest._PM = this;
            AddPage(PageConnTest, (int)PageIDApp.PageConnTest);

            BELVOLIA.Pages.PageShares.VMLPageShares PageShares = new BELVOLIA.Pages.PageShares.VMLPageShares();
            PageShares._PM = this;
            AddPage(PageShares, (int)PageIDApp.PageShares);

            BELVOLIA.Pages.PageSettings.VMLPageSettings PageSettings = new BELVOLIA.Pages.PageSettings.VMLPageSettings();
            PageSettings._PM = this;
            AddPage(PageSettings, (int)PageIDApp.PageSettings);

            //Fehlerdiagnoseseite
            BELVOLIA.Pages.PageHelpErrorDiag.VMLPageHelpErrorDiag PageHelpErrorDiag = new BELVOLIA.Pages.PageHelpErrorDiag.VMLPageHelpErrorDiag();
            PageHelpErrorDiag._PM = this;
            AddPage(PageHelpErrorDiag, (int)PageIDApp.PageHelpErrorDiag);

            //Ingesamt Statuscheckseite
            BELVOLIA.Pages.PageStatusCheck.VMLPageStatusCheck PageStatusCheck = new BELVOLIA.Pages.PageStatusCheck.VMLPageStatusCheck();
            PageStatusCheck._PM = this;
            AddPage(PageStatusCheck, (int)PageIDApp.PageStatusCheck);

            BELVOLIA.Pages.PageBandwidthTest.VMLPageBandwidthTest PageBandwidthTest = new BELVOLIA.Pages.PageBandwidthTest.VMLPageBandwidthTest();
            PageBandwidthTest._PM = this;
            AddPage(PageBandwidthTest, (int)PageIDApp.PageBandwidthTest);
           
            #region Setzen der Pages gemäß Startup-Parameter
                
                // Stays null when there is no factory or its parameter is not a
                // LORRAVEXAppParameter, which leads to the default page.
                BELVOLIA.Shared.View.Helper.PageIDApp[] pageids = null;

                //prüfen welche Pages aufgelistet sind
                if (_ivmFactory != null && _ivmFactory.GetParameter() as LORRAVEXAppParameter != null)
                {
                    pageids  = (_ivmFactory.GetParameter() as LORRAVEXAppParameter).StartPages;
                }
                
                // A missing or empty start list both open the connection overview without the flag set.
                if (pageids == null || pageids.Length == 0)
                {
                    bOk = SetActivePage((int)PageIDApp.PageConnOverview, false);
                }
                else
                {
                    //hiermit überschreiben wir die ResisterSetting mit den Startup-Parameters
                    bool bReturn = true;
                    // The first requested page is activated with false and every later one with
                    // true, so only the first entry is handled as the initial activation.
                    bool bFirstTime = false;
                    
                    foreach (BELVOLIA.Shared.View.Helper.PageIDApp pageid in pageids)
                    {
                        bReturn = SetActivePage((int)pageid,bFirstTime);
                        //falls es mehrere Angaben gibt wird nur die erste Z setzen
                        bFirstTime = true;

                        // While activations succeed, bOk keeps the value from base.Create, so a
                        // fully successful list returns true.
                        if (bReturn)
                            continue;

                        //sonst die Default-Seite
                        bOk = SetActivePage((int)PageIDApp.PageConnOverview,true);
                        break;

                    }
                }
           #endregion

            return bOk;
        }

        /// <summary>
        /// OnRealizePageView-Handler.
        /// Hier kann auf das Aktivieren einer Seite reagiert werden.
        /// Die Seite wird anschließend über Navigation2TopPage() in den Vordergrund gebracht.
        /// </summary>
        /// <param name="newPage"></param>
        /// <returns>true, wenn die Seite auch tatsächlich dargestellt werden kann</returns>
        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }

        /// <summary>
        /// OnRealizePageBackStackView-Handler.
        /// Hier wird der BackStack zusammengestellt und an die anderen Seiten kommuniziert.
        /// </summary>
        /// <param name="pageBackStack"></param>
        /// <param name="actPage"></param>
        /// <returns>true</returns>
        public override bool OnRealizePageBackStackView(Stack pageBackStack, VMLPageBase actPage)
        {
            // With a null stack, OnSetStack is not called at all.
            if (pageBackStack != null)
            {
                string resstring = null;
                int? pageid = null;
                VPageBackStackInfoStack theBackStack = new VPageBackStackInfoStack();

                if (actPage != null)
                {
                    // The current page is pushed first with its real ID, so the side menu sees it
                    // ahead of the background entries.
                    pageid = actPage.ID;
                    //hole die resource für die aktuelle Seite
                    resstring = GetResourceString(pageid, BELVOLIA.Shared.View.Helper.ResKey.PAGE_CONTENT_TITLE2);
                    //lege aktuelle Seite als aktuelle Seite in den Stack
                    bool r = theBackStack.Push(pageid, resstring);
                }

                //Es werden höchstens 3 Hintergrundseiten vom Stack genommen (oben liegt die neueste Seite)
                for (int i = 0; i < 3 && pageBackStack.Count != 0; i++)
                {
                    VMLPageBase page = (VMLPageBase)pageBackStack.Pop();
                    // The titles are looked up by the real page ID, even though the pushed ID is
                    // the relative one.
                    resstring = TAHMVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(page.ID,
                                                                      BELVOLIA.Shared.View.Helper.ResKey.PAGE_CONTENT_TITLE2) as
                                string;

                    // Background pages get relative IDs by age: -1 is the most recent, -2 the one
                    // before it, and -3 the third.
                    switch (i)
                    {
                        case 0:
                            pageid = -1;
                            break;
                        case 1:
                            pageid = -2;
                            break;
                        case 2:
                            pageid = -3;
                            break;
                        default:
                            pageid = null;
                            break;
                    }

                    bool r = theBackStack.Push(pageid, resstring);
                }

                // The result of OnSetStack is not used; this method always returns true.
                bool success = _vmlMainBase.OnSetStack(theBackStack, actPage);
            }
            return true;

        }
        public override string GetResourceString(int? pageid, string key)
        {
            // Returns null when the entry is missing or is not a string.
            return (TAHMVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(pageid, key) as string);
        }

        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }

        /// <summary>
        /// Seite wird gewechselt
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public override bool PageCalledOnSetActive(VMLPageBase page)
        {
            return true;
        }

        public override void PageCalledOnShowPage(VMLPageBase page)
        {
        }

        /// <summary>
        /// Seite wird verlassen, kann noch verhindert werden
        /// </summary>
        public override bool PageCalledOnKillActive(VMLPageBase page)
        {
            return true;
        }

        /// <summary>
        /// Seite wird ausgeblendet
        /// </summary>
        /// <param name="page"></param>
        public override void PageCalledOnHidePage(VMLPageBase page)
        {
            }

        /// <summary>
        /// Seite wird aufgeräumt und freigegeben
        /// </summary>
        public override void PageCalledOnCleanupPage(VMLPageBase page)
        {
        }

        /// <summary>
        /// Abfrage, ob Modifikationen auf Seite vorgenommen wurden
        /// </summary>
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            // A null page counts as unmodified.
            if (page != null)
                return page.IsModified;

            return false;
        }

        /// <summary>
        /// Seite wird abgelehnt, kann noch verhindert werden
        /// </summary>
        /// 
        public override bool PageCalledOnQueryCancel(VMLPageBase page)
        {
            return true;
        }

        /// <summary>
        /// Seite wird abgelehnt
        /// </summary>
        public override void PageCalledOnCancel(VMLPageBase page)
        {
        }

        /// <summary>
        /// Eine Seite wurde neu initialisiert und in den Frame geladen.
        /// </summary>
        public override void PageCalledPostOnLoaded(VMLPageBase page)
        {
             // The notification is sent even for a null page, with a null ID.
             int? pageId = null;
             if (page != null)
                 pageId = page.ID;

             // Only an application object that implements ITAHMAppModelMain is notified; otherwise
             // the load event is dropped silently.
             MVShared.Model.ITAHMAppModelMain modelMain = System.Windows.Application.Current as MVShared.Model.ITAHMAppModelMain;

             if (modelMain != null)
             {
                 modelMain.LORRAVEXPageCalledPostOnLoaded(pageId);
             }
        }
        


    }

    //
    // LeftNavig-Page-Manager
    //
    class VMLNavigLeftManagApp : VMLPageManagBase
    {
        /// <summary>
        /// Manages only the left navigation page, which is registered under ID 3.
        /// </summary>
        public VMLNavigLeftManagApp() : base()
        {
        }

        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }

        public override bool Create()
        {
            bool bOk = false;

            bOk = base.Create();
            if (!bOk)
                return bOk;

            BELVOLIA.NavigLeft.VMLNavigLeft PageNavigLeftVMBase = new BELVOLIA.NavigLeft.VMLNavigLeft();
            PageNavigLeftVMBase._PM = this;
            // The AddPage result is overwritten, so only the success of SetActivePage decides the
            // return value.
            bOk = AddPage(PageNavigLeftVMBase, (int)PageIDApp.NavigLeft);
            bOk = SetActivePage((int)PageIDApp.NavigLeft, false);
            return bOk; 
        }

        /// <summary>
        /// Forwards the back stack to the active left navigation page. Returns false when there is
        /// no active page or it does not implement IVMLNavigTop.
        /// </summary>
        public override bool InformBackStackChange(VPageBackStackInfoStack pageBackStack, VMLPageBase actPage)
        {
            bool bOk = false;
            VMLPageBase leftyNavPage = GetActivePage();

            if (leftyNavPage != null)
            {
                IVMLNavigTop navig = leftyNavPage as IVMLNavigTop;

                if (navig != null)
                {
                    bOk = navig.SetStack(pageBackStack, actPage);
                }
            }
            return bOk;
        }
    }    
}
