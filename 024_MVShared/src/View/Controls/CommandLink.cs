using System.Windows.Controls;

namespace MVShared.View.Controls
{
    /// <summary>A command button shown as a link in the navigation and on the pages.</summary>
    public class CommandLink : Button
    {
    }
}
