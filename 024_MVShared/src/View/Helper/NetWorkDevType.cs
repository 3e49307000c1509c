namespace MVShared.View.Helper
{
    /// <summary>The device in the middle of a line of the connection diagram.</summary>
    public enum NetWorkDevType
    {
        WireConnected,
        ConnectionUp,
        ConnectionDown,
        Router,
        Router_303v,
        Router_502v,
        Router_503v,
        Router_700v,
        Router_701v,
        Router_700_701_721v,
        Router_720v,
        Router_721v,
        Router_722v,
        Router_723v,
        Router_724v,
        Router_900v,
        Router_920v,
        Router_921v,
        Router_LTE,
        Router_LTE2,
        FritzBox3170,
        FritzBox3270,
        FritzBox3370,
        FritzBox7170,
        FritzBox7270,
        FritzBox7390,
        HotSpot,
        PPPoE,
        RAS,
        Proxy
    }
}
