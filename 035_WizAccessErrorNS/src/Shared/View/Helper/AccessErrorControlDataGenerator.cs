/*
 * Turns a connection state and a WLAN flag into the display data for the access-error status
 * picture. The picture is a chain: own PC, link to the router, router, link to the internet, and
 * the internet. GenerateData creates one VMDAccessErrorControl and fills it in a single if-else
 * chain on the state. Each branch sets overlay states and, for most parts, tooltips taken from the
 * static German texts below. The wlan flag only chooses between the wireless and the cable tooltip
 * for the PC-to-router link, and only in branches that draw that link. A state that matches no
 * branch returns the container holding only its constructor values.
 */
namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// Basic information that must be set by the generator, which is in codebehind
    /// </summary>
    public class AccessErrorControlDataGenerator
    {
        /// <summary>
        /// Tooltip texts for the parts of the picture. The Pos/Neg pairs hold the good and the bad
        /// wording for the same part. InetTooltip is the single label that every branch gives the
        /// internet icon.
        /// </summary>
        private static string OwnPCTooltipPos                =  "Keine Probleme bei Hardware-Komponenten Ihres Computers";
        private static string OwnPCTooltipNeg                =  "Hardware-Komponenten Ihres Computers können evtl. fehlen bzw. fehlerhaft sein";
        private static string LinePC2RouterTooltipWLANPos    =  "Funknetzwerk erfolgreich aufgebaut";
        private static string LinePC2RouterTooltipLANPos     =  "Keine Probleme bei der Verkabelung";
        private static string RouterTooltipPos               =  "Keine Probleme bei Ihrem Router oder Modem";
        private static string NoRouterTooltip                =  "Es konnte keine Verbindung zu Ihrem Router oder Modem hergestellt werden";
        private static string LineRouter2InetTooltipPos      =  "Internetverbindung hergestellt";
        private static string LineRouter2InetTooltipNeg      =  "Eine Verbindung ins Internet kann nicht hergestellt werden";
        private static string LineRouter2InetAttention       =  "Eine zweite Verbindung ins Internet kann nicht hergestellt werden";
        private static string InetTooltip                    =  "Internet";

        /// <summary>
        /// Generate the data
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static MVShared.View.Controls.VMDAccessErrorControl GenerateData(AECState state, bool wlan)
        {
            // A new container is made on each call, so two calls never share display data.
            MVShared.View.Controls.VMDAccessErrorControl data = new MVShared.View.Controls.VMDAccessErrorControl();
            
            // Everything reachable: the PC and both links are marked positive, while the router's
            // own overlay is set invisible.
            if (state == AECState.Inet)
            {
                // setzen der anzuzeigenden Icons für das Statusbild im Fehlerdialog
                data.OwnPCTooltip         =  OwnPCTooltipPos;
                data.OwnPCState           =  MVShared.View.Controls.OverlayState.Positive;
                
                data.LinePC2RouterState   =  MVShared.View.Controls.OverlayState.Positive;
                // The same choice recurs in every branch that shows this link: wlan true gives the
                // wireless tooltip, false gives the cable one.
                if (wlan)  { data.LinePC2RouterTooltip = LinePC2RouterTooltipWLANPos;}
                else       { data.LinePC2RouterTooltip = LinePC2RouterTooltipLANPos;}

                // router3 appears in the four branches that draw the PC-to-router link as
                // positive. The three branches that hide that link use router2.
                data.RouterImage          =  MVShared.View.Controls.RouterImage.router3;
                data.RouterState          =  MVShared.View.Controls.OverlayState.Invisible;
                data.RouterTooltip        =  RouterTooltipPos;

                data.LineRouter2InetState   =  MVShared.View.Controls.OverlayState.Positive;
                data.LineRouter2InetTooltip =  LineRouter2InetTooltipPos;

                data.InetTooltip          =  InetTooltip;
            }
            else if (state == AECState.RouterOKNoInet)
            {
                // setzen der anzuzeigenden Icons für das Statusbild im Fehlerdialog
                data.OwnPCTooltip         =  OwnPCTooltipPos;
                // Same as Inet up to the router. Only the router-to-internet link turns negative
                // and gets its negative tooltip.
                data.OwnPCState           =  MVShared.View.Controls.OverlayState.Positive;
                
                data.LinePC2RouterState   =  MVShared.View.Controls.OverlayState.Positive;
                if (wlan)  { data.LinePC2RouterTooltip = LinePC2RouterTooltipWLANPos;}
                else       { data.LinePC2RouterTooltip = LinePC2RouterTooltipLANPos;}

                data.RouterImage          =  MVShared.View.Controls.RouterImage.router3;
                data.RouterState          =  MVShared.View.Controls.OverlayState.Invisible;
                data.RouterTooltip        =  RouterTooltipPos;

                data.LineRouter2InetState   =  MVShared.View.Controls.OverlayState.Negative;
                data.LineRouter2InetTooltip =  LineRouter2InetTooltipNeg;

                data.InetTooltip          =  InetTooltip;
            }
            else if (state == AECState.RouterErrorNoInet)
            {
                // setzen der anzuzeigenden Icons für das Statusbild im Fehlerdialog
                data.OwnPCTooltip         =  OwnPCTooltipPos;
                // The PC and the first link stay positive, while both the router and the link
                // beyond it are marked negative.
                data.OwnPCState           =  MVShared.View.Controls.OverlayState.Positive;
                                          
                data.LinePC2RouterState   =  MVShared.View.Controls.OverlayState.Positive;
                if (wlan)  { data.LinePC2RouterTooltip = LinePC2RouterTooltipWLANPos;}
                else       { data.LinePC2RouterTooltip = LinePC2RouterTooltipLANPos;}

                data.RouterImage          =  MVShared.View.Controls.RouterImage.router3;
                data.RouterState          =  MVShared.View.Controls.OverlayState.Negative;
                
                data.LineRouter2InetState   =  MVShared.View.Controls.OverlayState.Negative;
                data.LineRouter2InetTooltip =  LineRouter2InetTooltipNeg;

                data.InetTooltip          =  InetTooltip;
            }
            else if (state == AECState.NoRouterNoInet)
            {
                // setzen der anzuzeigenden Icons für das Statusbild im Fehlerdialog
                data.OwnPCTooltip         =  OwnPCTooltipPos;
                // The PC itself is fine, but both links are hidden and the router gets the
                // no-connection tooltip. Since the first link is not drawn, no wlan choice is made
                // here.
                data.OwnPCState           =  MVShared.View.Controls.OverlayState.Positive;

                data.LinePC2RouterState   =  MVShared.View.Controls.OverlayState.Invisible;
                
                data.RouterImage          =  MVShared.View.Controls.RouterImage.router2;
                data.RouterState          =  MVShared.View.Controls.OverlayState.Invisible;
                data.RouterTooltip        =  NoRouterTooltip;

                data.LineRouter2InetState   =  MVShared.View.Controls.OverlayState.Invisible;

                data.InetTooltip          =  InetTooltip;
            }
            else if (state == AECState.HardwareError)
            {
                // setzen der anzuzeigenden Icons für das Statusbild im Fehlerdialog
                data.OwnPCTooltip         =  OwnPCTooltipNeg;
                // The only branch that marks the own PC negative and gives it the negative
                // tooltip; the rest matches NoRouterNoInet.
                data.OwnPCState           =  MVShared.View.Controls.OverlayState.Negative;

                data.LinePC2RouterState   =  MVShared.View.Controls.OverlayState.Invisible;
                
                data.RouterImage          =  MVShared.View.Controls.RouterImage.router2;
                data.RouterState          =  MVShared.View.Controls.OverlayState.Invisible;
                data.RouterTooltip        =  NoRouterTooltip;

                data.LineRouter2InetState   =  MVShared.View.Controls.OverlayState.Invisible;

                data.InetTooltip          =  InetTooltip;
            }
            else if (state == AECState.RASNotConnectedNoInet)
            {
                // setzen der anzuzeigenden Icons für das Statusbild im Fehlerdialog
                data.OwnPCTooltip         =  OwnPCTooltipPos;
                // Like NoRouterNoInet, except that the PC overlay uses ProblemPositive instead of
                // Positive while keeping the positive tooltip.
                data.OwnPCState           =  MVShared.View.Controls.OverlayState.ProblemPositive;

                data.LinePC2RouterState   =  MVShared.View.Controls.OverlayState.Invisible;

                data.RouterImage          =  MVShared.View.Controls.RouterImage.router2;
                data.RouterState          =  MVShared.View.Controls.OverlayState.Invisible;
                data.RouterTooltip        =  NoRouterTooltip;

                data.LineRouter2InetState   =  MVShared.View.Controls.OverlayState.Invisible;

                data.InetTooltip          =  InetTooltip;
            }
            else if (state == AECState.RouterProblem_InetOK_Second_Inet_failed)
            {
                // setzen der anzuzeigenden Icons für das Statusbild im Fehlerdialog
                data.OwnPCTooltip         =  OwnPCTooltipPos;
                // The PC, the first link and the router image are set as in Inet; the difference
                // lies in the router-to-internet link below.
                data.OwnPCState           =  MVShared.View.Controls.OverlayState.Positive;

                data.LinePC2RouterState   =  MVShared.View.Controls.OverlayState.Positive;
                if (wlan)                 { data.LinePC2RouterTooltip = LinePC2RouterTooltipWLANPos;}
                else                      { data.LinePC2RouterTooltip = LinePC2RouterTooltipLANPos;}

                data.RouterImage          =  MVShared.View.Controls.RouterImage.router3;
                data.RouterState          =  MVShared.View.Controls.OverlayState.Invisible;
                data.RouterTooltip        =  NoRouterTooltip;

                // The only branch that gives the router-to-internet link ProblemPositive; its
                // tooltip is the negative link text.
                data.LineRouter2InetState   =  MVShared.View.Controls.OverlayState.ProblemPositive;  // Verbindung ist noch unfertig
                data.LineRouter2InetTooltip =  LineRouter2InetTooltipNeg;

                data.InetTooltip          =  InetTooltip;
            }

            // Fields that a branch does not set, such as link tooltips in states that hide a link,
            // keep whatever the container's constructor gave them.
            return data;
        }
    }
}
