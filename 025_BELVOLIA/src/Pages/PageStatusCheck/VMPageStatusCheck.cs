using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;

namespace BELVOLIA.Pages.PageStatusCheck
{
    /// <summary>
    /// View-Model für die Seite PageStatusCheck
    /// </summary>
    class VMPageStatusCheck : VMPageBase
    {
        /// <summary>
        /// CTOR.
        /// </summary>
        public VMPageStatusCheck()
        {
            // The command target is wired before the flags are set so the link has a handler from
            // the start.
            CCTCnfWlanChannel = new CustomCommandTarget();
            CCTCnfWlanChannel.Executed += CCTCnfWlanChannel_Executed;
            // The link starts disabled with its tooltip enabled, so a tooltip can show while the
            // link cannot be used.
            CmdLinkCnfWlanChannelIsEnabled = new MViewType<bool>(false);
            CmdLinkCnfWlanChannelToolTipIsEnabled = new MViewType<bool>(true);
        }

        // Hiermit kann das View Model Local auf das Eingebettete ViewModel Local der Basisklasse zugreifen
        public VMLPageStatusCheck vml { get { return GetVML<VMLPageStatusCheck>(); } }

        /// <summary>
        /// Wird an den Link CmdLinkCnfWlanChannel gebunden. Wird false ist der Link nicht benutzbar.
        /// </summary>
        public MViewType<bool> CmdLinkCnfWlanChannelIsEnabled { get; set; }
        /// <summary>
        /// Wird an den Link CmdLinkCnfWlanChannel gebunden. Wird false ist der ToolTip des Links nicht vorhanden.
        /// </summary>
        public MViewType<bool> CmdLinkCnfWlanChannelToolTipIsEnabled { get; set; }
        /// <summary>
        /// Stellt Funktionen für einen benmerkten Link zur Verfügung.
        /// </summary>
        public CustomCommandTarget CCTCnfWlanChannel { get; private set; }
        #region CustomCommandTarget Handler
        /// <summary>
        /// Event Callback, wird gerufen wenn im StatusCounter der CmdLinkCnfWlanChannel benutzt wird.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="parameter">Parameter</param>
        void CCTCnfWlanChannel_Executed(object sender, object parameter)
        {
            // The work is done in the embedded local view model; this handler only forwards the
            // call.
            vml.CCTCnfWlanChannel_Executed();
        }
        #endregion
    }
}
