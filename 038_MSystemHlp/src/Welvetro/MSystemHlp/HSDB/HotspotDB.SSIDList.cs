using System.Collections.Generic;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.HSDB
{
    public static partial class HotspotDB
    {
        /// <summary>
        /// The network names (SSIDs) of the providers that log in with a given protocol.
        /// </summary>
        public static class SSIDList
        {
            /// <summary>
            /// Provider name to its SSIDs; empty, with the error, when there is no database.
            /// </summary>
            public static SystemErrorCodes Search(HotspotAuthenticationProtocol protocol, out Dictionary<string, List<string>> ssids)
            {
                ssids = new Dictionary<string, List<string>>();
                Database db = Loaded;
                if (db == null)
                    return SystemErrorCodes.ERROR_FILE_NOT_FOUND;
                foreach (Provider p in db.Providers)
                    if (p.Protocol == protocol)
                        ssids[p.Name] = new List<string>(p.Ssids);
                return SystemErrorCodes.ERROR_SUCCESS;
            }
        }
    }
}
