/*
 * Holds only a writable static default size of 1024; instances carry no state.
 */
namespace Common
{
	internal sealed class BufferSizes
	{
		public BufferSizes()
		{
		}

		public static int DefaultSize = 1024;
	}
}
