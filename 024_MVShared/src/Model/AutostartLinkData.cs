/*
 * Holds a link name that is set to a fixed default on construction.
 */
namespace MVShared.Model
{
	public class AutostartLinkData
	{
		public string LinkName;
		public AutostartLinkData()
		{
			LinkName = "Netzmanager";
		}

	} //AutostartLinkData
} //MVShared.Model
