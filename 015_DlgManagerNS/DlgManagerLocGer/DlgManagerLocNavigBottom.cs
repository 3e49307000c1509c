using System.Windows;

namespace DlgManagerLocGer
{
    /// <summary>
    /// Dictionary "NavigBottom" of the dialog manager: the captions VMLNavigBottom reads for the
    /// bottom buttons (the managers set their own captions over them).
    /// </summary>
    public class DlgManagerLocNavigBottom : ResourceDictionary
    {
        public DlgManagerLocNavigBottom()
        {
            this["StringBtnNext"] = "Weiter";
            this["StringBtnAbort"] = "Abbrechen";
            this["StringBtnCommit"] = "Übernehmen";
            this["StringBtnFinished"] = "Fertig stellen";
        }
    }
}
