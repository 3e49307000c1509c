/*
 * Lets XAML supply a PageIDDlgManager page as its nullable int value, and null when PageID is
 * unset.
 */
using System;
using System.Windows.Markup;
using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Shared.View.Helper
{
    public class DlgManagerPageEnumExt : MarkupExtension
    {
        public PageIDDlgManager? PageID { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return
                PageID.HasValue
                    ? (int?)PageID
                    : null;
        }
    }
}
