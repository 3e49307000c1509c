using MVShared.View.Helper;

namespace MVShared.MView.Helper
{
    /// <summary>
    /// Reports how a wizard was closed. The callers test the other spellings: a wizard that
    /// completed reads as WizCompl_OK, a cancelled one as CancelledByUser.
    /// </summary>
    public enum WizCloseState
    {
        Finish,
        Cancel,
        ApplyOK,
        Close,
        INVALID,

        WizCompl_OK = Finish, OKButton = Finish, WCS_Ok = Finish, CloseWithFinish = Finish, CloseOk = Finish,
        Canceled = Cancel, cancel = Cancel, CancelledByUser = Cancel, WizCloseStateCancel = Cancel,
        back = Close, CloseDefault = Close,
    }


    /// <summary>
    /// Sets the state of a bottom navigation button; the result reports whether it was applied.
    /// </summary>
    public interface IVMLWizNavigButton
    {
        bool SetButtonNavigation(NavigBottomBtnID id, NavigBottomParameter para);
    }
}
