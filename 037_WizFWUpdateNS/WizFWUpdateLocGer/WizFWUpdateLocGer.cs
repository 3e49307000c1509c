using System.Windows;

namespace WizFWUpdateLoc
{
    /// <summary>
    /// Texts of the bottom navigation bar (WizFWUpdateResourceContainer.NavigBottom), read by
    /// VMLNavigBottom.OnShowPage. The loader takes each ResourceDictionary class named
    /// "WizFWUpdateLoc" + container property.
    /// </summary>
    public class WizFWUpdateLocNavigBottom : ResourceDictionary
    {
        public WizFWUpdateLocNavigBottom()
        {
            Add("StringBtnNext", "Weiter");
            Add("StringBtnAbort", "Abbrechen");
            Add("StringBtnCommit", "Übernehmen");
            Add("StringBtnFinished", "Fertig stellen");
        }
    }
}
