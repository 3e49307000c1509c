using System.Collections;

namespace Welvetro.RtrAgent
{
    /// <summary>
    /// The outbound numbers of the router, split into VoIP and fixed-line (ISDN, MSN, analogue) entries.
    /// </summary>
    public sealed class TGetExistingNumbers
    {
        public ArrayList m_VoIPEntries;
        public ArrayList m_NotVoIPEntries;
    }
}
