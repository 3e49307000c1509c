using MVShared.View.Helper;

namespace MVShared.MView.Helper
{
    /// <summary>
    /// Reports how a wizard was closed.
    /// </summary>
    public enum WizCloseState
    {
        Finish,
        Cancel,
        ApplyOK
    }

    /// <summary>
    /// Sets the state of a bottom navigation button; the result reports whether it was applied.
    /// </summary>
    public interface IVMLWizNavigButton
    {
        bool SetButtonNavigation(NavigBottomBtnID id, NavigBottomParameter para);
    }
}
