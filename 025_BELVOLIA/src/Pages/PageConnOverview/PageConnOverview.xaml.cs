using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Net.Sockets;

using MVShared.MView;
using LORRAVEX.Model.INetAvailManager;

using BELVOLIA.Shared;
using BELVOLIA.Shared.View;
using BELVOLIA.Shared.View.Helper;
using BELVOLIA.Shared.Model;
using BELVOLIA.Pages.PageShares;

namespace BELVOLIA.Pages.PageConnOverview
{
    /// <summary>
    /// Values are fixed and start at 1, so 0 never names a provider; the XAML and its code-behind
    /// both depend on these numbers and must change together.
    /// </summary>
    internal enum SearchProvider
    {
        //*** Wird in der Xaml und XamlCSharp verwendet zu Bestimnung der Suchmaschine! Änderungen auch in beiden Dateien  ***
        Brirenix = 1,
        /// <summary>
        /// Appending a provider needs a new explicit value; reusing 1 or 2 would redirect existing
        /// XAML references.
        /// </summary>
        Google = 2, 
    }  
}
