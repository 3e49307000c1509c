/*
 * Carries a Guid and a share name as one notification parameter; both values are set in the
 * constructor and can only be read from outside the class.
 */
using System;

namespace BELVOLIA.Pages.PageShares
{
    internal class NotifyParamNetworkShareHighlight
    {
        public NotifyParamNetworkShareHighlight(Guid baseObjID, string shareName)
        {
            BaseObjID = baseObjID;
            ShareName = shareName;
        }
        public Guid BaseObjID
        {
            get;
            private set;
        }
        public string ShareName
        {
            get;
            private set;
        }
    }
}
