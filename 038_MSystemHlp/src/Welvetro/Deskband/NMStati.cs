namespace Welvetro.Deskband
{
    /// <summary>State of the program as the deskband shows it.</summary>
    public enum NMStati
    {
        LORRAVEX_OK_NO_ERROR = 0,
        LORRAVEX_ERROR_NO_ONLINE = 1,
        LORRAVEX_CLOSED = 2,
    }
}
