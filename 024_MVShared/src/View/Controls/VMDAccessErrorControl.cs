namespace MVShared.View.Controls
{
    /// <summary>
    /// View data of the access-error status picture: own PC, line to the router, router, line to
    /// the internet and the internet, each with its state overlay and tooltip.
    /// </summary>
    public class VMDAccessErrorControl
    {
        public OverlayState OwnPCState { get; set; }
        public string OwnPCTooltip { get; set; }

        public OverlayState LinePC2RouterState { get; set; }
        public string LinePC2RouterTooltip { get; set; }

        public RouterImage RouterImage { get; set; }
        public OverlayState RouterState { get; set; }
        public string RouterTooltip { get; set; }

        public OverlayState LineRouter2InetState { get; set; }
        public string LineRouter2InetTooltip { get; set; }

        public string InetTooltip { get; set; }
    }
}
