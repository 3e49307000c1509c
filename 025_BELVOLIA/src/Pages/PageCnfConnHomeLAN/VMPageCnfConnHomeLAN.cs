using System.Windows;
using System.Windows.Input;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;

namespace BELVOLIA.Pages.PageCnfConnHomeLAN
{
    /// <summary>
    /// View model of the home-LAN page: the adapter of the broadband connection, the router on
    /// it (shown only when there is one), the title, and the commands to the router's and the
    /// adapter's settings.
    /// </summary>
    internal class VMPageCnfConnHomeLAN : VMPageBase
    {
        public static readonly RoutedCommand CMDRouterSettings = new RoutedCommand("CMDRouterSettings", typeof(VMPageCnfConnHomeLAN));
        public static readonly RoutedCommand CMDOpenConnectionSettings = new RoutedCommand("CMDOpenConnectionSettings", typeof(VMPageCnfConnHomeLAN));

        public VMPageCnfConnHomeLAN()
        {
            Title = new MViewType<string>(string.Empty);
            Adapter = new MViewType<VMDNetworkDevice>(new VMDNetworkDevice());
            Router = new MViewType<VMDRouter>(new VMDRouter());
            IsRouterAvailableVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            BindingCMDRouterSettings = new CommandBinding(CMDRouterSettings, (s, e) => vml.OnCMDRouterSettings());
            BindingCMDOpenConnectionSettings = new CommandBinding(CMDOpenConnectionSettings, (s, e) => vml.OnCMDOpenConnectionSettings());
        }

        public VMLPageCnfConnHomeLAN vml
        {
            get { return GetVML<VMLPageCnfConnHomeLAN>(); }
        }

        public MViewType<string> Title { get; set; }
        public MViewType<VMDNetworkDevice> Adapter { get; set; }
        public MViewType<VMDRouter> Router { get; set; }
        public MViewType<Visibility> IsRouterAvailableVisibility { get; set; }

        public CommandBinding BindingCMDRouterSettings { get; private set; }
        public CommandBinding BindingCMDOpenConnectionSettings { get; private set; }
    }
}
