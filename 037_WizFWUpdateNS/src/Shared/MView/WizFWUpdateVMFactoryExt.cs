/*
 * A XAML markup extension that supplies design-time view models. It returns the shared factory
 * when PageID is unset and that page's view model otherwise. Outside design time it returns null.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using WizFWUpdateNS.Shared.View.Helper;
using MVShared.MView.Helper;

namespace WizFWUpdateNS.Shared.MView
{
    class WizFWUpdateVMFactoryExt : MarkupExtension
    {
        public PageIDWizFWUpdate? PageID { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (HelperDesignTime.IsInDesignTime == true)
            {
                if (this.PageID == null)
                    return WizFWUpdateVMStatic.ViewModelFactory;
                else
                    return WizFWUpdateVMStatic.ViewModelFactory.GetVMInstance(this.PageID.Value);
            }
            return null;
        }
    }
}
