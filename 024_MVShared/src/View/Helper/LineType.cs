namespace MVShared.View.Helper
{
    /// <summary>Kind of a line segment in the connection diagram.</summary>
    public enum LineType
    {
        Wire,
        Wireless,
        HybridBonding,
        HybridDSL,
        HybridLTE,
        HybridOffline
    }
}
