namespace Welvetro.MInfraIS2.Abstract
{
    /// <summary>
    /// Modem type of a RAS phonebook entry.
    /// </summary>
    public enum RasModemType
    {
        None = 0,
    }
}
