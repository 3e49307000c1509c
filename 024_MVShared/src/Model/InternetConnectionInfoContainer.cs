using System;
using Welvetro.MInfraIS2.Info;

namespace MVShared.Model
{
    /// <summary>
    /// Internet connecivity infobox data: Content holder
    /// </summary>
    public class InternetConnectionInfoContainer
    {
        #region All Information That ConnectivityStateRobot.UpdateConnectionState() Provides
        /// <summary>
        /// Universal "Default" adapter (Yes/No)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Universal "External IP" adapter
        /// </summary>
        public string ExternalIP { get; set; }

        /// <summary>
        /// Universal "Status"       adapter: Anfangs kein Text (bzw. undefiniert/"-") - "Verbindung aufgebaut seit" oder 
        /// "Modem getrennt seit" wenn vorhanden
        /// </summary>
        public ConnectionType? Type { get; set; }

        /// <summary>
        /// Universal "Status"  adapter: Anfangs kein USTextBlock
        /// </summary>
        public DateTime? OnlineTime { get; set; }

        /// <summary>
        /// Connected to a hotspot
        /// </summary>
        public bool IsTHotSpot { get; set; }
        #endregion
    }
}
