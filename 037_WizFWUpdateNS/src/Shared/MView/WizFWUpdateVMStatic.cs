/*
 * Creates the shared factory on first access, under a lock, so concurrent first callers get one
 * instance. ReadResourceDLL runs once at creation, so language dictionaries are loaded before any
 * caller receives the factory.
 */
using System.Windows;
using System.Windows.Markup;
using MVShared.MView;
using WizFWUpdateNS.Shared.View.Helper;

namespace WizFWUpdateNS.Shared.MView
{
    class WizFWUpdateVMStatic
    {
        static WizFWUpdateVMFactory  _viewModelFactory = null;
        private static readonly object padlock = new object();
        public static WizFWUpdateVMFactory ViewModelFactory
        {
            get
            {
                lock (padlock)
                {
                    if (_viewModelFactory == null)
                    {
                        _viewModelFactory = new WizFWUpdateVMFactory();
                        _viewModelFactory.ReadResourceDLL();
                    }
                    return _viewModelFactory;
                }
            }
        }
    }
}
