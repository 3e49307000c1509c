/*
 * Holds the same three static result codes as ResultCodes, assigned identically in its static
 * constructor.
 */
namespace RouterConfigs
{
	internal sealed class ResultCodesLegacy
	{
		public static int SuccessCode;
		public static int FileNotFoundCode;
		public static int InvalidIndexCode;

		public ResultCodesLegacy()
		{
		}

		static ResultCodesLegacy()
		{
			InvalidIndexCode = 1413;
			FileNotFoundCode = 2;
			SuccessCode      = 0;
		}
	}
}
