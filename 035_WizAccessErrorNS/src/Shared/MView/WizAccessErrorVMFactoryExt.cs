using System;
using MVShared.MView;
using MVShared.MView.Helper;
using WizAccessErrorNS.Shared.View.Helper;
using System.Windows.Markup;

namespace WizAccessErrorNS.Shared.MView
{
  /// <summary>
  /// This is a gateway for the view (xaml) to the view model.
  /// It implicately has access to the view model factory.
  /// </summary>
  class WizAccessErrorVMFactoryExt : MarkupExtension
  {
    #region properties
    public PageIDWizAccessError? PageID { get; set; }
    #endregion

    #region MarkupExtension

    /// <summary>
    /// Only in the designer does XAML get the factory itself (without PageID) or the page's view
    /// model. At runtime this returns null, so the data context must be supplied another way.
    /// </summary>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      if (HelperDesignTime.IsInDesignTime)
      {
        if (PageID == null)
          return WizAccessErrorVMStatic.ViewModelFactory;
        return WizAccessErrorVMStatic.ViewModelFactory.GetVMInstance((PageIDWizAccessError)PageID);
      }
      return null;
    }

    #endregion
  }
}
