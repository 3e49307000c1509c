/*
 * Declares the wizard's main view model, which adds nothing to its VMMainBase base.
 */
using MVShared.MView.BaseClasses;

namespace WizFWUpdateNS.Main
{
    public class VMWizFWUpdateMain: VMMainBase
    {        
        public VMWizFWUpdateMain()
        {
        }
    }
}
