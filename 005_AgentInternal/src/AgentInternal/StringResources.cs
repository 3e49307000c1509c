namespace AgentInternal
{
  /// <summary>
  /// Stand-in for the HTTP agent's hidden string table (the maker's obfuscated resource strings):
  /// it does not decode them and answers each id with the placeholder "#" + id.
  /// </summary>
  internal static class StringResources
  {
    internal static string Get ( int id )
    {
      return "#" + id.ToString ();
    }
  }
}
