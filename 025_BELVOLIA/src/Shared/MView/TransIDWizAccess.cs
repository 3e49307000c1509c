namespace BELVOLIA.Shared.MView
{
    /// <summary>
    /// Ids of the access-error texts the program reads itself (VMLHotSpotConnectHelper).
    /// </summary>
    public enum TransIDWizAccess
    {
        TransIDWizAccess_WrongConnection2,
    }

    /// <summary>
    /// The access-error texts by id. VMLHotSpotConnectHelper called WizAccessError.GetTranslation,
    /// which the wizard does not have; the call goes here.
    /// </summary>
    public static class WizAccessErrorTexts
    {
        public static string GetTranslation(TransIDWizAccess id)
        {
            switch (id)
            {
                case TransIDWizAccess.TransIDWizAccess_WrongConnection2:
                    return "Die Verbindung hat weder einen WLAN-Profilnamen noch eine SSID.";
                default:
                    return "#" + id;
            }
        }
    }
}
