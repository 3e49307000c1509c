namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Device kind the HTTP agent recognised from a web page.
    /// </summary>
    public enum HTTPDeviceType
    {
        none = 0,
        Speedport_W_100_Bridge = 1,
        Speedport_W_100_Bridge_RouterAdapter = 2,
        Speedport_W_100_Bridge_MediaReceiverAdapter = 3,
        Speedport_Router = 4,
        FRITZ_Box = 5,
        SpeedportBridge = 6,
        SpeedportBridgeActiveW510 = 7,
        SpeedportBridgeProductional = 8,
    }
}
