/*
 * A XAML markup extension that yields the page ID as a nullable int, or null when PageID is unset.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace WizFWUpdateNS.Shared.View.Helper
{
    public class WizFWUpdatePageEnumExt : MarkupExtension
    {
        public PageIDWizFWUpdate? PageID { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return (int?)this.PageID;
        }
    }
}
