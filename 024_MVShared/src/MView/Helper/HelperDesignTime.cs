using System.ComponentModel;
using System.Windows;

namespace MVShared.MView.Helper
{
    /// <summary>
    /// Tells whether the code runs inside the XAML designer (no application model there).
    /// </summary>
    public static class HelperDesignTime
    {
        public static bool IsInDesignTime
        {
            get
            {
                return DesignerProperties.GetIsInDesignMode(new DependencyObject());
            }
        }
    }
}
