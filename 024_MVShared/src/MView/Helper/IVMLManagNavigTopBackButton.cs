/*
 * Lets a caller enable or disable the back button of a top navigation bar with a single flag.
 */
namespace MVShared.MView.Helper
{
    public interface IVMLManagNavigTopBackButton
    {
        void SetBackButtonEnable(bool enable);
    }
}
