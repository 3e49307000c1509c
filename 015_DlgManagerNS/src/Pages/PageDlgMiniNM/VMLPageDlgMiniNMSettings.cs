/*
 * Page logic for a settings page. On initialization it obtains the main model through the running
 * application object. It otherwise forwards each lifecycle call to the base class's PageCalled
 * helpers, passing itself, and boolean results come straight from those helpers.
 */
using MVShared.MView.BaseClasses;
using System.Windows;
using Welvetro.MSystemHlp.OS;
using MCommon;

namespace DlgManagerNS.Pages.PageDlgMiniNM
{
    public class VMLPageDlgMiniNMSettings : VMLPageBase
    {
        /// <summary>
        /// Both are set in OnInitPage and stay null until it runs.
        /// </summary>
        ModelMain _modelMain;
        MVShared.Model.ITAHMAppModelMain _lorravexAppModelMain;

        public DlgMiniNMParameter param
        {
            get
            {
                return GetParam<DlgMiniNMParameter>();
            }
        }

        public VMPageDlgMiniNMSettings vm
        {
            get
            {
                return GetVM<VMPageDlgMiniNMSettings>();
            }
        }

        public override void OnInitPage()
        {
            // Application.Current must implement ITAHMAppModelMain; otherwise the as-cast gives
            // null and the next line throws a NullReferenceException.
            _lorravexAppModelMain = Application.Current as MVShared.Model.ITAHMAppModelMain;
            _modelMain = _lorravexAppModelMain.GetModelMain();

            // Standardverhalten der Basisklasse aufrufen
            base.OnInitPage();

            // The model fields are already set when the base initialization and this helper run.
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // Standardverhalten der Basisklasse aufrufen
            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            // Standardverhalten der Basisklasse aufrufen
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
            // Standardverhalten der Basisklasse aufrufen
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            // Standardverhalten der Basisklasse aufrufen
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

        internal void ChangeTopmost(bool? value)
        {
        }

        internal void ChangeShowInTaskbar(bool? value)
        {
        }
    }
}
