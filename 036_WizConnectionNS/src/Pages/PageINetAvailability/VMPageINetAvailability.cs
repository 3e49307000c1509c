/*
 * View model for the page that reports internet availability. It holds an attention image, a
 * message, a connection control that cannot be clicked, and visibility flags for the WLAN area and
 * the new-connection command. Running that command records NewConn in the shared wizard parameter
 * and asks the page manager to navigate directly from this page.
 */
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;
using MVShared.View.Helper;
using System;
using System.Windows.Input;
using WizConnectionNS.Shared.MView;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;

namespace WizConnectionNS.Pages.PageINetAvailability
{
    public class VMPageINetAvailability : VMPageBaseEx<VMLPageINetAvailability, WizConnectionParameter>
    {
        public MViewType<System.Windows.Media.ImageSource> INetAvailImageSource { get; private set; }
        public MViewType<String> INetAvailMessage { get; set; }

        public VMConnectionCtrl VMConnCtrl { get; set; }
        public ConnectionsCtrlAPI ConnCtrlApi;
        public ConnectionsCtrlLogic ConnCtrlLogic;

        public MViewType<Visibility> WLANAvailVisibility { get; set; }
        public MViewType<Visibility> CMDNewConnVisibility { get; set; }

        public VMPageINetAvailability()
        {
            INetAvailImageSource = new MViewType<System.Windows.Media.ImageSource>(null);
            ImageLoaderExt loader = new ImageLoaderExt() { Image = ImagesEnum.Attention48 };
            // The image is resolved once here through the ImageLoaderExt markup extension, called
            // with a null service provider.
            INetAvailImageSource.Value = loader.ProvideValue(null) as ImageSource;

            INetAvailMessage = new MViewType<string>(null);

            this.VMConnCtrl = new VMConnectionCtrl();
            ConnCtrlApi = new ConnectionsCtrlAPI(this.VMConnCtrl);
            // The connection control only displays connections here; clicks on it are turned off.
            ConnCtrlApi.IsClickable = false;
            ConnCtrlLogic = new ConnectionsCtrlLogic();

            this.BindingCMDConnectedNewConn = new CommandBinding(CMDConnectedNewConn, this.HandleExecutedConnectedNewConn);

            this.WLANAvailVisibility = new MViewType<Visibility>(Visibility.Visible);
            this.CMDNewConnVisibility = new MViewType<Visibility>(Visibility.Visible);

            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
                this.INetAvailMessage.Value = "Die Verbindungsanalyse hat ergeben, dass Sie noch nicht mit dem Internet verbunden sind.";
            }
        }

        /// <summary>
        /// The static command for choosing a new connection
        /// </summary>
        public static readonly RoutedCommand CMDConnectedNewConn = new RoutedCommand("ConnectedNewConn", typeof(VMPageINetAvailability));

        /// <summary>
        /// The display binding for choosing a new connection
        /// </summary>
        public CommandBinding BindingCMDConnectedNewConn { get; set; }
        /// <summary>
        /// Does nothing until the page logic and its page manager are set. The command type is
        /// written to the shared parameter before OnRealizePageCMDDirectNavig is called, so it is
        /// already in place when the page manager handles the navigation.
        /// </summary>
        public void HandleExecutedConnectedNewConn(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null && vml._PM != null)
            {
                this.param.pageConnectedCMDType = PageINetAvailableCMDType.NewConn;
                vml._PM.OnRealizePageCMDDirectNavig(this.vml);
            }
        }
        
    }
}
