using System.Text.RegularExpressions;

namespace Welvetro.CommonUtils
{
    /// <summary>
    /// Checks of user input.
    /// </summary>
    public static class DataValidation
    {
        private static readonly Regex EMailAddress = new Regex(
            @"^[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])?@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9}$");

        /// <summary>
        /// An e-mail address of the form name@domain.tld (letters, digits, '.', '-', '_').
        /// </summary>
        public static bool IsValidEMailAddress(string address)
        {
            return !string.IsNullOrEmpty(address) && EMailAddress.IsMatch(address);
        }
    }
}
