/*
 * Manages the content pages of the firmware update wizard and answers their lifecycle callbacks.
 * Create reads WorkingDeviceType from the shared parameter, registers either the four HomePlug
 * pages or the four repeater pages, then opens the matching information page. Bottom-button, close
 * and back-stack requests go to _vmlMainBase. Resource lookups go to the language resource manager
 * of WizFWUpdateVMStatic.ViewModelFactory. Most PageCalled callbacks allow the step
 * unconditionally; only back navigation is handled here, by restoring the previous page from the
 * back stack.
 */
using System.IO;
using System.Windows.Controls;
using WizFWUpdateNS.Shared.Model;
using MVShared.MView;
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using System.Collections.Generic;
using _sVMLPageMan = MVShared.MView.BaseClasses.VMLPageManagBase;
using WizardPages = WizFWUpdateNS.Shared.View.Helper.PageIDWizFWUpdate;




namespace WizFWUpdateNS.Shared.MView
{
    class VMLPageManagWizFWUpdate : MVShared.MView.BaseClasses.VMLPageManagBase
    {
        /// <summary>
        /// Fetched from the factory on every access. The as cast yields null when the factory's
        /// parameter is not a WizFWUpdateParameter.
        /// </summary>
        public WizFWUpdateParameter param
        {
            get
            {
                return _ivmFactory.GetParameter() as WizFWUpdateParameter;
            }
        }


        #region Constructors and Destructors

        public VMLPageManagWizFWUpdate() : base()
        {
        }


        #endregion

        // IVMLPageManag Methoden

        #region IVMLPageManag Members

        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }

        #endregion

        public override bool Create()
        {
            bool ret = false;
            // With device type unknown no pages are created and Create returns false.
            if (this.param.WorkingDeviceType == UpdateableDeviceTypes.unknown)
            {
                return ret;
            }

            // Base creation runs only once the device type is known. If it fails, no pages are
            // added.
            ret = base.Create();
            if (!ret)
            {
                return ret;
            }

            // Each page gets this manager as _PM before being added under its page ID. The
            // information page is activated last, and that call's result becomes the return value.
            if (this.param.WorkingDeviceType == UpdateableDeviceTypes.Homeplug)
            {
                WizFWUpdateNS.PageHomePlugDownloadError.VMLPageHomePlugDownloadError vmlPageRepair = new WizFWUpdateNS.PageHomePlugDownloadError.VMLPageHomePlugDownloadError();
                vmlPageRepair._PM = this;
                this.AddPage(vmlPageRepair, (int)WizardPages.PageHomePlugDownloadError);

                WizFWUpdateNS.PageHomePlugInfo.VMLPageHomePlugInfo vmlPageInfo = new WizFWUpdateNS.PageHomePlugInfo.VMLPageHomePlugInfo();
                vmlPageInfo._PM = this;
                this.AddPage(vmlPageInfo, (int)WizardPages.PageHomePlugInformation);

                WizFWUpdateNS.PageHomePlugSuccess.VMLPageHomePlugSuccess vmlPageSuccess = new WizFWUpdateNS.PageHomePlugSuccess.VMLPageHomePlugSuccess();
                vmlPageSuccess._PM = this;
                this.AddPage(vmlPageSuccess, (int)WizardPages.PageHomePlugSuccess);

                WizFWUpdateNS.PageHomePlugUpdateError.VMLPageHomePlugUpdateError vmlPageUpdateError = new WizFWUpdateNS.PageHomePlugUpdateError.VMLPageHomePlugUpdateError();
                vmlPageUpdateError._PM = this;
                this.AddPage(vmlPageUpdateError, (int)WizardPages.PageHomePlugUpdateError);

                ret = this.SetActivePage((int)WizardPages.PageHomePlugInformation);
            }
            else if(this.param.WorkingDeviceType == UpdateableDeviceTypes.Repeater)
            {
                // The repeater branch mirrors the HomePlug one, using the repeater page classes
                // and IDs.
                WizFWUpdateNS.PageRepeaterDownloadError.VMLPageRepeaterDownloadError vmlPageRepair = new WizFWUpdateNS.PageRepeaterDownloadError.VMLPageRepeaterDownloadError();
                vmlPageRepair._PM = this;
                this.AddPage(vmlPageRepair, (int)WizardPages.PageRepeaterDownloadError);

                WizFWUpdateNS.PageRepeaterInfo.VMLPageRepeaterInfo vmlPageInfo = new WizFWUpdateNS.PageRepeaterInfo.VMLPageRepeaterInfo();
                vmlPageInfo._PM = this;
                this.AddPage(vmlPageInfo, (int)WizardPages.PageRepeaterInformation);

                WizFWUpdateNS.PageRepeaterSuccess.VMLPageRepeaterSuccess vmlPageSuccess = new WizFWUpdateNS.PageRepeaterSuccess.VMLPageRepeaterSuccess();
                vmlPageSuccess._PM = this;
                this.AddPage(vmlPageSuccess, (int)WizardPages.PageRepeaterSuccess);

                WizFWUpdateNS.PageRepeaterUpdateError.VMLPageRepeaterUpdateError vmlPageUpdateError = new WizFWUpdateNS.PageRepeaterUpdateError.VMLPageRepeaterUpdateError();
                vmlPageUpdateError._PM = this;
                this.AddPage(vmlPageUpdateError, (int)WizardPages.PageRepeaterUpdateError);


                ret = this.SetActivePage((int)WizardPages.PageRepeaterInformation);
            }

            // For a device type that is neither unknown, Homeplug nor Repeater, the result of
            // base.Create is returned and no pages are added.
            return ret;
        }

        /// <summary>
        /// Tells the main view only whether any back history exists; the real entries are not
        /// copied. Example: three stacked pages give a one-entry stack, and an empty stack gives an
        /// empty one.
        /// </summary>
        public override bool OnRealizePageBackStackView(System.Collections.Stack pageBackStack, VMLPageBase actPage)
        {
            VPageBackStackInfoStack stack = new VPageBackStackInfoStack();

            if (pageBackStack.Count > 0)
            {
                stack.Push(-1, "dummy");  // dummy die BackStack nutzt
            }

            return _vmlMainBase.OnSetStack(stack, actPage);
        }

        /// <summary>
        /// Returns null when the looked-up entry is not a string, because of the as cast.
        /// GetResourceObject returns the entry as it is.
        /// </summary>
        public override string GetResourceString(int? pageid, string key)
        {
            return WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(pageid, key) as string;
        }

        public override object GetResourceObject(int? pageid, string key)
        {
            return WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(pageid, key);
        }

        public override void OnRealizeClose(WizCloseState closedState)
        {
            _vmlMainBase.OnRealizeClose(closedState);
        }

        public override bool OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }

        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }

        /// <summary>
        /// Activation, kill, query-cancel, apply, next and finish are always allowed here. The
        /// pages' own overrides add any extra checks, as the success page does for cancel.
        /// </summary>
        public override bool PageCalledOnSetActive(VMLPageBase page)
        {
            return true;
        }

        public override void PageCalledOnShowPage(VMLPageBase page)
        {
        }

        public override bool PageCalledOnKillActive(VMLPageBase page)
        {
            return true;
        }

        public override void PageCalledOnHidePage(VMLPageBase page)
        {
        }

        public override void PageCalledOnCleanupPage(VMLPageBase page)
        {

        }

        /// <summary>
        /// A page counts as modified only when it is non-null and its IsModified is set.
        /// </summary>
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            return (page != null) && page.IsModified;
        }

        public override bool PageCalledOnQueryCancel(VMLPageBase page)
        {
            bool ret = true;

            return ret;
        }

        public override void PageCalledOnCancel(VMLPageBase page)
        {
        }

        public override bool PageCalledOnApply(VMLPageBase page)
        {
            bool ret = true;

            return ret;
        }

        public override void PageCalledOnOK(VMLPageBase page)
        {
        }

        public override bool PageCalledOnNext(VMLPageBase page)
        {
            bool ret = true;

            return ret;
        }

        /// <summary>
        /// Always returns false, even after moving back. The page switch happens here through
        /// SetActivePageFromBackStack, and a null page or an empty back stack changes nothing.
        /// </summary>
        public override bool PageCalledOnBack(VMLPageBase page)
        {
            bool ret = false;
            if( page == null) return ret;

            // Check for empty backstack
            if (!base.IsPageBackStackEmpty())
            {
                base.SetActivePageFromBackStack();
            }
            return ret;
        }

        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            bool ret = true;

            return ret;
        }


    }
}
