using System;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// Login names in the provider's split format: connection ID (12 digits), access number (up to
    /// 12 digits) and co-user suffix (4 digits), joined as ID + number + suffix, with a '#' before
    /// the suffix when the number is shorter than 12 digits, followed by the login domain. The
    /// domain is a placeholder name here; a PPPoE login carries it, a dial-up login may omit it.
    /// </summary>
    public static class TOAccessDataHelper
    {
        /// <summary>Login domain appended to the user name (placeholder for the provider's domain).</summary>
        public const string LoginDomain = "@provider.example";

        public const int IDLength = 12;
        public const int TOnlNrMaxLength = 12;
        public const int SuffixLength = 4;

        /// <summary>The three parts of a login name.</summary>
        public class TOnlineUser
        {
            public string ID { get; set; }
            public string TOnlNr { get; set; }
            public string Suffix { get; set; }
        }

        /// <summary>Result of IsValidTOUser; 0 is valid.</summary>
        public enum TOnlineUserValidation
        {
            Valid = 0,
            IDInvalid,
            TOnlNrInvalid,
            SuffixInvalid
        }

        private static bool IsDigits(string s, int minLength, int maxLength)
        {
            if (s == null || s.Length < minLength || s.Length > maxLength)
            {
                return false;
            }
            foreach (char c in s)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        public static TOnlineUserValidation IsValidTOUser(TOnlineUser user)
        {
            if (user == null || !IsDigits(user.ID, IDLength, IDLength))
            {
                return TOnlineUserValidation.IDInvalid;
            }
            if (!IsDigits(user.TOnlNr, 1, TOnlNrMaxLength))
            {
                return TOnlineUserValidation.TOnlNrInvalid;
            }
            if (!IsDigits(user.Suffix, SuffixLength, SuffixLength))
            {
                return TOnlineUserValidation.SuffixInvalid;
            }
            return TOnlineUserValidation.Valid;
        }

        /// <summary>The login name of the parts, or null when they are not valid.</summary>
        public static string CreateTOUsername(TOnlineUser user)
        {
            if (IsValidTOUser(user) != TOnlineUserValidation.Valid)
            {
                return null;
            }
            string separator = user.TOnlNr.Length < TOnlNrMaxLength ? "#" : "";
            return user.ID + user.TOnlNr + separator + user.Suffix + LoginDomain;
        }

        /// <summary>
        /// Splits a login name into its parts; false when it is not in the split format (for PPPoE
        /// the login domain is required).
        /// </summary>
        public static bool ParseTOUser(bool isPPPoE, string userName, out TOnlineUser user)
        {
            user = null;
            if (string.IsNullOrEmpty(userName))
            {
                return false;
            }
            string name = userName.Trim();
            if (name.EndsWith(LoginDomain, StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - LoginDomain.Length);
            }
            else if (isPPPoE)
            {
                return false;
            }

            string idAndNumber;
            string suffix;
            int hash = name.IndexOf('#');
            if (hash >= 0)
            {
                idAndNumber = name.Substring(0, hash);
                suffix = name.Substring(hash + 1);
                if (idAndNumber.Length >= IDLength + TOnlNrMaxLength)
                {
                    return false;
                }
            }
            else
            {
                if (name.Length != IDLength + TOnlNrMaxLength + SuffixLength)
                {
                    return false;
                }
                idAndNumber = name.Substring(0, IDLength + TOnlNrMaxLength);
                suffix = name.Substring(IDLength + TOnlNrMaxLength);
            }
            if (idAndNumber.Length <= IDLength)
            {
                return false;
            }

            TOnlineUser parsed = new TOnlineUser()
            {
                ID = idAndNumber.Substring(0, IDLength),
                TOnlNr = idAndNumber.Substring(IDLength),
                Suffix = suffix
            };
            if (IsValidTOUser(parsed) != TOnlineUserValidation.Valid)
            {
                return false;
            }
            user = parsed;
            return true;
        }
    }
}
