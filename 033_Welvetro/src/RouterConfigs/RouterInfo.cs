/*
 * Carries three strings for a router; the parameterless constructor leaves all three null, and the
 * other stores the given values in order.
 */
namespace RouterConfigs
{
	internal sealed class RouterInfo
	{
		public string PrimaryText;
		public string SecondaryText;
		public string TertiaryText;

		public RouterInfo()
		{
			PrimaryText   = null;
			SecondaryText = null;
			TertiaryText  = null;
		}

		public RouterInfo(string primaryText, string secondaryText, string tertiaryText)
		{
			PrimaryText   = primaryText;
			SecondaryText = secondaryText;
			TertiaryText  = tertiaryText;
		}
	}
}
