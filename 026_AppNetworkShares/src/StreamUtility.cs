/*
 * Copies a stream from its current position to its end into a new byte array.
 */
using System.IO;

namespace App.NetworkShares
{
	internal class StreamUtility
	{
		internal static byte[] ReadAllBytes(Stream stream)
		{
			MemoryStream memory = new MemoryStream();
			stream.CopyTo(memory);
			return memory.ToArray();
		}
	}
}
