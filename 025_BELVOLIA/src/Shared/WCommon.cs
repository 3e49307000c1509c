namespace BELVOLIA.Shared
{
    /// <summary>File names of the program's protocols, relative to the data folder.</summary>
    public static class WCommon
    {
        public const string LORRAVEXProtocolDial = "\\LORRAVEXProtocolDial.xml";
    }
}
