using System.Windows;

namespace WizAccessErrorLocGer
{
    /// <summary>
    /// Dictionary "NavigBottom": the captions VMLNavigBottom reads for the bottom buttons (the
    /// pages set their own captions over them).
    /// </summary>
    public class WizAccessErrorLocNavigBottom : ResourceDictionary
    {
        public WizAccessErrorLocNavigBottom()
        {
            this["StringBtnNext"] = "Weiter";
            this["StringBtnAbort"] = "Abbrechen";
            this["StringBtnCommit"] = "Übernehmen";
            this["StringBtnFinished"] = "Fertig stellen";
        }
    }
}
