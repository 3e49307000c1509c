/*
 * Holds the single process-wide view-model factory. It is built on first access under a lock and
 * gets its language resources before any caller receives it.
 */
using MVShared.MView;

// ReSharper disable InconsistentNaming

namespace WizAccessErrorNS.Shared.MView
{
  internal class WizAccessErrorVMStatic
  {
    #region Private Members

    private static WizAccessErrorVMFactory _viewModelFactory;
    private static readonly object padlock = new object();
    #endregion

    public static WizAccessErrorVMFactory ViewModelFactory
    {
      get
      {
        lock (padlock)
        {
          if (_viewModelFactory == null)
          {
            _viewModelFactory = new WizAccessErrorVMFactory();
            _viewModelFactory.ReadResourceDLL();
          }
          return _viewModelFactory;
        }
      }
    }
  }
}
