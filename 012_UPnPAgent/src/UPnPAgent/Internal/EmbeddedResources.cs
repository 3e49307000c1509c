/*
 * On first use, reads into resourceBytes the manifest resource named by the assembly's simple name
 * written twice; an assembly named Foo looks for FooFoo.
 */
namespace UPnPAgent.Internal
{
	internal sealed class EmbeddedResources
	{
		internal static readonly byte[] resourceBytes;

		static EmbeddedResources()
		{
			if (resourceBytes == null)
			{
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				System.IO.Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + assembly.GetName().Name);
				resourceBytes = ResourceStreamReader.ReadAll(stream);
			}
		}
	}
}
