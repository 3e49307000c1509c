using System;
using System.Windows.Markup;
using WizAccessErrorNS.Shared.MView;

namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// This MarkupExtension is used in the xaml file We support the PageIDWizAccessError
    /// </summary>
    public class WizAccessErrorPageEnumExt : MarkupExtension
    {
        public Nullable<PageIDWizAccessError> PageID { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The page id is given to XAML as a nullable int; an unset PageID yields null.
            return (Nullable<int>)PageID;
        }
        
    }
}
