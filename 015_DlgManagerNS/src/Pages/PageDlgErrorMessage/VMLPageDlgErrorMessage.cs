/*
 * Logic-layer page for the error-message dialog. When activated, it copies the message text and
 * image from the dialog parameter into the view model. Every lifecycle hook passes this page to
 * the matching PageCalled… method and returns that method's answer unchanged, so decisions on
 * navigation, cancel and apply are made there rather than here.
 */
using System.Windows;

using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;

namespace DlgManagerNS.Pages.PageDlgErrorMessage
{
    public class VMLPageDlgErrorMessage : VMLPageBase
    {
        /// <summary>
        /// Looked up through GetParam on every access rather than stored, so each read reflects the
        /// page's current parameter object.
        /// </summary>
        public MessageBoxParameter param
        {
            get
            {
                return GetParam<MessageBoxParameter>();
            }
        }

        public VMPageDlgErrorMessage vm
        {
            get
            {
                return GetVM<VMPageDlgErrorMessage>();
            }
        }

        public override void OnInitPage()
        {
            // The base initialization runs before the PageCalled notification, so the page is
            // already set up when it is reported.
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // Value in the view model
            vm.ErrorMessage.Value = param.ErrorMessage;
            // Both values are written before PageCalledOnSetActive is asked, so the view model
            // already holds them when that call decides the result.
            vm.Icon.Value = param.MsgBoxImage;

            // Inform LML
            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }


        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            PageCalledOnOK(this);
        }


        public override bool OnNext()
        {
            return PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }
    }
}
