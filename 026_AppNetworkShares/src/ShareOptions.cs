/*
 * Declares an empty internal class that has no members.
 */
namespace App.NetworkShares
{
	internal class ShareOptions
	{
	}
}
