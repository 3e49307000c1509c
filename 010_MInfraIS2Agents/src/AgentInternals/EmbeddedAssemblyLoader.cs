using System.Reflection;
using System.IO;

namespace AgentInternals
{
	internal sealed class EmbeddedAssemblyLoader
	{
		/// <summary>
		/// Stays null when no resource has the assembly's simple name.
		/// </summary>
		private static readonly Assembly __ExecutingAssm;

		static EmbeddedAssemblyLoader()
		{
			if (null == __ExecutingAssm)
			{
				Assembly assm = Assembly.GetExecutingAssembly();
				string execAssmName = assm.GetName().Name;

				foreach (string resName in assm.GetManifestResourceNames())
				{
					// Only a resource named exactly the same as the assembly is loaded, for
					// example "Agent" for an assembly named Agent.
					if (execAssmName == resName)
					{
						Stream assmStrm = assm.GetManifestResourceStream(execAssmName);
						byte[] assmBuf = StreamHelper.ReadBytesArray(assmStrm);

						__ExecutingAssm = Assembly.Load(assmBuf);
						break;
					}
				}
			}
		}
	}
}
