/*
 * Backs the FAQ page. On first activation it deserializes a list of SingleFAQLink entries from a
 * language-specific XML file into the view model. On request it opens a linked topic in a compiled
 * HTML help file. Opening a link also queues a report through the reporting interface, which
 * OnSetActive fetches from the running application, so OpenFAQLink reports only after the page has
 * been activated. The other lifecycle overrides forward to the base class's PageCalled helpers.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using MCommon;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using System.Xml.Serialization;

namespace BELVOLIA.Pages.PageFAQ
{
    public class VMLPageFAQ : VMLPageBase
    {
        #region Variables

        private ITAHMAppModelMain _lorravexApp;
        private IInPixReporting _reporting;
        /// <summary>
        /// Built once when the page is constructed, so the path uses the language code active at
        /// that moment; a later language switch does not change it.
        /// </summary>
        private string _filename = @"netz_html/" + Langu.GetLangCode() + @"/_AppControl/_WebForm/LORRAVEX/FAQ.xmlz";
        private XmlSerializer _serializer;
        private string _helpFilename = @".\TAHMNZ_SA6_Help_03.chm";
        private MCommon.CHMHelp _chmHelper;

        #endregion

        #region Constructor

        public VMLPageFAQ()
            : base()
        {
            _chmHelper = new MCommon.CHMHelp();
        }

        #endregion

        #region Properties

        public VMPageFAQ vm
        {
            get
            {
                return (GetVM<VMPageFAQ>());
            }
        }

        #endregion

        #region Overriding VMLPageBase

        public override void OnInitPage()
        {
            base.OnInitPage();

            base.PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            _lorravexApp = (Application.Current as ITAHMAppModelMain);
            if (_lorravexApp != null)
            {
                _reporting = _lorravexApp.GetIInPixReporting();
            }

            // Creating _serializer marks the list as loaded, so the file is read only on the first
            // activation of this instance, and a failed read is not attempted again on later
            // activations.
            if (_serializer == null)
            {
                _serializer = new XmlSerializer(typeof(ObservableCollection<SingleFAQLink>));
                StreamReader reader = null;
                try
                {
                    // Decodes with Encoding.Default unless a byte order mark at the start of the
                    // file selects another encoding.
                    reader = new StreamReader(_filename, Encoding.Default);
                    // Any exception from opening or parsing is caught below and ignored, so
                    // FAQLinkList keeps whatever value it had before.
                    vm.FAQLinkList = (ObservableCollection<SingleFAQLink>)_serializer.Deserialize(reader);
                }
                catch (Exception)
                {

                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                        reader = null;
                    }
                }
            }

            return (base.PageCalledOnSetActive(this));
        }

        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            return (base.PageCalledOnKillActive(this));
        }

        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            base.PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryIsModified()
        {
            return (base.PageCalledOnQueryIsModified(this));
        }

        public override bool OnQueryCancel()
        {
            return (base.PageCalledOnQueryCancel(this));
        }

        public override void OnCancel()
        {
            base.PageCalledOnCancel(this);
        }

        #endregion

        internal void OpenFAQLink(SingleFAQLink faqlink)
        {
            if (faqlink == null)
                return;

            // A negative ChmID returns without showing help or reporting; passing this check also
            // keeps the uint cast below from wrapping.
            if (faqlink.ChmID < 0)
                return;

            Window mainWin = this.SafeOwner();
            IntPtr hWndParent = IntPtr.Zero;
            // Without an owner window, IntPtr.Zero is passed as the parent handle.
            if (mainWin != null)
                hWndParent = new WindowInteropHelper(mainWin).Handle;
            bool ret = _chmHelper.ShowHelp(hWndParent, _helpFilename, (uint)faqlink.ChmID);

            // _reporting is set only in OnSetActive, and only when Application.Current implements
            // ITAHMAppModelMain; otherwise the link opens without a report.
            if (_reporting != null)
            {
                _reporting.EnqueueInPixFollowRedirects(faqlink.InpixLink, faqlink.Text);
            }
        }

        internal void OnCMDOpenHelpPortal()
        {
            ITAHMAppModelMain lorravex = (Application.Current as ITAHMAppModelMain);
            if (lorravex == null)
                return;

            string urlHelpNavi = @"netz_html/" + Langu.GetLangCode() + @"/_AppControl/_WebForm/LORRAVEX/Help_navi.inpix";
            BrowserStartCodes retBrowser = lorravex.BrowserStarterWithDialing(urlHelpNavi, this.SafeOwner());
        }
    }
}
