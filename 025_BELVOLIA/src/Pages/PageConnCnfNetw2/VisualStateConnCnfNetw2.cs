using System;

namespace BELVOLIA.Pages.PageConnCnfNetw2
{
    /// <summary>What the connection profiles page restores when shown again (also across starts): its two expanders.</summary>
    [Serializable]
    public class VisualStateConnCnfNetw2
    {
        public bool ExpanderMyConnectionsIsExpanded { get; set; }
        public bool ExpanderWLANConnectionsIsExpanded { get; set; }
    }
}
