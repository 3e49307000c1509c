namespace ArpAgent
{
	/// <summary>
	/// Stand-in for the ARP agent's hidden string table (the maker's obfuscated strings): it does
	/// not decode them and answers each id with the placeholder "#" + id.
	/// </summary>
	internal static class StringLookup
	{
		internal static string GetString(int id)
		{
			return "#" + id.ToString();
		}

		internal static string bh(int id)
		{
			return GetString(id);
		}
	}
}
