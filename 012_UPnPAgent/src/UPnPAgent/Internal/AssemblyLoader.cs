/*
 * Loads an assembly embedded as a manifest resource, once per application domain; the resource
 * name must exactly equal the executing assembly's simple name. If no name matches,
 * embeddedAssembly stays null.
 */
namespace UPnPAgent.Internal
{
	internal sealed class AssemblyLoader
	{
		static readonly System.Reflection.Assembly embeddedAssembly;

		static AssemblyLoader()
		{
			if (embeddedAssembly == null)
			{
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				string assemblyName = assembly.GetName().Name;
				string[] resourceNames = assembly.GetManifestResourceNames();
				foreach (string resourceName in resourceNames)
				{
					if (assemblyName == resourceName)
					{
						System.IO.Stream stream = assembly.GetManifestResourceStream(assemblyName);
						byte[] bytes = ResourceStreamReader.ReadAll(stream);
						embeddedAssembly = System.Reflection.Assembly.Load(bytes);
						break;
					}
				}
			}
		}
	}
}
