using System;
using Welvetro.MSystemHlp;

namespace Networking {
    /// <summary>
    /// Base of a web-service endpoint holder: the configured address (wsUri, null until set), the
    /// local default (wsUriLcl: none is known, so null) and the lock guarding them.
    /// </summary>
    internal abstract class EndpointBase {
        protected readonly object lockThreadStaticWsUri = new object();
        protected Uri wsUri;
        protected Uri wsUriLcl;

        protected void tsaOutputDebugString(string message) {
            OutputHelper.WriteLine("Endpoint: " + message);
        }
    }

    /// <summary>
    /// Stand-in for the availability agent's hidden string table (the maker's obfuscated strings):
    /// it does not decode them and answers each id with the placeholder "#" + id.
    /// </summary>
    internal static class Messages {
        internal static string GetString(int id) {
            return "#" + id.ToString();
        }
    }
}
