/*
 * Checks whether a string has the shape of an email address using an anchored regular expression;
 * null or empty input gives false.
 */
using System.Text.RegularExpressions;

namespace MVShared.Model.Helper
{
    public class HelperValidateEMail
    {
        public static bool ValidateEmail(string email)
        {
            bool ret = false;

            if (string.IsNullOrEmpty(email))
            {
                return ret;
            }

            Regex regex = new Regex(@"^([0-9a-zA-Z]" +
                   @"([-\.\w]*[0-9a-zA-Z])?@([0-9a-" +
                   @"zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$");

            Match match = regex.Match(email);

          

            if (match.Success == true)
            {
                ret = true;
            }
            return ret;
        }
    }
}
