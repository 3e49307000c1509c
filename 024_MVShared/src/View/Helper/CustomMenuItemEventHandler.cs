/*
 * Handler for a custom menu item, receiving the sender plus an untyped parameter object.
 */
namespace MVShared.View.Helper
{
    public delegate void CustomMenuItemEventHandler(object sender, object parameter);
}
