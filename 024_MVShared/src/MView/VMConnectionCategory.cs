namespace MVShared.MView
{
    /// <summary>Network location category of a connection (public, private, domain network).</summary>
    public enum VMConnectionCategory
    {
        Unknown,
        Public,
        Private,
        Domain,
    }
}
