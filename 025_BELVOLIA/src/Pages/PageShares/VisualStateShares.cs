using System;
using System.Collections.Generic;
using BELVOLIA.Shared;

namespace BELVOLIA.Pages.PageShares
{
    /// <summary>What the shares page restores when shown again (also across starts): expanders, views and expanded groups.</summary>
    [Serializable]
    public class VisualStateShares
    {
        public bool ExpanderOwnSharesIsExpanded { get; set; }
        public bool ExpanderNetworkSharesIsExpanded { get; set; }
        public uint ViewSelectorOwnShares { get; set; }
        public uint ViewSelectorNetworkShares { get; set; }
        public List<VMDNetworkShareCategory> VMDNetworkShareCategorys { get; set; }
    }
}
