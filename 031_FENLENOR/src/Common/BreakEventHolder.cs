/*
 * Holds a ManualResetEvent field, left null by the constructor, beside a writable static default
 * size of 1024.
 */
namespace Common
{
	using System.Threading;

	internal sealed class BreakEventHolder
	{
		public ManualResetEvent BreakEvent;

		public BreakEventHolder()
		{
		}

		public static int DefaultSize = 1024;
	}
}
