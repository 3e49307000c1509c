using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using MCommon;
using MVShared.MView.Helper;
using MVShared.View.Helper;

namespace MVShared.MView.BaseClasses
{
    /// <summary>
    /// Main logic of a window: receives the commands routed by VMMainBase (page selection, page
    /// notification, help, wizard buttons, overlay help) and the callbacks of its page managers,
    /// which it hands on to the main view model (page view, close) or to the other page managers
    /// (back stack, wizard buttons, back button).
    /// </summary>
    public class VMLMainBase
    {
        protected VMMainBase _vmMain;
        protected IVMFactory _ivmFactory;

        /// <summary>Page managers in the order they were added.</summary>
        private List<VMLPageManagBase> _pageManagers = new List<VMLPageManagBase>();

        public virtual void SetVMMainBase(VMMainBase vmMain)
        {
            _vmMain = vmMain;
        }

        public virtual void SetVMFactory(IVMFactory ivmFactory)
        {
            _ivmFactory = ivmFactory;
        }

        /// <summary>
        /// Registers a page manager; null or one already added is refused.
        /// </summary>
        public bool AddPageManager(VMLPageManagBase pageManager)
        {
            if (pageManager == null || _pageManagers.Contains(pageManager))
            {
                return false;
            }
            _pageManagers.Add(pageManager);
            return true;
        }

        /// <summary>
        /// Needs the main view model and the factory; the overrides then create their page
        /// managers.
        /// </summary>
        public virtual bool Init()
        {
            return _vmMain != null && _ivmFactory != null;
        }

        #region commands from the view
        public virtual void SelectPageCMD(int? sourceID, int? targetID, bool? killstack)
        {
        }

        public virtual void NotifyPageCMD(int? targetPage, object payload)
        {
        }

        /// <summary>Help file of the program (compiled HTML help), next to the program.</summary>
        protected virtual string HelpFileName
        {
            get { return @".\TAHMNZ_SA6_Help_03.chm"; }
        }

        /// <summary>
        /// Opens the topic in the program's help file over the window; without a topic the start
        /// page of the help.
        /// </summary>
        public virtual void HelpCMD(uint? helpTopic)
        {
            Window owner = _ivmFactory != null ? _ivmFactory.GetWindow() : null;
            IntPtr hwnd = owner != null ? new WindowInteropHelper(owner).Handle : IntPtr.Zero;
            new CHMHelp().ShowHelp(hwnd, HelpFileName, helpTopic ?? (uint)HelpTopic.MTopicTop);
        }


        public virtual void WizBtnCMD(NavigBottomBtnID? btnID)
        {
        }

        public virtual void OverlayHelpCMD(VMOverlayHelpCMDParameter cmdPara)
        {
        }
        #endregion

        #region callbacks from the page managers
        /// <summary>Asks the view to show the page; false when no view took it.</summary>
        public virtual bool OnRealizePageView(VMLPageBase newPage, VMPageBase vm)
        {
            if (_vmMain == null)
            {
                return false;
            }
            return _vmMain.OnRealizePageView(newPage, vm);
        }

        /// <summary>
        /// Hands the back stack of a page manager to every page manager (the navigation managers
        /// show it); true when all of them took it.
        /// </summary>
        public virtual bool OnSetStack(VPageBackStackInfoStack pageBackStack, VMLPageBase actPage)
        {
            bool ret = true;
            foreach (VMLPageManagBase pm in _pageManagers.ToArray())
            {
                if (!pm.InformBackStackChange(pageBackStack, actPage))
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Hands a wizard button state to the page managers that show the buttons; true when one
        /// of them applied it.
        /// </summary>
        public virtual bool OnSetButtonNavigation(NavigBottomBtnID id, NavigBottomParameter para)
        {
            bool ret = false;
            foreach (VMLPageManagBase pm in _pageManagers.ToArray())
            {
                IVMLWizNavigButton navig = pm as IVMLWizNavigButton;
                if (navig != null && navig.SetButtonNavigation(id, para))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Enables or disables the back button of the top navigation.
        /// </summary>
        public virtual void OnSetBackButtonEnable(bool enable)
        {
            foreach (VMLPageManagBase pm in _pageManagers.ToArray())
            {
                IVMLManagNavigTopBackButton managBack = pm as IVMLManagNavigTopBackButton;
                if (managBack != null)
                {
                    managBack.SetBackButtonEnable(enable);
                    continue;
                }
                IVMLNavigTop navigTop = pm.GetActivePage() as IVMLNavigTop;
                if (navigTop != null)
                {
                    navigTop.SetBackButtonEnable(enable);
                }
            }
        }

        /// <summary>
        /// The wizard is closed: the main view model stores the state and closes the window.
        /// </summary>
        public virtual void OnRealizeClose(WizCloseState closedState)
        {
            if (_vmMain != null)
            {
                _vmMain.Cleanup(closedState);
            }
        }

        public virtual bool OnChangeWndTopMost(bool value)
        {
            return false;
        }

        public virtual bool OnChangeWndShowInTaskbar(bool value)
        {
            return false;
        }
        #endregion
    }
}
