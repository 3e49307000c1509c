/*
 * Provides the shared WCF transport settings and the data-contract result types that the
 * infrastructure services return to clients. ServiceBindings holds fixed endpoint addresses and
 * ports. It also builds one NetTcpBinding and one NetNamedPipeBinding the first time each is
 * requested, and caches each in a static field so every later caller receives that same object.
 * The other classes are DataContract result objects for NetBIOS, ARP, router and HTTP queries, and
 * their DataMember Order values fix the order in which members are serialized. Three of them stamp
 * their creation time from the local clock in their constructor, and several override ToString to
 * produce readable multi-line summaries.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Runtime.Serialization;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MInfraIS2.Arp;
using Welvetro.MInfraIS2.Rtr;
using Welvetro.MInfraIS2.Http;
using Welvetro.MInfraIS2.NetBios;
using System.Collections;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Configuration shared by every client and host that references this class. The three port
    /// fields are public and not readonly, so any code can reassign them at runtime, while the two
    /// base addresses are fixed.
    /// </summary>
    public static class ServiceBindings
    {
        /// <summary>
        /// TCP Adresse aller Dienste.
        /// </summary>
        public static readonly string TCPBaseAddress
            = "net.tcp://localhost";

        /// <summary>
        /// TCP Service Port 1.
        /// </summary>
        public static int TCPPort1 = 49526;

        /// <summary>
        /// TCP Service Port 2.
        /// </summary>
        public static int TCPPort2 = 53217;
        
        /// <summary>
        /// TCP Service Port 3.
        /// </summary>
        public static int TCPPort3 = 61747;

        /// <summary>
        /// HTTP Adresse des Internet-Informationsserver-Diensts.
        /// </summary>
        public static readonly Uri BaseAddress
            = new Uri("https://localhost/IISHost");
        
        /// <summary>
        /// Cache fields for the two bindings. Each stays null until its property getter first runs,
        /// and from then on that getter returns the stored instance instead of building a new one.
        /// </summary>
        private static Binding tcpbinding = null;
        private static Binding npbinding = null;

        /// <summary>
        /// Returns the cached TCP binding and builds it on the first call. All callers share the
        /// same Binding object, so changing a property on the returned value affects every endpoint
        /// that uses it afterwards.
        /// </summary>
        public static Binding TcpBinding
        {
            get
            {
                if (tcpbinding == null)
                {
                    NetTcpBinding lbinding = new NetTcpBinding();

                    // With transaction flow enabled, an ambient transaction can flow from client
                    // to service over this binding. Client and service must use matching settings
                    // for the flow to work.
                    lbinding.TransactionFlow = true;

                    // Both branches set the same five-minute send timeout, so attaching a debugger
                    // does not change the resulting binding.
                    if (System.Diagnostics.Debugger.IsAttached == true)
                    {
                        lbinding.SendTimeout = TimeSpan.FromMinutes(5);
                    }
                    else
                    {
                        lbinding.SendTimeout = TimeSpan.FromMinutes(5);
                    }

                    // On a sessionful channel this is how long an idle session may wait for the
                    // next message before WCF tears it down. Here that limit is two minutes.
                    lbinding.ReceiveTimeout = TimeSpan.FromMinutes(2);
                    lbinding.MaxConnections = 140;
                    // 1048576 bytes is 1 MiB. Under the default buffered transfer mode, WCF
                    // requires MaxBufferSize to equal MaxReceivedMessageSize, so these two values
                    // must be changed together. A message larger than 1 MiB is rejected with a
                    // quota error.
                    lbinding.MaxBufferSize = 1048576;
                    // 8388608 bytes is 8 MiB, which is eight times the per-message limit, reserved
                    // for the binding's buffer pool.
                    lbinding.MaxBufferPoolSize = 8388608L;
                    lbinding.MaxReceivedMessageSize = 1048576L;
                    
                    // Protects the channel at the transport level and authenticates the caller by
                    // its Windows identity. Both ends must agree on this mode or the connection
                    // fails during negotiation.
                    lbinding.Security.Mode = SecurityMode.Transport;
                    lbinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
                    
                    // The cache is filled only after every property has been set, so later reads
                    // of the field see a fully configured binding.
                    tcpbinding = lbinding;
                }

                return tcpbinding;
            }
        }

        /// <summary>
        /// Builds the named-pipe binding on first access and returns the cached instance, using the
        /// same timeouts, connection limit and size quotas as TcpBinding. Unlike TcpBinding it sets
        /// no security options, so the binding keeps its defaults. Named pipes only reach processes
        /// on the same machine.
        /// </summary>
        public static Binding NamedPipeBinding
        {
            get
            {
                if (npbinding == null)
                {
                    NetNamedPipeBinding lbinding = new NetNamedPipeBinding();

                    lbinding.TransactionFlow = true;

                    // As in TcpBinding, both branches produce the same five-minute send timeout.
                    if (System.Diagnostics.Debugger.IsAttached == true)
                    {
                        lbinding.SendTimeout = TimeSpan.FromMinutes(5);
                    }
                    else
                    {
                        lbinding.SendTimeout = TimeSpan.FromMinutes(5);
                    }

                    lbinding.ReceiveTimeout = TimeSpan.FromMinutes(2);
                    lbinding.MaxConnections = 140;
                    // The same 1 MiB pair as the TCP binding applies here. Buffer size and maximum
                    // message size must stay equal under buffered transfer.
                    lbinding.MaxBufferSize = 1048576;
                    lbinding.MaxBufferPoolSize = 8388608L;
                    lbinding.MaxReceivedMessageSize = 1048576L;

                    npbinding = lbinding;
                }

                return npbinding;
            }
        }
    }

}

namespace Welvetro.MInfraIS2.NetBios
{
    /// <summary>
    /// Rückgabe aus [GetServerInfo]
    /// </summary>
    [DataContract]
    public sealed class NetServerInfoResult
    {
        private IPAddress[] m_IPs;
        private string m_UNC;
        private string m_Name;
        /// <summary>
        /// Nullable types let these members remain unset. When they are null, StringBuilder.Append
        /// writes nothing for them in ToString, so the label is printed with an empty value.
        /// </summary>
        private NetServerInfoType? m_Type;
        private PlatformID? m_PlatformID;
        private string m_Comment;
        private int? m_MajorVersion;
        private int? m_MinorVersion;
        /// <summary>
        /// Unlike the members above, Level is not nullable, so it always carries an enum value,
        /// which is the default value when it is never assigned.
        /// </summary>
        private NetServerInfoLevel m_Level;
        private DateTime m_TimeStamp;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public NetServerInfoResult()
            : base()
        {
            // Stamps the local creation time. DataContractSerializer does not run this constructor
            // when deserializing, so a received object keeps the sender's timestamp rather than
            // the time it arrived.
            this.TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// Ip's des angefragten Rechners.
        /// </summary>
        [DataMember(Order = 1)]
        public IPAddress[] IPs
        {
            get
            {
                return this.m_IPs;
            }
            set
            {
                // Stores the caller's array reference without copying it, so later changes to that
                // array are visible through this object.
                this.m_IPs = value;
            }
        }
        /// <summary>
        /// Der Angefragte Rechner.
        /// </summary>
        [DataMember(Order = 2)]
        public string UNC
        {
            get
            {
                return this.m_UNC;
            }
            set
            {
                this.m_UNC = value;
            }
        }
        /// <summary>
        /// Name des Angefragten Rechners.
        /// </summary>
        [DataMember(Order = 3)]
        public string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                this.m_Name = value;
            }
        }
        /// <summary>
        /// Typ des Rechners.
        /// </summary>
        [DataMember(Order = 4)]
        public NetServerInfoType? Type
        {
            get
            {
                return this.m_Type;
            }
            set
            {
                this.m_Type = value;
            }
        }
        /// <summary>
        /// Der anbietende Plattform des Rechners.
        /// </summary>
        [DataMember(Order = 5)]
        public PlatformID? PlatformID
        {
            get
            {
                return this.m_PlatformID;
            }
            set
            {
                this.m_PlatformID = value;
            }
        }
        /// <summary>
        /// Kommentar des Netbios-Naming-Service.
        /// </summary>
        [DataMember(Order = 6)]
        public string Comment
        {
            get
            {
                return this.m_Comment;
            }
            set
            {
                this.m_Comment = value;
            }
        }
        /// <summary>
        /// Versionsnummer des Netbios Namning Services.
        /// Main.
        /// </summary>
        [DataMember(Order = 7)]
        public int? MajorVersion
        {
            get
            {
                return this.m_MajorVersion;
            }
            set
            {
                this.m_MajorVersion = value;
            }
        }
        /// <summary>
        /// Versionsnummer des Netbios Namning Services.
        /// Minor.
        /// </summary>
        [DataMember(Order = 8)]
        public int? MinorVersion
        {
            get
            {
                return this.m_MinorVersion;
            }
            set
            {
                this.m_MinorVersion = value;
            }
        }
        /// <summary>
        /// Info level of the Name related to the Namer
        /// service which is queried and the data which should have been returned
        /// </summary>
        [DataMember(Order = 9)]
        public NetServerInfoLevel Level
        {
            get
            {
                return this.m_Level;
            }
            set
            {
                this.m_Level = value;            
            }
        }
        /// <summary>
        /// Zeit da das Objekt erstellt wurde.
        /// </summary>
        [DataMember(Order = 10)]
        public DateTime TimeStamp
        {
            get
            {
                return this.m_TimeStamp;
            }
            set
            {
                this.m_TimeStamp = value;
            }
        }
        /// <summary>
        /// Gibt diese Instanz als eine Zeichenfolge zurück.
        /// </summary>
        /// <returns>
        /// Eine Zeichenfolge, die die aktuelle Instanz dieser Klasse beschreibt.</returns>
        public override string ToString()
        {
            System.Text.StringBuilder lsb = new System.Text.StringBuilder();
            lsb.Append("NetBios: IP's: ");
            // When IPs is null, no address list and no line break are written, so "UNC:" follows
            // directly on the first line.
            if (this.IPs != null)
            {
                foreach (IPAddress lip in this.IPs)
                {
                    lsb.Append(lip.ToString());
                    lsb.Append(";");
                }
                lsb.Append(Environment.NewLine);
                lsb.Append("     ");
            }
            lsb.Append("UNC: ");
            lsb.Append(this.UNC);
            lsb.Append(", Type: ");
            // The value printed after the "Type" label is Level. The Type property appears further
            // down under the "ServerType" label.
            lsb.Append(this.Level);
            lsb.Append(", Name: ");

            lsb.Append(this.Name);
            lsb.Append(Environment.NewLine);
            lsb.Append("     ");
            lsb.Append("ServerType: ");
            lsb.Append(this.Type);
            lsb.Append(Environment.NewLine);
            lsb.Append("     ");
            lsb.Append("PlatformID: ");
            lsb.Append(this.PlatformID);
            lsb.Append(", OSComment: ");
            lsb.Append(this.Comment);
            lsb.Append(", OSVersion: ");
            // An unset version prints as empty text. For example, a major version of 10 with a
            // null minor version yields "OSVersion: 10.".
            lsb.Append(this.MajorVersion);
            lsb.Append(".");
            lsb.Append(this.MinorVersion);
            lsb.Append(", TS: ");
            // The timestamp uses DateTime's default string format for the current culture.
            lsb.Append(this.TimeStamp);

            return lsb.ToString();
        }
      

    }

    /// <summary>
    /// Rückgabe aus [GetNBNameResonse]
    /// </summary>
    [DataContract]
    public sealed class NBNRResult
    {
        private NBNRPair[] m_Pairs;
        private IPAddress m_IP;
        private DateTime m_TimeStamp;
        private MACAddress m_MACAddressNBUnitID;
        /// <summary>
        /// There is no parameterless constructor, so code that creates an instance directly must
        /// supply all three values. The timestamp is always taken from the local clock at
        /// construction.
        /// </summary>
        public NBNRResult(NBNRPair[] infos, IPAddress Target, MACAddress MACAddressNBUnitID)
        {
            // The pair array is kept by reference and is not copied.
            this.Pairs = infos;
            this.IP = Target;
            this.TimeStamp = DateTime.Now;
            this.MACAddressNBUnitID = MACAddressNBUnitID;
        }
        /// <summary>
        /// NB Einträge.
        /// </summary>
        [DataMember(Order = 1)]
        public NBNRPair[] Pairs
        {
            get
            {
                return this.m_Pairs;
            }
            set
            {
                this.m_Pairs = value;
            }
        }
        /// <summary>
        /// Angefragtes Ziel.
        /// </summary>
        [DataMember(Order = 2)]
        public IPAddress IP
        {
            get
            {
                return this.m_IP;
            }
            set
            {
                this.m_IP = value;
            }
        }
        /// <summary>
        /// Erstellungszeit
        /// </summary>
        [DataMember(Order = 3)]
        public DateTime TimeStamp
        {
            get
            {
                return this.m_TimeStamp;
            }
            set
            {
                this.m_TimeStamp = value;
            }
        }
        /// <summary>
        /// Unit ID (Host Mac)
        /// </summary>
        [DataMember(Order = 4)]
        public MACAddress MACAddressNBUnitID
        {
            get
            {
                return this.m_MACAddressNBUnitID;
            }
            set
            {
                this.m_MACAddressNBUnitID = value;
            }
        }
        /// <summary>
        /// Gibt diese Instanz als eine Zeichenfolge zurück.
        /// </summary>
        /// <returns>
        /// Eine Zeichenfolge, die die aktuelle Instanz dieser Klasse beschreibt.</returns>
        public override string ToString()
        {
            System.Text.StringBuilder lsb = new System.Text.StringBuilder();
            lsb.Append("NetBios: IP: ");
            lsb.Append(this.IP);
            // A null array and an empty array are treated the same way, and both produce the text
            // " no pairs found...".
            if (this.Pairs != null
                && this.Pairs.Length > 0)
            {
                // Numbering starts at 1 and is incremented before each entry. With two pairs, the
                // output contains "  1. Pair: " and "  2. Pair: ", each on its own line.
                int lloop=0;
                foreach (NBNRPair lp in this.Pairs)
                {
                    lloop++;
                    lsb.Append(Environment.NewLine);
                    lsb.Append(String.Format("  {0}. Pair: ",lloop.ToString()));
                    // Each element's own ToString is called directly, so every entry in Pairs must
                    // be non-null.
                    lsb.Append(lp.ToString());
                }
                // After a non-empty list the text ends with a line break and five spaces, so " |
                // TimeStamp" starts an indented final line. After an empty list it stays on the
                // first line.
                lsb.Append(Environment.NewLine);
                lsb.Append("     ");
              
            }
            else
            {
                lsb.Append(" no pairs found...");
            }
            lsb.Append(" | TimeStamp: ");
            lsb.Append(this.TimeStamp);
          
            return lsb.ToString();
        }
    }
}

namespace Welvetro.MInfraIS2.Arp
{
    /// <summary>
    /// Rückgabe aus [GetMACbyIPResponse]
    /// </summary>
    [DataContract]
    public sealed class IPMACEntry
    {
        private IPAddress m_Ip = null;
        private MACAddress m_Mac = null;
        private bool m_IsActive = false;
        private DateTime m_TimeStamp;
        /// <summary>
        /// The -1 initializer is always overwritten by the only constructor, which assigns the rtt
        /// argument.
        /// </summary>
        private long m_RoundTripTime = -1;

        /// <summary>
        /// Takes the lookup result and stamps it with the current local time. IsActive describes
        /// the queried source, not the MAC address.
        /// </summary>
        public IPMACEntry(IPAddress ipAdr, MACAddress macAdr, bool isActive, long rtt)
        {
            this.Ip = ipAdr;
            this.Mac = macAdr;
            this.IsActive = isActive;
            this.RTT = rtt;
            this.TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// IP zur gefundener Mac Addresse.
        /// </summary>
        [DataMember(Order = 1)]
        public IPAddress Ip
        {
            get
            {
                return this.m_Ip;
            }
            set
            {
                this.m_Ip = value;
            }
        }

        /// <summary>
        /// Gefundende Mac Addresse.
        /// </summary>
        [DataMember(Order = 2)]
        public MACAddress Mac
        {
            get
            {
                return this.m_Mac;
            }
            set
            {
                this.m_Mac = value;
            }
        }

        /// <summary>
        /// Ist Quelle (nicht die MAC!) Aktiv.
        /// </summary>
        [DataMember(Order = 3)]
        public bool IsActive
        {
            get
            {
                return this.m_IsActive;
            }
            set
            {
                this.m_IsActive = value;
            }
        }


        /// <summary>
        /// Erstellungszeit des Ergebnisses.
        /// </summary>
        [DataMember(Order = 4)]
        public DateTime TimeStamp
        {
            get
            {
                return this.m_TimeStamp;
            }
            set
            {
                this.m_TimeStamp = value;
            }
        }

        /// <summary>
        /// Round Trip time in ms.
        /// </summary>
        [DataMember(Order = 5)]
        public long RTT
        {
            get
            {
                return this.m_RoundTripTime;
            }
            set
            {
                this.m_RoundTripTime = value;
            }
        }

        /// <summary>
        /// Gibt diese Instanz als eine Zeichenfolge zurück.
        /// </summary>
        public override string ToString()
        {
            string lresult = "";
            // String concatenation turns a null Ip or Mac into empty text. The timestamp is
            // reduced to its long time-of-day form, so the date part is not printed.
            lresult = lresult + this.Ip + " -> Mac: " + this.Mac + " -> RTT: " + this.RTT+ " -> TimeStamp: " + this.TimeStamp.ToLongTimeString();
            return lresult;
        }
    }
}

namespace Welvetro.MInfraIS2.Rtr
{
    /// <summary>
    /// Info über die Routerart.
    /// </summary>
    [DataContract]
    public sealed class InfoRouterDetection
    {
        /// <summary>
        /// These are public fields rather than properties. Because they carry DataMember
        /// attributes, the serializer writes them in the listed Order from 1 to 17.
        /// </summary>
        [DataMember(Order=1)]
        public bool m_bIsTR064;
        [DataMember(Order = 2)]
        public bool m_bIsWANConnected;
        [DataMember(Order = 3)]
        public bool m_bLastDetectSuccessful;
        [DataMember(Order = 4)]
        public bool m_bWanIPDetectable;
        [DataMember(Order = 5)]
        public InfoRouterType m_eRouterType;
        [DataMember(Order = 6)]
        public int m_lDownstreamBitRate;
        [DataMember(Order = 7)]
        public int m_lUpstreamBitRate;
        [DataMember(Order=8)]
        public string m_strFirmware;
        [DataMember(Order = 9)]
        public string m_strWANIpAddr;
        /// <summary>
        /// Both uptime values here are 64-bit, whereas InfoRouterStatus declares m_UpTime as int.
        /// Copying between the two types therefore needs a narrowing conversion.
        /// </summary>
        [DataMember(Order=10)]
        public Int64 m_UpTime;
        [DataMember(Order = 11)]
        public string m_strLastConnectionError;
        [DataMember(Order = 12)]
        public Int64 m_WANUpTime;
        [DataMember(Order=13)]
        public RTR_CONNECTION_STATUS m_Connection_Status;
        [DataMember(Order = 14)]
        public string m_strLastAthErrorInfo;
        [DataMember(Order = 15)]
        public uint m_uiNewTotalBytesSent;
        [DataMember(Order = 16)]
        public uint m_uiNewTotalBytesReceived;
        [DataMember(Order = 17)]
        public string m_strWANAccessMode;
    }

    /// <summary>
    /// Info über den Routerstatus.
    /// </summary>
    [DataContract]
    public sealed class InfoRouterStatus
    {
        [DataMember(Order = 1)]
        public bool m_bIsWANConnected;
        [DataMember(Order = 2)]
        public bool m_bLastStatusSuccessful;
        [DataMember(Order = 3)]
        public bool m_bWanIPDetectable;
        [DataMember(Order = 4)]
        public int m_lDownstreamBitRate;
        [DataMember(Order = 5)]
        public int m_lUpstreamBitRate;       
        [DataMember(Order = 6)]
        public string m_strWANIpAddr;
        /// <summary>
        /// This is a 32-bit uptime, while m_WANUptime below and both uptimes in InfoRouterDetection
        /// are Int64.
        /// </summary>
        [DataMember(Order = 7)]
        public int m_UpTime;
        [DataMember(Order = 8)]
        public string m_strLastConnectionError;
        [DataMember(Order = 9)]
        public Int64 m_WANUptime;
        [DataMember(Order = 10)]
        public RTR_CONNECTION_STATUS m_Connection_Status;
        [DataMember(Order = 11)]
        public string m_strLastAthErrorInfo;
        [DataMember(Order = 12)]
        public uint m_uiNewTotalBytesSent;
        [DataMember(Order = 13)]
        public uint m_uiNewTotalBytesReceived;
        /// <summary>
        /// These backing fields carry no DataMember attribute themselves. They reach the wire only
        /// through the properties that follow, at Order 14 and 15.
        /// </summary>
        private string m_WANAccessMode;
        private string m_PhysicalLinkStatus;

        [DataMember(Order = 14)]
        public string WANAccessMode
        {
            get
            {
                return m_WANAccessMode;
            }
            set
            {
                m_WANAccessMode = value;
            }
        }
        [DataMember(Order = 15)]
        public string PhysicalLinkStatus
        {
            get
            {
                return m_PhysicalLinkStatus;
            }
            set
            {
                m_PhysicalLinkStatus = value;
            }
        }
    }

    /// <summary>
    /// Durch CustomMethods ermittelte Daten
    /// </summary>
    [DataContract]
    public sealed class InfoRouterExtData
    {
        [DataMember(Order = 1)]
        public string WLANBeacon;
        [DataMember(Order = 2)]
        public string WLANBSSID;
        [DataMember(Order = 3)]
        public string WLANSSID;
        [DataMember(Order = 4)]
        public bool WLANEnabled;
        /// <summary>
        /// ArrayList elements are serialized as object, so any element type beyond the primitives
        /// must be known to the serializer for the list to round-trip.
        /// </summary>
        [DataMember(Order = 5)]
        public ArrayList NotVoIPEntries;
        [DataMember(Order = 6)]
        public ArrayList VoIPEntries;
        [DataMember(Order = 7)]
        public DateTime LastDataRead;
        [DataMember(Order = 8)]
        public bool validWLANGetInfo;
        [DataMember(Order = 9)]
        public bool validGetExistingNumbers;
    }

    /// <summary>
    /// Durch GetInfo ermittelte Daten
    /// </summary>
    [DataContract]
    public sealed class InfoRouterDeviceInfoData
    {
        /// <summary>
        /// The private backing fields are not serialized directly. Their values travel through the
        /// properties marked with Order 1 to 10.
        /// </summary>
        private string m_ManufacturerName;
        private string m_ManufacturerOUI;
        private string m_ModelName;
        private string m_Description;
        private string m_SerialNumber;
        private string m_Firmwareversion;
        private string m_HardwareVersion;
        private string m_SpecVersion;
        private string m_ProvisioningCode;
        private Int64 m_UpTime;
        /// <summary>
        /// Although this public field is declared among the private fields, its Order of 11 places
        /// it last on the wire. Declaration position does not decide the order.
        /// </summary>
        [DataMember(Order = 11)]
        public DateTime LastDataRead;

        [DataMember(Order = 1)]
        public string ManufacturerName
        {
            get
            {
                return m_ManufacturerName;
            }
            set
            {
                m_ManufacturerName = value;
            }
        }
        [DataMember(Order = 2)]
        public string ManufacturerOUI
        {
            get
            {
                return m_ManufacturerOUI;
            }
            set
            {
                m_ManufacturerOUI = value;
            }
        }
        [DataMember(Order = 3)]
        public string ModelName
        {
            get
            {
                return m_ModelName;
            }
            set
            {
                m_ModelName = value;
            }
        }
        [DataMember(Order = 4)]
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }
        [DataMember(Order = 5)]
        public string SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
            set
            {
                m_SerialNumber = value;
            }
        }
        [DataMember(Order = 6)]
        public string Firmwareversion
        {
            get
            {
                return m_Firmwareversion;
            }
            set
            {
                m_Firmwareversion = value;
            }
        }
        [DataMember(Order = 7)]
        public string HardwareVersion
        {
            get
            {
                return m_HardwareVersion;
            }
            set
            {
                m_HardwareVersion = value;
            }
        }
        [DataMember(Order = 8)]
        public string SpecVersion
        {
            get
            {
                return m_SpecVersion;
            }
            set
            {
                m_SpecVersion = value;
            }
        }
        [DataMember(Order = 9)]
        public string ProvisioningCode
        {
            get
            {
                return m_ProvisioningCode;
            }
            set
            {
                m_ProvisioningCode = value;
            }
        }
        [DataMember(Order = 10)]
        public Int64 UpTime
        {
            get
            {
                return m_UpTime;
            }
            set
            {
                m_UpTime = value;
            }
        }
      
    }
    
}

namespace Welvetro.MInfraIS2.Http
{
    /// <summary>
    /// Ergebnisse der Statusanfrage.
    /// </summary>
    [DataContract]
    public sealed class MainPageResult
    {
        private HttpReqResult  m_HttpReqResult;
        private HTTPDeviceType m_HTTPType;
        private string m_ContentType;
        private string m_Title;
        private string m_Content;
        private string m_HttpPort;
        private bool m_IsSpecialDetect;
        private HTTPSpecialDetectType m_SpecialType;

        [DataMember(Order = 1)]
        public HttpReqResult HttpReqResult
        {
            get
            {
                return this.m_HttpReqResult;
            }
            set
            {
                this.m_HttpReqResult = value;
            }
        }
        [DataMember(Order = 2)]
        public HTTPDeviceType HTTPType
        {
            get
            {
                return this.m_HTTPType;
            }
            set
            {
                this.m_HTTPType = value;
            }
        }
        [DataMember(Order = 3)]
        public string ContentType
        {
            get
            {
                return this.m_ContentType;
            }
            set
            {
                this.m_ContentType = value;
            }
        }
        [DataMember(Order = 4)]
        public string Title
        {
            get
            {
                return this.m_Title;
            }
            set
            {
                this.m_Title = value;
            }
        }
        [DataMember(Order = 5)]
        public string Content
        {
            get
            {
                return this.m_Content;
            }
            set
            {
                this.m_Content = value;
            }
        }
        [DataMember(Order = 6)]
        public string HttpPort
        {
            get
            {
                return this.m_HttpPort;
            }
            set
            {
                this.m_HttpPort = value;
            }
        }
        [DataMember(Order = 7)]
        public bool IsSpecialDetect
        {
            get
            {
                return this.m_IsSpecialDetect;
            }
            set
            {
                this.m_IsSpecialDetect = value;
            }
        }
        [DataMember(Order = 8)]
        public HTTPSpecialDetectType SpecialType
        {
            get
            {
                return this.m_SpecialType;
            }
            set
            {
                this.m_SpecialType = value;
            }
        }

        /// <summary>
        /// Gibt diese Instanz als eine Zeichenfolge zurück.
        /// </summary>
        /// <returns>
        /// Eine Zeichenfolge, die die aktuelle Instanz dieser Klasse beschreibt.</returns>
        public override string ToString()
        {
            // Only successful, blocked and redirect results are rendered with the detected type. When
            // IsSpecialDetect is true, SpecialType takes precedence over HTTPType. Every other
            // result prints just the enum name.
            switch (this.HttpReqResult)
            {
                // OK! Gleich die interpretierte Variante...
                case HttpReqResult.OK:
                // A blocked result falls through into the same rendering as OK, and the output
                // appends the result name after the detected type.
                case HttpReqResult.HTTP_REQRESULT_BLOCKED:
                    if (this.IsSpecialDetect)
                        return this.SpecialType.ToString() + " detected: " + this.HttpReqResult.ToString();
                    return this.HTTPType.ToString() + " detected: " + this.HttpReqResult.ToString();
                // A redirect reports only the detected type followed by "redirect needed", without
                // printing the result name.
                case HttpReqResult.HTTP_REQRESULT_REDIRECT:
                    if (this.IsSpecialDetect)
                         return this.SpecialType.ToString() + " redirect needed";
                    return this.HTTPType.ToString() + " redirect needed";
            }
            return this.HttpReqResult.ToString();
        }
    }
}
