namespace MVShared.View.Helper
{
    /// <summary>Result a window leaves in the ChangeWindowState event args.</summary>
    public enum WindowControlIDError
    {
        OK = 0,
        NOT_HANDLED = 1,
    }
}
