using System.Windows.Input;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCheckWLANConnection
{
    /// <summary>
    /// View model of the page that connects to the WLAN just set up and looks for the router
    /// behind it.
    /// </summary>
    public class VMPageCheckWLANConnection : VMPageBaseEx<VMLPageCheckWLANConnection, WizConnectionParameter>
    {
        public static readonly RoutedCommand CMDWlanAnalyse = new RoutedCommand("WlanAnalyse", typeof(VMPageCheckWLANConnection));

        public CommandBinding BindingCMDWlanAnalyse { get; private set; }

        public VMPageCheckWLANConnection()
        {
            BindingCMDWlanAnalyse = new CommandBinding(CMDWlanAnalyse, (s, e) => { if (vml != null) vml.OnCMDWlanAnalyse(); });
        }
    }
}
