/*
 * Turns raw TR-064 router values into display strings and yes/no checks. The WAN checks compare a
 * WANAccessMode value against fixed literals with ordinal, case-sensitive equality; their router
 * overloads return false for a null router and otherwise pass its WANAccessMode on. The
 * active-mode checks require a non-null, signaled, Active router before its provisioning code is
 * decoded and compared.
 */
using Welvetro.MInfraIS2.Info;
using Welvetro.MInfraIS2.Util;
using System;


namespace MCommon
{
    public class TR064RouterHelper
    {
		/// <summary>
		/// Uses an exact, case-sensitive match on the technical value. Null, or any unlisted value
		/// including different casing such as "wpa", yields "unbekannt".
		/// </summary>
		public static string VerboseTR064RouterHelper_WLANBeaconType(string technicalValue)
        {
            var verbose = String.Empty;
            switch (technicalValue)
            {
                case "None":
                    verbose = "keine";
                    break;
                case "Basic":
                    verbose = "WEP";
                    break;
                case "WPA":
                    verbose = "WPA";
                    break;
                case "11i":
                    verbose = "WPA2";
                    break;
                case "WPAand11i":
                    verbose = "WPA/WPA2";
                    break;
                default:
                    verbose = "unbekannt";
                    break;
            }
            return verbose;
        }

        public static string VerboseTR064RouterHelper_WLANEnable(Boolean technicalValue)
        {
            var verbose = technicalValue ? "Ja" : "Nein";
            return verbose;
        }

        /// <summary>
        /// Both provisioning checks decode only when the router is non-null, signaled and Active.
        /// Otherwise they return false without calling DecodeProvisioningCodeConfigured.
        /// </summary>
        public static Boolean IsRouterActiveAndInAAKMode(CMIOB_TR64Router router)
        {
            var result = false;
            if (router != null && router.isSignaled && router.Visibility == Visibility.Active)
            {
                var provisioningCode = CMIOB_TR64Router.DecodeProvisioningCodeConfigured(router);
                if (provisioningCode == (int)PROV_CODE_CONFIGURED.RTR_PACS_IB_STATUS_AAK_MODE)
                {
                    result = true;
                }
            }
            return result;
        }

        public static Boolean IsRouterActiveAndInAutomaticallyConfiguredMode(CMIOB_TR64Router router)
        {
            var result = false;
            if (router != null && router.isSignaled && router.Visibility == Visibility.Active)
            {
                var provisioningCode = CMIOB_TR64Router.DecodeProvisioningCodeConfigured(router);
                if (provisioningCode == (int)PROV_CODE_CONFIGURED.RTR_PACS_IB_STATUS_AUTOCONFIGURED)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds IsWANConnected to the signaled and Active conditions; if any one of them fails, the
        /// result is false.
        /// </summary>
        public static Boolean IsRouterActiveAndOnline(CMIOB_TR64Router router)
        {
            if ((router == null) || !router.isSignaled || router.Visibility != Visibility.Active || !router.IsWANConnected)
                return false;
            return true;
        }

        /// <summary>
        /// A null router gives false. Otherwise the answer depends only on WANAccessMode, as
        /// decided by the string overload.
        /// </summary>
        public static Boolean HaveRouterOnlineState(CMIOB_TR64Router router)
        {

            if (router == null)
                return false;
            return HaveRouterOnlineState(router.WANAccessMode);
        }

		public static Boolean IsRouterUsingDSLWAN(CMIOB_TR64Router router)
        {
            if (router == null)
                return false;
            return IsRouterUsingDSLWAN(router.WANAccessMode);
        }

        public static Boolean IsRouterUsingMobileWAN(CMIOB_TR64Router router)
        {
            if (router == null)
                return false;
            return IsRouterUsingMobileWAN(router.WANAccessMode);
        }

        public static Boolean IsRouterUsingEthernetWAN(CMIOB_TR64Router router)
        {
            if (router == null)
                return false;
            return IsRouterUsingEthernetWAN(router.WANAccessMode);
        }
        
        public static Boolean IsRouterUsingLTEWAN(CMIOB_TR64Router router)
        {
            if (router == null)
                return false;
            return IsRouterUsingLTEWAN(router.WANAccessMode);
        }

        public static Boolean IsRouterUsingBondingWAN(CMIOB_TR64Router router)
        {
            if (router == null)
                return false;
            return IsRouterUsingBondingWAN(router.WANAccessMode);
        }

        /// <summary>
        /// Every mode counts as having an online state except null, "Ethernet" and "Mobile". So
        /// "DSL", "LTE", "Bonding", an empty string or an unknown value all give true.
        /// </summary>
        public static Boolean HaveRouterOnlineState(string wanAccessMode)
        {
            if (wanAccessMode == null)
                return false;
            if (wanAccessMode == "Ethernet")
                return false;
            if (wanAccessMode == "Mobile")
                return false;
            return true;
        }

		/// <summary>
		/// String == is ordinal, so "dsl" or "DSL " with a trailing space gives false; the same
		/// holds for the other WAN mode checks below.
		/// </summary>
		public static Boolean IsRouterUsingDSLWAN(string wanAccessMode)
        {
            if (wanAccessMode == null)
                return false;
            if (wanAccessMode != "DSL")
                return false;
            return true;
        }

        public static Boolean IsRouterUsingMobileWAN(string wanAccessMode)
        {
            if (wanAccessMode == null)
                return false;
            if (wanAccessMode != "Mobile")
                return false;
            return true;
        }

        public static Boolean IsRouterUsingEthernetWAN(string wanAccessMode)
        {
            if (wanAccessMode == null)
                return false;
            if (wanAccessMode != "Ethernet")
                return false;
            return true;
        }
        
        public static Boolean IsRouterUsingLTEWAN(string wanAccessMode)
        {
            if (wanAccessMode == null)
                return false;
            if (wanAccessMode != "LTE")
                return false;
            return true;
        }

        public static Boolean IsRouterUsingBondingWAN(string wanAccessMode)
        {
            if (wanAccessMode == null)
                return false;
            if (wanAccessMode != "Bonding")
                return false;
            return true;
        }
    }
}
