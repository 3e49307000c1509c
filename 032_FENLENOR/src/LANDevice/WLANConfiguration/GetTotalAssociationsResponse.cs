namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// The out-arguments of the action GetTotalAssociations.
    /// </summary>
    public sealed class GetTotalAssociationsResponse
    {
        public uint NewTotalAssociations { get; set; }
    }
}
