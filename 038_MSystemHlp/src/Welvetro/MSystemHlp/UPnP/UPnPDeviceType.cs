namespace Welvetro.MSystemHlp.UPnP
{
    public enum UPnPDeviceType
    {
        Unknown,
        Router,
        Printer,
        MediaRenderer,
        MediaServer
    }
}
