/*
 * Once per type, the static constructor reads a manifest resource from the executing assembly and
 * exposes its raw bytes.
 */
using System.IO;
using System.Reflection;

namespace App.NetworkShares
{
	internal class ResourceLoader
	{
		internal static readonly byte[] ResourceBytes;

		static ResourceLoader()
		{
			if (ResourceLoader.ResourceBytes == null)
			{
				Assembly executingAssembly = Assembly.GetExecutingAssembly();
				// The resource name is the assembly name repeated, so an assembly named Foo looks
				// up FooFoo.
				Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(executingAssembly.GetName().Name + executingAssembly.GetName().Name);
				ResourceLoader.ResourceBytes = StreamUtility.ReadAllBytes(manifestResourceStream);
			}
		}
	}
}
