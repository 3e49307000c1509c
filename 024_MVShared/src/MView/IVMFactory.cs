using System.Windows;
using MVShared.MView.BaseClasses;

namespace MVShared.MView
{
    /// <summary>
    /// Interface to handle the functionality of the 3MV objects.
    /// </summary>
    public interface IVMFactory
    {
        object GetOrCreateVMInstance(int pageID);
        object GetVMInstance(int pageID);
        Window GetCurrentWindow();
        ParameterBase GetParameter();

        Window GetWindow();
    }
}
