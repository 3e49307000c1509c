/*
 * Reports, through one bool query, whether a filter should be visible.
 */
namespace MVShared.MView
{
    public interface IVMDFilterVisibility
    {
        bool GetFilterVisibility();
        
    }
}
