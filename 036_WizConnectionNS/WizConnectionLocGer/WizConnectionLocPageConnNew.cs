using System.Windows;
using System.Windows.Documents;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageConnNew": Verbindungsvorschläge.
    /// </summary>
    public class WizConnectionLocPageConnNew : ResourceDictionary
    {
        public WizConnectionLocPageConnNew()
        {
            this["StackTitle"] = "Neue Verbindung";
            // the overlay help of the page's help button (OverlayHelpTopic.PageHelp)
            this["PageHelp"] = new FlowDocument(new Paragraph(new Run(
                "Der Assistent zeigt die Verbindungen, die er auf Ihrem Computer gefunden hat. Wählen Sie eine aus und klicken Sie auf \"Verbindung einrichten\". Fehlt die gewünschte Verbindung, wählen Sie sie manuell aus.")));
        }
    }
}
