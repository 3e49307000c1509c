using System.Windows.Input;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageConnNewManual
{
    /// <summary>
    /// View model of the manual new-connection page: one command per connection kind.
    /// </summary>
    public class VMPageConnNewManual : VMPageBaseEx<VMLPageConnNewManual, WizConnectionParameter>
    {
        public static readonly RoutedCommand CMDConnTypeWLAN = new RoutedCommand("ConnTypeWLAN", typeof(VMPageConnNewManual));
        public static readonly RoutedCommand CMDConnTypeTalvoZoHS = new RoutedCommand("ConnTypeTalvoZoHS", typeof(VMPageConnNewManual));
        public static readonly RoutedCommand CMDConnTypeISDNModem = new RoutedCommand("ConnTypeISDNModem", typeof(VMPageConnNewManual));
        public static readonly RoutedCommand CMDConnTypeLANDSLPPPoE = new RoutedCommand("ConnTypeLANDSLPPPoE", typeof(VMPageConnNewManual));
        public static readonly RoutedCommand CMDConnTypeLANDSLRouter = new RoutedCommand("ConnTypeLANDSLRouter", typeof(VMPageConnNewManual));

        public CommandBinding BindingCMDConnTypeWLAN { get; private set; }
        public CommandBinding BindingCMDConnTypeTalvoZoHS { get; private set; }
        public CommandBinding BindingCMDConnTypeISDNModem { get; private set; }
        public CommandBinding BindingCMDConnTypeLANDSLPPPoE { get; private set; }
        public CommandBinding BindingCMDConnTypeLANDSLRouter { get; private set; }

        public VMPageConnNewManual()
        {
            BindingCMDConnTypeWLAN = new CommandBinding(CMDConnTypeWLAN, (s, e) => { if (vml != null) vml.OnCMDConnTypeWLAN(); });
            BindingCMDConnTypeTalvoZoHS = new CommandBinding(CMDConnTypeTalvoZoHS, (s, e) => { if (vml != null) vml.OnCMDConnTypeTalvoZoHS(); });
            BindingCMDConnTypeISDNModem = new CommandBinding(CMDConnTypeISDNModem, (s, e) => { if (vml != null) vml.OnCMDConnTypeISDNModem(); });
            BindingCMDConnTypeLANDSLPPPoE = new CommandBinding(CMDConnTypeLANDSLPPPoE, (s, e) => { if (vml != null) vml.OnCMDConnTypeLANDSLPPPoE(); });
            BindingCMDConnTypeLANDSLRouter = new CommandBinding(CMDConnTypeLANDSLRouter, (s, e) => { if (vml != null) vml.OnCMDConnTypeLANDSLRouter(); });
        }
    }
}
