using System;
using System.Windows;
using BELVOLIA.Shared.MView;

namespace BELVOLIA.Shared
{
    class AAKBrowserCall
    {
        public AAKBrowserCall()
        {
            
        }

        /// <summary>
        /// Shows the progress dialog over the main window and waits for its availability result.
        /// Returns true only when a message was built and handed to Process.Start; Success and
        /// unknown results return false.
        /// </summary>
        public static bool AAKActiveCheckRedirectStartBrowser(String AAKRoutersIPAddr)
        {
            // Rückgabe, ob wir einen Jumppoint/Browser öffnen
            bool retValue = false;

            // Nichts anzuzeigen...
            string message = String.Empty;   

            // The dialog is created per call, so each check gets a fresh wait with no state left
            // from an earlier one.
            DlgMisc.DlgTProgressAAK ProgressAAK = new DlgMisc.DlgTProgressAAK();
            Welvetro.MSystemHlp.AakHelper.AakAvailabilityResult resultAAK = ProgressAAK.WaitShowDlgTProgresAAK(TAHMVMStatic.ViewModelFactory.MainWnd);

            // Timeout, rejection and failed automatic activation share the generic "wait time
            // exceeded" message, which does not depend on the router address.
            switch (resultAAK)
            {
                    // connection timeout beim WarteDialog
                case Welvetro.MSystemHlp.AakHelper.AakAvailabilityResult.ConnectionTimeout:
                    // AAK Router nicht erreichbar 
                case Welvetro.MSystemHlp.AakHelper.AakAvailabilityResult.AakRouterRejected:
                    // Automatische AAK Aktivierung gescheitert
                case Welvetro.MSystemHlp.AakHelper.AakAvailabilityResult.AutomaticAskFailed:
                    {
                        // kein SRC Aufruf - da bestehende Verbindung (AAK kann max. pro Anschluss 1 sein) - kein neuer SessionRequestCode erzeugt

                        message = BELVOLIA.Res.STRRES
                        .ShPgLORRAVEXMainDlg_146307732_Wartezeitueberschritten___Bitte_pruefen_Sie_Ihre_Internetverbindung_und___versuchen_Sie_es_spaeter_erneut;

                        break;
                    }
                    // AAK Router ist erreichbar und Session wurde aktiviert
                case Welvetro.MSystemHlp.AakHelper.AakAvailabilityResult.AakAvailable:
                    // keine AAK Adresse vorhanden Session konnte nicht aktiviert werden
                case Welvetro.MSystemHlp.AakHelper.AakAvailabilityResult.AakAddressNotSet:
                    // keine oder ungueltige Serveradr. und keine Alternativadresse vorhanden Session konnte nicht aktiviert werden
                case Welvetro.MSystemHlp.AakHelper.AakAvailabilityResult.ServerAddresseNoAccess:
                    // Laenderkennung ungueltig
                case Welvetro.MSystemHlp.AakHelper.AakAvailabilityResult.LaenderkennungInvalid:
                    {
                        // For these results a message is only built when an address is known,
                        // because the address is formatted into the text; with a null or empty
                        // address nothing is started and false is returned.
                        if (!string.IsNullOrEmpty(AAKRoutersIPAddr))
                        {
                            message = String.Format(BELVOLIA.Res.STRRES.ShShLORRAVEXMainDlg_1696385710_ihrerAAKRouterNichtErreichbar___biduncheUeberpruefenSieIhr_Netzwerkkabel_und_Android, AAKRoutersIPAddr);
                        }
                        break;
                    }
                case Welvetro.MSystemHlp.AakHelper.AakAvailabilityResult.Success:
                default:
                    break;
            }

            // An empty message means there is nothing to show.
            if (!string.IsNullOrEmpty(message))
            {
                // The message is passed as the argument string to the resource-named program. The
                // returned Process is not used.
                System.Diagnostics.Process process = System.Diagnostics.Process.Start(BELVOLIA.Res.STRRES.ShShLORRAVEXMainDlg_1174343363, message);
                retValue = true;
            }
            return retValue;
        }

    }
}
