using MVShared.MView.BaseClasses;

namespace WizAccessErrorNS.Main
{
    /// <summary>
    /// Main view model of the access-error wizard; the routed commands of VMMainBase are all it
    /// needs.
    /// </summary>
    public class VMWizAccessErrorMain : VMMainBase
    {
    }
}
