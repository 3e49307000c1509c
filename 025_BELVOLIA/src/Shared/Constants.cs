namespace BELVOLIA
{
    /// <summary>Keys of the program's model objects.</summary>
    internal static class Constants
    {
        /// <summary>Key of the connection object that carries the internet state (its WAN data hold the external address).</summary>
        public const string TOKEN_CMIOB_CONNECTION_HASH = LORRAVEX.Model.LORRAVEXConstants.tam;
    }
}
