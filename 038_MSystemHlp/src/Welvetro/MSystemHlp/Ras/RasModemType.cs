namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// Kind of modem behind a RAS entry. The tree only stores and compares the value, so no member is named.
    /// </summary>
    public enum RasModemType : uint
    {
        Undefined = 0,
    }
}
