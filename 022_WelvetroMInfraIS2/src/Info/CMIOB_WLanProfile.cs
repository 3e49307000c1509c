using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Welvetro.MSystemHlp.WLAN;
using System.Security.Cryptography;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Objekttype eines WLAN-Profiles als Kontext mit den relevanten Daten erstellt.
    /// <remarks>
    /// Die Profildaten des WLAN-Services werden verwendet, um eine WLAN-Konfiguration zu erstellen.
    /// Erst wenn eine WLAN-Konfiguration ausgewählt ist oder angelegt wird und dann aktiviert wird,
    /// wird auf das WLAn-Profil zugegriffen.
    /// Alle nachfolgend dokumentierten Werte sind alle beim EMDo verfügbar. Die Definitionen von Microsoft
    /// werden dazu verwendet.
    /// Durch den Vergleich des MD5-Key aus dem SSID und dem Adapter des Profiles wird sichergestellt, daß es
    /// in der Laufzeit keine doppelten Profiele gibt. Beim Initialisieren werden die Daten ausgelesen und in den vorhandenen
    /// Kontext eingefügt. Es müssen aktuelle Daten vorhanden sein, um Profile zu integrieren, die sich z.B im IOT befinden.
    /// </remarks>
    ///
    /// Einordnung
    /// Das Wlan-Profile ist der zum Drahtlosnetz notwendigen Konfiguration gleichzusetzen
    /// 
    /// Verwendung
    /// Es dient zur Konfiguration.
    /// 
    /// PerformanceAnalyse
    /// Vorgang und Wert bei aktueller Konfiguration unbekannt
    /// </summary>
    [DataContract]
    [Serializable]
    public sealed class CMIOB_WLanProfile : CMIOB_VisibilityBaseOb, IDBHelper<CMIOB_WLanProfile>
    {
        /// <summary>
        /// Konstruktor, ansonsten normales Objekt.
        /// <remarks>Der Konstruktor belegt die Variablen ID, Typ, Description, Visibility.
        /// Links:
        /// obligat:  nicht benötigt
        /// optional  nicht benötigt
        /// Unabhängig  nicht benötigt
        /// </remarks>
        /// </summary>
        public CMIOB_WLanProfile(string profileName, string deviceID)
        {
            // The key must be computed from the same profileName and deviceID that are stored
            // below, otherwise DBEqual would treat this record as a different profile from one
            // built from the same adapter data.
            DevIDNameMD5Hash_Key = ComputeMD5Hash(profileName, deviceID);
            Name = profileName;
            DeviceID = deviceID;
            InitializeDefaults();
        }
        /// <summary>
        /// Parameterless constructor for serialization and database loading; it leaves
        /// DevIDNameMD5Hash_Key null, so DBEqual on such an instance throws until the key has been
        /// set.
        /// </summary>
        public CMIOB_WLanProfile()
        {
            InitializeDefaults();
        }

        /// <summary>
        /// Es ist wichtig, das Profile Records von Adaptern vergleichbar sind.
        /// <remarks>Key im Vergleich des Profilenamens und des Adapters.
        /// </remarks>
        /// </summary>
        [DataMember(Order = 1)]
        public string DevIDNameMD5Hash_Key { get; set; }

        //Profile Description
        /// <summary>
        /// Microsft: Profile Name.
        /// </summary>
        [DataMember(Order = 2)]
        public string Name { get; set; }
        /// <summary>
        /// Microsoft: Device ID, immer vorhanden, anonym oder zugewiesen aus Wlan-Service.
        /// </summary>
        [DataMember(Order = 3)]
        public string DeviceID { get; set; }
        /// <summary>
        /// Microsft: Name des Wifi Adapters.
        /// </summary>
        [DataMember(Order = 4)]
        public string DeviceName { get; set; }
        /// <summary>
        /// Microsft: GUID des Wifi Adapters.
        /// </summary>
        [DataMember(Order = 5)]
        public Guid DeviceGUID { get; set; }
        //WLAN Connection Information
        /// <summary>
        /// Microsoft: SSID.
        /// </summary>
        [DataMember(Order = 6)]
        public string SSID { get; set; }
        /// <summary>
        /// Microsft: Connection Type.
        /// </summary>
        [DataMember(Order = 7)]
        public Dot11BssType ConnectionType { get; set; }
        /// <summary>
        /// Microsoft: Connection Mode.
        /// </summary>
        [DataMember(Order = 8)]
        public WLanProfileConnectionMode ConnectionMode { get; set; }
        /// <summary>
        /// Microsoft: Autentication Algorithm.
        /// Name is fake.
        /// </summary>
        [DataMember(Order = 9)]
        public Dot11AuthAlgorithm Authentication { get; set; }
        /// <summary>
        /// Microsoft: Encryption Algorithm.
        /// Name is fake.
        /// </summary>
        [DataMember(Order = 10)]
        public Dot11CipherAlgorithm Encryption { get; set; }
        /// <summary>
        /// Microsoft: KeyType.
        /// </summary>
        [DataMember(Order = 11)]
        public WLanKeyType SharedKeyType { get; set; }
        /// <summary>
        /// Microsoft: Is key protected.
        /// </summary>
        [DataMember(Order = 12)]
        public bool SharedKeyProtected { get; set; }  //True means the key is stored in an encrypted format, False means the key is stored as a clear string.
        /// <summary>
        /// Microsoft: Key index.
        /// </summary>
        [DataMember(Order = 13)]
        public int KeyIndex { get; set; }
        //Profile Properties
        /// <summary>
        /// Microsoft: Profile Flags.
        /// </summary>
        [DataMember(Order = 14)]
        public WlanProfileFlags ProfileFlags { get; set; }
        [DataMember(Order = 15)]
        public WlanAccessFlags AccessFlags { get; set; }
        /// <summary>
        /// Microsoft: Non-boadcast SSID support.
        /// </summary>
        [DataMember(Order = 16)]
        public bool NonBroadcast { get; set; }
        /// <summary>
        /// Position im Profile.
        /// </summary>
        [DataMember(Order = 17)]
        public int ProfilePosition { get; set; }
        /// <summary>
        /// RSSI im Service als Signalstärke bezeichent.
        /// </summary>
        [DataMember(Order = 18)]
        public int Rssi { get; set; }
        /// <summary>
        /// Das Profile ist aktuell im Netzwerk vorhanden bzw sichtbar.
        /// </summary>
        [DataMember(Order = 19)]
        public bool Availability { get; set; }  //Available network list.
        [DataMember(Order = 20)]
        public WlanMatchType MatchingBssid { get; set; }
        /// <summary>
        /// Microsoft: Hotspot 2.0 networks support.
        /// </summary>
        [DataMember(Order = 21)]
        public bool IsHotspot { get; set; }
        /// <summary>
        /// Microsoft: WiFi Hotspot authentication technology.
        /// </summary>
        [DataMember(Order = 22)]
        public WlanHotspotAuthentication HotspotAuth { get; set; }
        /// <summary>
        /// Microsoft: structure consists of a list of country codes. Based on the message received from the base station, the Wi-Fi card automatically roams among the Wi-Fi networks of preferred roaming partners (PRPs) corresponding to the codes in the list.
        /// </summary>
        [DataMember(Order = 23)]
        public string[] HotspotCountryList { get; set; }

        /// <summary>
        /// Shared by both constructors so that every instance gets a fresh ID, the WLAN profile
        /// type and an uninitialised visibility, whether built from data or by deserialization.
        /// </summary>
        private void InitializeDefaults()
        {
            ID = Guid.NewGuid();
            Typ = CMIOBObjectType.WLANProfile;
            Description = Resources.CRDescriptionProfile;
            Visibility = Visibility.NotInit;
            isSignaled = false;
        }
        /// <summary>
        /// Es ist wichtig das Profile Records von Adaptern vergleichbar sind. Deshalb wird der Hash des Profilenames
        /// und des verwendeten Adapters erzeugt.
        /// </summary>
        public static string ComputeMD5Hash(string profileName, string deviceID)
        {
            StringBuilder rv = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                // The separator between profile name and device ID keeps different splits of the
                // same characters apart, e.g. "ab" + "c" and "a" + "bc" give different inputs. A
                // null profileName or deviceID is concatenated as empty text and still yields a
                // hash.
                string input = profileName + Resources.CRUnderLine + deviceID;
                // UTF-8 makes the hash independent of the platform code page, so the same name and
                // device always give the same key across machines.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                for (int i = 0; i < hash.Length; i++)
                {
                    // Each of the 16 MD5 bytes is written with the two-place hex format, giving a
                    // fixed 32-character key; a one-digit format would let different byte
                    // sequences collide.
                    rv.Append(hash[i].ToString(Resources.CRHexValueTwoPlace));
                }
            }
            return rv.ToString();
        }
        private static bool IsMatchingHash(string profileName, string deviceID, string candidate)
        {
            string rv = ComputeMD5Hash(profileName, deviceID);
            // Ordinal ignore-case comparison makes upper- and lower-case hex keys equal, matching
            // the comparison in DBEqual.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            return 0 == comparer.Compare(rv, candidate);
        }

        public override string ToString()
        {
            // Missing Name or DeviceID are replaced by the unknown text, so the short display
            // never shows an empty slot or throws on null.
            return (Name != null ? Name : Resources.CRUnknown) + Resources.CRComma +
                (DeviceID != null ? DeviceID : Resources.CRUnknown) + Resources.CRBracket;
        }
        public override string ToExtString()
        {
            // Enum values are turned into their names for the detailed display; a null Name,
            // DeviceID or SSID is formatted as empty text.
            return String.Format(Resources.CRAttributen5, Name, DeviceID, SSID, ConnectionType.ToString(), ConnectionMode.ToString());
        }
        public bool DBEqual(CMIOB_WLanProfile source)
        {
            // Equality rests only on the key, not on Name or DeviceID, so two records from the
            // same profile and adapter match even when other fields differ. The key of this
            // instance must not be null, and source must not be null.
            return DevIDNameMD5Hash_Key.Equals(source.DevIDNameMD5Hash_Key, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Copies values from source into this record field by field; rv accumulates a count or
        /// flags from each MergeValue call, so a caller can tell from the return value whether
        /// anything changed. The key DevIDNameMD5Hash_Key is not merged, so the record keeps the
        /// identity it was created with even if Name or DeviceID are taken over from source.
        /// </summary>
        public int Merge(CMIOB_WLanProfile source)
        {
            int rv = 0;
            Name = MergeValue(Name, source.Name, ref rv);
            DeviceID = MergeValue(DeviceID, source.DeviceID, ref rv);
            DeviceName = MergeValue(DeviceName, source.DeviceName, ref rv);
            DeviceGUID = MergeValue<Guid>(DeviceGUID, source.DeviceGUID, ref rv);
            SSID = MergeValue(SSID, source.SSID, ref rv);
            ConnectionType = MergeValue<Dot11BssType>(ConnectionType, source.ConnectionType, ref rv);
            ConnectionMode = MergeValue<WLanProfileConnectionMode>(ConnectionMode, source.ConnectionMode, ref rv);
            Authentication = MergeValue<Dot11AuthAlgorithm>(Authentication, source.Authentication, ref rv);
            Encryption = MergeValue<Dot11CipherAlgorithm>(Encryption, source.Encryption, ref rv);
            SharedKeyType = MergeValue<WLanKeyType>(SharedKeyType, source.SharedKeyType, ref rv);
            SharedKeyProtected = MergeValue<bool>(SharedKeyProtected, source.SharedKeyProtected, ref rv);
            KeyIndex = MergeValue<int>(KeyIndex, source.KeyIndex, ref rv);
            ProfileFlags = MergeValue<WlanProfileFlags>(ProfileFlags, source.ProfileFlags, ref rv);
            AccessFlags = MergeValue<WlanAccessFlags>(AccessFlags, source.AccessFlags, ref rv);
            NonBroadcast = MergeValue<bool>(NonBroadcast, source.NonBroadcast, ref rv);
            ProfilePosition = MergeValue<int>(ProfilePosition, source.ProfilePosition, ref rv);
            // Rssi is merged like any other value; DBInit resets it to zero afterwards, so a stale
            // signal strength does not survive a reinitialisation.
            Rssi = MergeValue<int>(Rssi, source.Rssi, ref rv);
            Availability = MergeValue<bool>(Availability, source.Availability, ref rv);
            MatchingBssid = MergeValue<WlanMatchType>(MatchingBssid, source.MatchingBssid, ref rv);
            IsHotspot = MergeValue<bool>(IsHotspot, source.IsHotspot, ref rv);
            HotspotAuth = MergeValue<WlanHotspotAuthentication>(HotspotAuth, source.HotspotAuth, ref rv);
            HotspotCountryList = MergeValue(HotspotCountryList, source.HotspotCountryList, ref rv);
            // The base Merge runs after the profile fields so that the inherited values are merged
            // into the same rv and the returned result covers both levels.
            Merge(source, ref rv);

            return rv;
        }
        /// <summary>
        /// Spezieller Vergleich eines Profiles und Init.
        /// <remarks>
        /// Das Visibility des Profiles wird auf not Init gesetzt, Rssi auf Null.
        /// Da Collections verwendet werden, ist eine Vergleich von Type nicht praktikabel
        /// Deshalb wurde das Interface IDBHelper eingeführt um Tabellen spezifisch und nur für benötigte Objell Typen
        /// zu Vergleichen, zu Mergen oder zu Initialisieren.
        /// </remarks>
        /// </summary>
        override public void DBInit()
        {
            // The base call resets the shared state such as Visibility before the profile-specific
            // reset, so the signal strength starts from zero together with the visibility.
            base.DBInit();
            Rssi = 0;
        }
        /// <summary>
        /// These helpers are compiled in and called only when the SHOWMERGEREASON symbol is
        /// defined; otherwise calls to them are removed entirely.
        /// </summary>
        [System.Diagnostics.Conditional("SHOWMERGEREASON")]
        private void ShowMerged()
        {
        }
        [System.Diagnostics.Conditional("SHOWMERGEREASON")]
        private void ShowMergeReason(int reason, string attrib)
        {
        }
        [System.Diagnostics.Conditional("SHOWMERGEREASON")]
        private void ShowNotMerged()
        {
        }
    }
}
