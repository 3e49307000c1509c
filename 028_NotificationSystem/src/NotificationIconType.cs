using System;

namespace NotificationSystem
{
    /// <summary>
    /// The images a notification can show for its info, command and hint parts.
    /// </summary>
    public enum NotificationIconType
    {
        Freigabe_Meldung_BS,
        Hinweis_von_einstellungsbeduerftigem_Drucker_Scanner,
        Hinweis_zum_Netzstatus_IB_BM,
        Hinweis_zur_HotSpot_Nutzung_R,
        Hinweis_zur_HotSpot_Nutzung_W,
        Meldung_von_einstellungsbedurftigem_Rechner,
        Push_botton_HotSpot_anmelden_R,
        Push_botton_Ok_BA,
        Push_botton_Ok_P,
        Push_botton_Ok_R,
        Push_botton_Ok_W,
        Verbindungszustand_2_LAN_BS_BM,
        Verbindungszustand_Ausserhalb_Datenverbindung_gestoert_BS_W,
        Verbindungszustand_VPN_BS_BM,
        Verbindungszustand_WLAN_2_Verbunden_BS_BM,
        Verbindungszustand_WLAN_Verbunden_BS_BM
    }
}
