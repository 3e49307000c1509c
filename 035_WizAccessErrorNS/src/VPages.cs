using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using MVShared.View.BaseClasses;
using MVShared.View.Interfaces;
using WizAccessErrorNS.PageFault;
using WizAccessErrorNS.PageHotlineCall;
using WizAccessErrorNS.PageResult;
using WizAccessErrorNS.PageSolution;
using WizAccessErrorNS.Shared.View.Helper;

namespace WizAccessErrorNS
{
    /// <summary>
    /// Content pages of the wizard, created once per page id.
    /// </summary>
    class VPages : VPageFactoryBase, IPageFactory
    {
        public Page GetPageInstance(int id, VMPageBase vm)
        {
            Page page = null;
            if (this._cache.TryGetValue(id, out page) && page != null)
            {
                return page;
            }
            switch ((PageIDWizAccessError)id)
            {
                case PageIDWizAccessError.PageFault:
                    page = new VPageFault();
                    page.DataContext = vm;
                    break;
                case PageIDWizAccessError.PageHotlineCall:
                    page = new VPageHotlineCall(vm as VMPageHotlineCall);
                    break;
                case PageIDWizAccessError.PageResult:
                    page = new VPageResult(vm as VMPageResult);
                    break;
                case PageIDWizAccessError.PageSolution:
                    page = new VPageSolution(vm as VMPageSolution);
                    break;
                default:
                    return null;
            }
            this._cache.Add(id, page);
            return page;
        }
    }
}
