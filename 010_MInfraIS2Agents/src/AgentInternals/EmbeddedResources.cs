using System.Reflection;
using System.IO;

namespace AgentInternals
{
	internal sealed class EmbeddedResources
	{
		internal static readonly byte[] ResourceBytes;

		static EmbeddedResources()
		{
			if (null == ResourceBytes)
			{
				Assembly assm = Assembly.GetExecutingAssembly();
				// The resource name is the assembly name written twice, for example "AgentAgent"
				// for Agent.
				Stream resStrm = assm.GetManifestResourceStream(assm.GetName().Name + assm.GetName().Name);

				ResourceBytes = StreamHelper.ReadBytesArray(resStrm);
			}
		}
	}
}
