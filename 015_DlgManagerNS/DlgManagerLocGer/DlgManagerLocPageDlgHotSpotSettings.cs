using System.Windows;
using System.Windows.Documents;

namespace DlgManagerLocGer
{
    /// <summary>
    /// Dictionary "PageDlgHotSpotSettings" of the dialog manager: the overlay help of the page's
    /// help button (OverlayHelpTopic.PageHelp).
    /// </summary>
    public class DlgManagerLocPageDlgHotSpotSettings : ResourceDictionary
    {
        public DlgManagerLocPageDlgHotSpotSettings()
        {
            this["PageHelp"] = new FlowDocument(new Paragraph(new Run(
                "Wählen Sie die Länder, deren HotSpots die HotSpot-Suche zeigen soll. Auf Wunsch bezieht sie die HotSpots der Roaming-Partner ein und hält die HotSpot-Datenbank automatisch aktuell.")));
        }
    }
}
