namespace App.NetworkShares
{
	internal class StreamUtility
	{
	}
}
