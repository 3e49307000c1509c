namespace BELVOLIA.Pages.PageSystemDiag
{
    /// <summary>Hints of the system diagnosis for the states of a network adapter.</summary>
    internal static class AccessHelper
    {
        public enum EnumAccessHelpId
        {
            NW_IF_DISCONNECTED,
            NW_IF_UP,
            NW_IF_CONNECTED,
            NW_IF_CONNECTING,
            NW_IF_CONNECTED_NO_CONNECTIVITY,
        }

        public static string GetAccessHelpScrollId(EnumAccessHelpId id)
        {
            switch (id)
            {
                case EnumAccessHelpId.NW_IF_DISCONNECTED: return "Der Netzwerkadapter ist nicht verbunden. Bitte prüfen Sie Kabel oder Funkverbindung.";
                case EnumAccessHelpId.NW_IF_UP: return "Der Netzwerkadapter ist betriebsbereit.";
                case EnumAccessHelpId.NW_IF_CONNECTED: return "Der Netzwerkadapter ist verbunden.";
                case EnumAccessHelpId.NW_IF_CONNECTING: return "Der Netzwerkadapter stellt gerade eine Verbindung her.";
                default: return "Der Netzwerkadapter ist verbunden, hat aber nur eingeschränkte Konnektivität.";
            }
        }
    }
}
