namespace MInfraCS.MCsUtils
{
    /// <summary>
    /// Delimiters used when objects are written as text.
    /// </summary>
    public static class MStringDelimiters
    {
        public const char MStringDelimCommaChar = ',';
    }
}
