using System;

namespace BELVOLIA.Pages.PageNetworkOverview
{
    /// <summary>What the network overview restores when shown again (also across starts): list or symbol view.</summary>
    [Serializable]
    public class VisualStateNetworkOverview
    {
        public bool IsListViewActive { get; set; }
    }
}
