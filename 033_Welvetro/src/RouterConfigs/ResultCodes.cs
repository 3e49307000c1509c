/*
 * Exposes the success, file-not-found and invalid-index codes (0, 2 and 1413) as static fields,
 * assigned once by the static constructor.
 */
namespace RouterConfigs
{
	internal sealed class ResultCodes
	{
		public static int SuccessCode;
		public static int FileNotFoundCode;
		public static int InvalidIndexCode;

		public ResultCodes()
		{
		}

		static ResultCodes()
		{
			InvalidIndexCode = 1413;
			FileNotFoundCode = 2;
			SuccessCode      = 0;
		}
	}
}
