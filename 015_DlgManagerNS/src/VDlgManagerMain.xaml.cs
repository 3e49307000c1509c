/*
 * Main window of the dialog manager, together with its two page factories. Init creates one
 * factory for the content frame and one for the bottom navigation frame, and registers each under
 * its frame in _framePageFactoryDict before the base initialization runs. Each factory turns a
 * page id into a view page, building it on the first request and keeping it in _cache, so later
 * requests for the same id get the same instance. The window reacts to the close button in its
 * window-state handler and leaves other notifications to the base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.View.Interfaces;
using MVShared.View.BaseClasses;
using MVShared.View.Controls;
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;


using DlgManagerNS.Shared.View.Helper;


namespace DlgManagerNS
{
    /// <summary>
    /// **********************************************
    /// Class:  VDlgManagerMain
    /// **********************************************
    ///
    /// Deriving from VMainBase is the front of the main dlg.
    /// This main window is the layout for all the elements 
    /// including all the other dialogbox classes for the window
    /// in the View layer
    /// 
    /// </summary>

    public partial class VDlgManagerMain : VMainBase
    {
        #region Declarations
        //****************
        private VPages _vPages;
        /// <summary>
        /// Both factories are created in Init, not in the constructor, so they are null until Init
        /// runs.
        /// </summary>
        private VNavigBottomFact _vNavigBottom;

        #endregion Declarations

        #region Construction
        //****************

        /// <summary>
        /// *******************************************
        /// Method: VDlgManagerMain()
        /// *******************************************
        /// 
        /// Constructor of VDlgManagerMain
        /// 
        /// </summary>

        public VDlgManagerMain()
        {
            // Only builds the XAML; the factories and frame routes are set up later in Init.
            InitializeComponent();
        }

        #endregion Construction

        #region Overrides
        /// ********************************
        // Overrides from VMainBase

        public override bool Init()
        {
            bool ret = false;

            // Creating page factories
            _vPages = new VPages();
            _vNavigBottom = new VNavigBottomFact();

            // Routes pages to their frames
            _framePageFactoryDict.Add(frmContent, _vPages);
            // frmContent takes its pages from VPages, and frmNaviBottom takes the bottom bar from
            // VNavigBottomFact.
            _framePageFactoryDict.Add(frmNaviBottom, _vNavigBottom);

            // base.Init is called only after both frame routes are in the dictionary, and its
            // result becomes Init's result.
            ret = base.Init();

            return ret;
        }

        /// <summary>
        /// Like OnClosingBase below, this only calls the base implementation.
        /// </summary>
        protected override void OnBaseChangeViewContent(object sender, ChangeContentEventArgs e)
        {
            base.OnBaseChangeViewContent(sender, e);
        }

        protected override void OnBaseChangeWindowState(object sender, CustomEventArgs<WindowControlID> e)
        {
            // ErrorCode is set to 1 for every control ID before the switch, including the IDs that
            // take no action.
            e.ErrorCode = 1;

            switch (e.ID)
            {
                case WindowControlID.CloseButton:
                    {
                        // The allow flag is set before Close is called, so it is already true for
                        // whatever Close triggers. Close itself is called only while
                        // _isWindowClosing is false.
                        _allowWindowClose = true;
                        if (_isWindowClosing == false)
                        {
                            Close();
                        }
                        break;
                    }

                // OK, Cancel, Help and external help need no window action here; like any other
                // ID, they only get the ErrorCode set above.
                case WindowControlID.OkButton:
                case WindowControlID.CancelButton:
                case WindowControlID.HelpButton:
                case WindowControlID.ExternHelpButton:
                    {
                        break;
                    }

                default:
                    {
                        break;
                    }
            }
        }

        protected override void OnClosingBase(object sender, CancelEventArgs e)
        {
            base.OnClosingBase(sender, e);
        }
        #endregion Overrides
    }

    /// ************************
    // page factory classes
    internal class VPages : VPageFactoryBase, IPageFactory
    {
        /// <summary>
        /// A cached non-null page for the id is returned as is. Otherwise the int is cast to
        /// PageIDDlgManager and the page is built by the overload below, which also caches it.
        /// </summary>
        public System.Windows.Controls.Page GetPageInstance(int id, VMPageBase vm)
        {
            Page page = null;
            if (_cache.TryGetValue(id, out page) == true && page != null)
            {
                return page;
            }
            else
            {
                return GetPageInstance((PageIDDlgManager)id, vm);
            }
        }

        /// <summary>
        /// Maps each id to its view page and passes the view model to the page constructor.
        /// Example: the first request for PageDlgSolveWlanProblems creates
        /// VPageDlgSolveWlanProblems(vm) and caches it under that id. A later request through the
        /// int overload returns that same instance, and its vm argument is not used.
        /// </summary>
        public System.Windows.Controls.Page GetPageInstance(PageIDDlgManager id, VMPageBase vm)
        {
            Page page = null;

            switch (id)
            {
                case PageIDDlgManager.PageDlgPassword:
                    {
                        page = new Pages.PageDlgPassword.VPageDlgPassword(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgErrorMessage:
                    {
                        page = new Pages.PageDlgErrorMessage.VPageDlgErrorMessage(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgTemplate:
                    {
                        page = new Pages.PageDlgTemplate.VPageDlgTemplate(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgSolveWlanProblems:
                    {
                        page = new Pages.PageDlgSolveWlanProblems.VPageDlgSolveWlanProblems(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgSolveOwnSharesProblems:
                    {
                        page = new Pages.PageDlgSolveOwnSharesProblems.VPageDlgSolveOwnSharesProblems(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgCreateOwnShare:
                    {
                        page = new Pages.PageDlgCreateOwnShare.VPageDlgCreateOwnShare(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgEditNetworkDevice:
                    {
                        page = new Pages.PageDlgEditNetworkDevice.VPageDlgEditNetworkDevice(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgDialConnection:
                    {
                        page = new Pages.PageDlgDialConnection.VPageDlgDialConnection(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgMessageRouterCnfWLAN:
                    {
                        page = new Pages.PageDlgMessageRouterCnfWLAN.VPageDlgMessageRouterCnfWLAN(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgHotSpotSettings:
                    {
                        page = new Pages.PageDlgHotSpotSettings.VPageDlgHotSpotSettings(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgMiniNM:
                    {
                        page = new Pages.PageDlgMiniNM.VPageDlgMiniNM(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgNotificationSystem:
                    {
                        page = new Pages.PageDlgNotificationSystem.VPageDlgNotificationSystem(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgMiniNMSettings:
                    {
                        page = new Pages.PageDlgMiniNM.VPageDlgMiniNMSettings(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgMiniNMOffline:
                    {
                        page = new Pages.PageDlgMiniNM.VPageDlgMiniNMOffline(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgConnectionStatistics:
                    {
                        page = new Pages.PageDlgConnectionStatistics.VPageDlgConnectionStatistics(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgRouterWiringSelector:
                    {
                        page = new Pages.PageDlgRouterWiringSelector.VPageDlgRouterWiringSelector(vm);
                        break;
                    }

                case PageIDDlgManager.PageDlgRouterWiringImages:
                    {
                        page = new Pages.PageDlgRouterWiringImages.VPageDlgRouterWiringImages(vm);
                        break;
                    }
                     
                // Ids without a case here, such as NavigBottom, produce null. That null is
                // returned and not cached, so every later request for such an id falls through to
                // this switch again.
                default:
                    {
                        break;
                    }
            }

            // Only non-null pages are cached, under the same int value that the int overload looks
            // up.
            if (page != null)
            {
                _cache.Add((int)id, page);
            }

            return page;
        }

        /// <summary>
        /// Returns false unconditionally and touches no page.
        /// </summary>
        public bool SetFocus()
        {
            bool ret = false;

            return ret;
        }
    }

    // specific factory classes for all frames 
    internal class VNavigBottomFact : VPageFactoryBase, IPageFactory
    {
        /// <summary>
        /// Same cache-then-build lookup as VPages, used for the bottom navigation frame.
        /// </summary>
        public System.Windows.Controls.Page GetPageInstance(int id, VMPageBase vm)
        {
            Page page = null;
            if (_cache.TryGetValue(id, out page) == true && page != null)
            {
                return page;
            }
            else
            {
                return GetPageInstance((PageIDDlgManager)id, vm);
            }
        }

        public System.Windows.Controls.Page GetPageInstance(PageIDDlgManager id, VMPageBase vm)
        {
            Page page = null;

            // Only NavigBottom is known here. Unlike VPageDlgSolveWlanProblems and
            // VPageDlgRouterWiringSelector, which bind their rootElement in their own
            // constructors, VNavigBottom gets the view model as the DataContext of the whole page.
            switch (id)
            {
                // Navigation bottom
                case PageIDDlgManager.NavigBottom:
                    {
                        // New usercontrol instance
                        page = new VNavigBottom();
                        // Bind with ViewModel
                        page.DataContext = vm;
                        break;
                    }

                default:
                    {
                        break;
                    }
            }

            // As in VPages, a null result for an unknown id is returned without being cached.
            if (page != null)
            {
                _cache.Add((int)id, page);
            }

            return page;
        }

        /// <summary>
        /// Returns false unconditionally, as in VPages.
        /// </summary>
        public bool SetFocus()
        {
            bool ret = false;

            return ret;
        }
    }
}
