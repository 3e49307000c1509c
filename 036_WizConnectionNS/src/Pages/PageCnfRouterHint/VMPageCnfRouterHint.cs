/*
 * View model for a wizard hint page that shows a header and up to two hint messages, each a text
 * with an icon, plus two visibility switches, all held in MViewType wrappers for data binding. The
 * constructor gives every wrapper a default value, so bindings never meet a null wrapper. At
 * design time it also fills them with sample German texts and icons, so the designer preview shows
 * real content.
 */
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using MVShared.MView.DatabindingHelper;
using System.Windows.Media;
using MVShared.View.Helper;
using System.Windows;
using MVShared.MView.Helper;

namespace WizConnectionNS.Pages.PageCnfRouterHint
{
    public class VMPageCnfRouterHint : VMPageBaseEx<VMLPageCnfRouterHint, WizConnectionParameter>
    {
        public MViewType<string> HeaderTxtMVT { get; set; }
        public MViewType<string> HintMessage1TextMvT { get; set; }
        public MViewType<ImageSource> HintMessage1ImageMvT { get; private set; }
        public MViewType<string> HintMessage2TextMvT { get; set; }
        public MViewType<ImageSource> HintMessage2ImageMvT { get; private set; }

        public MViewType<Visibility> VisibilityHintMessage2 { get; set; }

        public MViewType<Visibility> VisibilityWLANDataImpExp { get; set; }

        /// <summary>
        /// German header texts for changing, switching on and switching off the wireless network.
        /// The constructor starts the header with the change text.
        /// </summary>
        public string _ResultHeaderChange = "Funknetzwerk-Einstellungen ändern";
        public string _ResultHeaderON = "Funknetzwerk (WLAN) aktivieren";
        public string _ResultHeaderOFF = "Funknetzwerk (WLAN) abschalten";


        public VMPageCnfRouterHint()
            : base()
        {
            HeaderTxtMVT = new MViewType<string>(_ResultHeaderChange);
            // Images start as null and texts as empty, so nothing shows until a caller sets them.
            // The area for message 2 starts visible and the WLAN data import/export area starts
            // collapsed.
            HintMessage1ImageMvT = new MViewType<ImageSource>(null);
            HintMessage1TextMvT = new MViewType<string>("");
            HintMessage2ImageMvT = new MViewType<ImageSource>(null);
            HintMessage2TextMvT = new MViewType<string>("");
            VisibilityHintMessage2 = new MViewType<Visibility>(Visibility.Visible);
            VisibilityWLANDataImpExp = new MViewType<Visibility>(Visibility.Collapsed);

            // Only in the designer: shows the import/export area and fills both messages with
            // sample text and icons.
            if (HelperDesignTime.IsInDesignTime)
            {
                VisibilityWLANDataImpExp.Value = Visibility.Visible;
                this.HeaderTxtMVT.Value = _ResultHeaderChange;
                this.HintMessage1ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ExclamationMark32x32);
                this.HintMessage1TextMvT.Value = "Die neuen Einstellungen werden nun im Speedport gespeichert" +
                    " und auf diesem Computer übernommen. Während des Vorganges wird es zu einem Verbindungsabbruch kommen," +
                    " die Verbindung wird danach automatisch wieder hergestellt.";

                this.HintMessage2ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.Attention24x24);
                this.HintMessage2TextMvT.Value = "Achtung: Wenn Sie Einstellungen Ihres Speedports ändern," +
                    " müssen Sie alle Geräte, die dieses Funknetzwerk (WLAN) benutzen ebenfalls neu konfigurieren.\n\n" +
                "Am Ende dieses Assistenten werden Ihnen dazu nochmals die Zugangsdaten angezeigt und die Export-Funktion des Netzmanagers angeboten.";
                this.VisibilityHintMessage2.Value = Visibility.Visible;
            }
        }
    }
}
