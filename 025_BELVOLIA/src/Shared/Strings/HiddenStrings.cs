// Stand-ins for the program's hidden-string readers. The program reads many of its texts from an
// encrypted string table (A.Q.B with ids, some named in SID), through obfuscated accessors (NLS.ORem,
// Challenges) and numbered tables (Strings.Get). The table and its decoder are not part of the tree
// and are not decoded here: every reader returns the placeholder "#" followed by the id or name.
namespace A
{
    /// <summary>Stand-in for the encrypted string table: "#" + id.</summary>
    public static class Q
    {
        public static string B(int id)
        {
            return "#" + id;
        }
    }
}

namespace BELVOLIA
{
    /// <summary>Stand-in: ids of named entries of the encrypted string table.</summary>
    internal static class SID
    {
        public const int BrowserUrlToRouter = 90001;
        public const int DefaultGatewayTitleFRITZType = 90002;
        public const int DefaultGatewayTitleMultiType = 90003;
        public const int DefaultGatewayTitleNotTR64Router_Start = 90004;
        public const int DefaultGatewayTitleTR64RouterType_End = 90005;
        public const int DefaultGatewayTitleTR64RouterType_Start = 90006;
        public const int DefaultGatewayTitleUnknownRouter = 90007;
        public const int DefaultGatewayTitleUnknownType = 90008;
        public const int MsgBoxMesage = 90009;
        public const int MsgBoxWarning = 90010;
        public const int Router_AAK_regkey_found_Part1 = 90011;
        public const int Router_AAK_regkey_found_Part2 = 90012;
        public const int Router_AAK_regkey_found_Part3 = 90013;
        public const int Router_Btn_Connect = 90014;
        public const int Router_Btn_Connecting = 90015;
        public const int Router_Btn_Disconnect = 90016;
        public const int Router_Details_Pwd_not_supported = 90017;
        public const int Router_Input_If_configured = 90018;
        public const int Router_No_Router_Active = 90019;
        public const int Router_Please_ConnectRouter = 90020;
        public const int Router_Please_DisconnectRouter = 90021;
        public const int Router_Please_Input_Password = 90022;
        public const int Router_Please_Input_Password2 = 90023;
        public const int Router_Progress_Prepare_Message = 90024;
        public const int Router_Progress_Prepare_Request_Connect = 90025;
        public const int Router_Progress_Prepare_Request_Disconnect = 90026;
        public const int Router_RebootRouter = 90027;
        public const int Router_RepairWirelessConnection = 90028;
        public const int Router_Warning_Select_Router = 90029;
        public const int SpeedPortW724VType_W_V_New = 90030;
    }

    /// <summary>Stand-in for a numbered string table: "#" + id.</summary>
    internal static class Strings
    {
        public static string Get(int id)
        {
            return "#" + id;
        }
    }

    /// <summary>Stand-in for obfuscated text accessors: "#" + the accessor's name.</summary>
    internal static class Challenges
    {
        public static string GetADUN() { return "#GetADUN"; }
        public static string GetAKTZ() { return "#GetAKTZ"; }
        public static string GetERMW() { return "#GetERMW"; }
        public static string GetEWIN() { return "#GetEWIN"; }
        public static string GetINTB() { return "#GetINTB"; }
        public static string GetINTE() { return "#GetINTE"; }
        public static string GetINTE2() { return "#GetINTE2"; }
        public static string GetKEFE() { return "#GetKEFE"; }
        public static string GetLIZW() { return "#GetLIZW"; }
        public static string GetLOKB() { return "#GetLOKB"; }
        public static string GetREWU() { return "#GetREWU"; }
        public static string GetVWIN() { return "#GetVWIN"; }
        public static string GetZCIM() { return "#GetZCIM"; }
        public static string GetZIIM() { return "#GetZIIM"; }
        public static string GetZMIB() { return "#GetZMIB"; }
        public static string INTE() { return "#INTE"; }
        public static string LOKA() { return "#LOKA"; }
        public static string NO() { return "#NO"; }
        public static string YES() { return "#YES"; }
    }

    /// <summary>Stand-in for obfuscated text constants: "#" + the number in the name.</summary>
    internal static class NLS
    {
        internal static class ORem
        {
            public const string _14266__http_www_tagesschau_de = "#14266";
            public const string _189__Netzmanager = "#189";
            public const string _83489__Session_verbunden = "#83489";
            public const string _83530__Eine_oder_mehrere_Freigaben_konnten_nicht_erreicht_werden_Uberprufen_Sie_bitte_folgende_Freigabe_ = "#83530";
            public const string _83561_Windows_Media_Player_fehlt = "#83561";
            public const string _83916__Wenn_der_Medien_Center_nicht_geoffnet_wird__klicken_Sie_bitte_hier = "#83916";
            public const string _84052__Medien_Center_kann_momentan_nicht_aufger = "#84052";
            public const string _84244__Medien_Center_ist_momentan_technisc = "#84244";
        }
    }
}

namespace BELVOLIA.Position
{
    /// <summary>Stand-in for the program's hidden framework string table: "#" + key.</summary>
    internal static class resFramework
    {
        public static string GetString(string key)
        {
            return "#" + key;
        }
    }
}

namespace BELVOLIA.Res
{
    /// <summary>Stand-in for a numbered string table of the main dialog: "#" + the number in the name.</summary>
    internal static class STRRES
    {
        public const string ShShLORRAVEXMainDlg_1174343363 = "#1174343363";
        public const string ShShLORRAVEXMainDlg_1696385710_ihrerAAKRouterNichtErreichbar___biduncheUeberpruefenSieIhr_Netzwerkkabel_und_Android = "#1696385710";
        public const string ShPgLORRAVEXMainDlg_146307732_Wartezeitueberschritten___Bitte_pruefen_Sie_Ihre_Internetverbindung_und___versuchen_Sie_es_spaeter_erneut = "#146307732";
    }
}

namespace BELVOLIA.Shared
{
    /// <summary>
    /// Stand-in for the program's resource manager read by "$id" keys (CallWizConn's WLAN
    /// channel messages): the table is not part of the tree, GetString returns "#" + key.
    /// </summary>
    internal static class LORRAVEXRessourceManagerNS
    {
        public static readonly HiddenResourceManager ResourceManager = new HiddenResourceManager();
    }

    /// <summary>Stand-in reader: "#" + key.</summary>
    internal class HiddenResourceManager
    {
        public string GetString(string key)
        {
            return "#" + key;
        }
    }
}
