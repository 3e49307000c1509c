using System;
using System.Windows.Markup;

namespace BELVOLIA.Shared.View.Helper
{
    /// <summary>
    /// markup extension which provides the numeric value of a page id
    /// </summary>
    public class LORRAVEXPageEnumExt : MarkupExtension
    {
        public PageIDApp? PageID { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Unwraps the enum to its underlying int so XAML can compare it with numeric page ids;
            // an unset PageID yields null.
            int? pageID = PageID.HasValue ? (int?)(int)PageID.Value : null;
            return pageID;
        }
    }
}
