using System.Windows.Controls;
using MVShared.MView.BaseClasses;

namespace MVShared.View.Interfaces
{
    /// <summary>
    /// Builds (or returns from its cache) the WPF page for a page ID, with the view model as its
    /// data context; VMainBase asks each factory registered for a frame.
    /// </summary>
    public interface IPageFactory
    {
        /// <summary>Null when the factory has no page for the ID.</summary>
        Page GetPageInstance(int id, VMPageBase vm);

        /// <summary>True when the factory set the keyboard focus.</summary>
        bool SetFocus();
    }
}
