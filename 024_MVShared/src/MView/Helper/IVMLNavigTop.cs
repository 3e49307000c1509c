/*
 * Contract for a top navigation bar. SetStack hands it the page back-stack info together with the
 * current page and reports the outcome as a bool. SetBackButtonEnable toggles its back button.
 */
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;

namespace MVShared.MView.Helper
{
    public interface IVMLNavigTop
    {
        bool SetStack(VPageBackStackInfoStack _vpgeBSInfoStack, VMLPageBase actPage);

        void SetBackButtonEnable(bool enable);
    }
}
