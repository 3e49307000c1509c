using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "NavigBottom": Beschriftungen der unteren Schaltflächen (VMLNavigBottom).
    /// </summary>
    public class WizConnectionLocNavigBottom : ResourceDictionary
    {
        public WizConnectionLocNavigBottom()
        {
            this["StringBtnNext"] = "Weiter";
            this["StringBtnAbort"] = "Abbrechen";
            this["StringBtnCommit"] = "Übernehmen";
            this["StringBtnFinished"] = "Fertig stellen";
        }
    }
}
