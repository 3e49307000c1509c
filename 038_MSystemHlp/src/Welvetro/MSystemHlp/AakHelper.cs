using System;
using System.Net;
using Microsoft.Win32;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// The automatic line configuration of the router (AAK): whether the configuration session of
    /// the provider's AAK server is reachable. The server address is set by the installer in the
    /// registry (HKLM\SOFTWARE\Netzmanager\AAK, value Address, country code in Country).
    /// </summary>
    public static class AakHelper
    {
        public enum AakAvailabilityResult
        {
            Success,
            AakAvailable,
            ConnectionTimeout,
            AakRouterRejected,
            AutomaticAskFailed,
            AakAddressNotSet,
            ServerAddresseNoAccess,
            LaenderkennungInvalid,
        }

        private const string RegistryKey = @"SOFTWARE\Netzmanager\AAK";

        /// <summary>Asks the AAK server whether a configuration session can be started (timeout in ms).</summary>
        public static AakAvailabilityResult CheckAakAvailability(int timeoutMs)
        {
            string address, country;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey))
                {
                    address = key == null ? null : key.GetValue("Address") as string;
                    country = key == null ? null : key.GetValue("Country") as string;
                }
            }
            catch (Exception)
            {
                return AakAvailabilityResult.AutomaticAskFailed;
            }
            if (string.IsNullOrEmpty(address)) return AakAvailabilityResult.AakAddressNotSet;
            if (!string.IsNullOrEmpty(country) && (country.Length != 2 || !char.IsLetter(country[0]) || !char.IsLetter(country[1])))
            {
                return AakAvailabilityResult.LaenderkennungInvalid;
            }
            Uri uri;
            if (!Uri.TryCreate(address.Contains("://") ? address : "http://" + address, UriKind.Absolute, out uri))
            {
                return AakAvailabilityResult.ServerAddresseNoAccess;
            }
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.Timeout = timeoutMs;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return AakAvailabilityResult.AakAvailable;
                }
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.Timeout) return AakAvailabilityResult.ConnectionTimeout;
                var response = e.Response as HttpWebResponse;
                if (response != null && (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized))
                {
                    return AakAvailabilityResult.AakRouterRejected;
                }
                return AakAvailabilityResult.ServerAddresseNoAccess;
            }
        }
    }
}
