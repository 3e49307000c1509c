namespace App.NetworkShares
{
	/// <summary>
	/// The elevated share helper that LocalShareHelper starts ("Netzmanager_Freigabe_Verwaltung"):
	/// one switch of ShareCommandLine with its /Name:value options; the exit code is a
	/// LocalShareHelper_ReturnValues value.
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			return (int)ShareCommandLine.Run(args);
		}
	}
}
