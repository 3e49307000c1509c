using Welvetro.MSystemHlp.HSDB;

namespace MVShared.View.ValueConverter
{
    /// <summary>
    /// Text for a hotspot database state in which no update can be started (HotspotDB.StartUpdate
    /// answers 5023, "not in the correct state"); each text is one sentence.
    /// </summary>
    public class ConverterHotSpotDBState2String
    {
        public static string HotSpotDBInvalidState2String(HotspotDB.HSDBState state)
        {
            switch (state)
            {
                case HotspotDB.HSDBState.NotInitialized:
                    return "Die HotSpot-Datenbank ist noch nicht bereit.";
                case HotspotDB.HSDBState.Opened:
                    return "Die HotSpot-Datenbank wird gerade verwendet.";
                case HotspotDB.HSDBState.InProgress_Download:
                case HotspotDB.HSDBState.InProgress_DetectLocalVersionDone:
                    return "Es läuft bereits eine Aktualisierung der HotSpot-Datenbank.";
                case HotspotDB.HSDBState.COUNTRY_SELECTION_NEEDS_UPDATE:
                    return "Die Länderauswahl muss zuerst angepasst werden.";
                case HotspotDB.HSDBState.DATABASE_INVALID:
                    return "Die HotSpot-Datenbank ist beschädigt.";
                default:
                    return "Die HotSpot-Datenbank ist nicht im passenden Zustand.";
            }
        }
    }
}
