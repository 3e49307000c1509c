using System.Collections.Generic;
using System.Windows;

namespace MVShared.View.Helper
{
    /// <summary>Helpers for the context-menu entries of a list (CustomCommandTarget).</summary>
    public static class CustomCommandTargetHelper
    {
        /// <summary>True when at least one entry is visible, so the context menu has something to show.</summary>
        public static bool IsMinimumOneItemForContextMenuVisible(IEnumerable<CustomCommandTarget> targets)
        {
            if (targets == null) return false;
            foreach (CustomCommandTarget target in targets)
            {
                if (target != null && target.Visibility != null && target.Visibility.Value == Visibility.Visible) return true;
            }
            return false;
        }
    }
}
