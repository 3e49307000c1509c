using System.Windows.Controls;

namespace MVShared.View.Controls
{
    /// <summary>Grid column that CustomizableSortableListView removes on Windows XP when IsNotVisibleOnXP is set.</summary>
    public class CustomizableSortableGridViewColumn : GridViewColumn
    {
        public bool IsNotVisibleOnXP { get; set; }
    }
}
