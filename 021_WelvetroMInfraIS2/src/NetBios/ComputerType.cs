namespace Welvetro.MInfraIS2.NetBios
{
    /// <summary>
    /// Kind of computer a NetBIOS name query answered for.
    /// </summary>
    public enum ComputerType
    {
        Unknown = 0,
    }
}
