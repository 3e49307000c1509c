/*
 * Names the command-line switches for disk-drive share create, rights change and delete, printer
 * share create and delete, enabling all shares, and changing the network category.
 */
using System.Collections;

namespace App.NetworkShares
{
	internal static partial class ShareCommandLine
	{
		private const string CreateDiskDriveShare = "/Create_DISK_DRIVEShare";

		private const string ModifyRightsDiskDriveShare = "/ModifyRights_DISK_DRIVEShare";

		private const string DeleteDiskDriveShare = "/Delete_DISK_DRIVEShare";

		private const string CreatePrinterShare = "/CreatePRINTERShare";

		private const string DeletePrinterShare = "/DeletePRINTERShare";

		private const string EnableAllSharesXp = "/EnableALLSharesXP";

		private const string EnableAllSharesOther = "/EnableALLSharesOther";

		private const string XpDefaultShareEnable = "/XPDefaultShareEnable";

		private const string VistaNetworkChangeCategory = "/VistaNetworkChangeCategory";

		/// <summary>
		/// Static, so shared across the partial class; non-generic, so keys and values are held as
		/// object.
		/// </summary>
		private static Hashtable arguments;
	}
}
