using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using MVShared.View.BaseClasses;
using MVShared.View.Controls;
using MVShared.View.Interfaces;
using WizAccessErrorNS.Shared.View.Helper;

namespace WizAccessErrorNS
{
    /// <summary>
    /// The bottom navigation bar (MVShared VNavigBottom) for the NavigBottom page id.
    /// </summary>
    class VNavigBottomFact : VPageFactoryBase, IPageFactory
    {
        public Page GetPageInstance(int id, VMPageBase vm)
        {
            Page page = null;
            if (this._cache.TryGetValue(id, out page) && page != null)
            {
                return page;
            }
            if (id != (int)PageIDWizAccessError.NavigBottom)
            {
                return null;
            }
            page = new VNavigBottom();
            page.DataContext = vm;
            this._cache.Add(id, page);
            return page;
        }
    }
}
