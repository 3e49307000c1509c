/*
 * Holds three error codes as public static ints, set in the static constructor and returned by
 * TOTR64Device32's ERROR_ methods.
 */
namespace Welvetro.RtrAgent.SSDPx86Api
{
	/// <summary>
	/// Summary description for Constants.
	/// </summary>
	class Constants {
		public static int ERROR_SUCCESS;
		public static int ERROR_FILE_NOT_FOUND;
		public static int ERROR_INVALID_INDEX;
		static Constants() {
			ERROR_INVALID_INDEX = 1413;
			ERROR_FILE_NOT_FOUND = 2;
			ERROR_SUCCESS = 0;
		}
	}
}
