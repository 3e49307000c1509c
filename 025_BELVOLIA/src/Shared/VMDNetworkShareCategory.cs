using System;
using MVShared.MView;

namespace BELVOLIA.Shared
{
    /// <summary>
    /// Group of the network share list: the device offering the shares (or the group of the
    /// network drives mapped on this computer). Kept in the page's saved visual state, so only
    /// its identity and expansion state are serialized.
    /// </summary>
    [Serializable]
    public class VMDNetworkShareCategory
    {
        public const string MountedSharesCategoryName = "Verbundene Netzlaufwerke";

        public Guid? BaseObID { get; set; }
        public string CategoryName { get; set; }
        public bool IsExpandedGroup { get; set; }
        public bool IsHighlighted { get; set; }
        public bool IsMountedSharedElement { get; set; }
        public bool IsSignaled { get; set; }
        public MVNetworkDeviceVisibility VisibilityState { get; set; }

        [NonSerialized]
        private VMDNetworkDeviceImageNameContainer _imageNameContainer;

        public VMDNetworkDeviceImageNameContainer ImageNameContainer
        {
            get { return _imageNameContainer; }
            set { _imageNameContainer = value; }
        }

        public VMDNetworkShareCategory()
        {
            IsExpandedGroup = true;
        }

        /// <summary>Takes the device's identity and state from a share of the group.</summary>
        public void SetValuesFromNetworkShare(VMDNetworkShare share)
        {
            if (share == null) return;
            IsMountedSharedElement = share.IsMountedShareElement;
            IsSignaled = share.IsSignaled;
            VisibilityState = share.VisibilityState;
            if (share.IsMountedShareElement)
            {
                BaseObID = null;
                CategoryName = MountedSharesCategoryName;
            }
            else
            {
                BaseObID = share.BaseObID;
                CategoryName = share.DeviceName;
            }
        }

        internal static bool ViewEquals(VMDNetworkShareCategory one, VMDNetworkShareCategory two)
        {
            if (one == null || two == null) return one == two;
            return one.BaseObID == two.BaseObID && one.CategoryName == two.CategoryName && one.IsExpandedGroup == two.IsExpandedGroup
                && one.IsHighlighted == two.IsHighlighted && one.IsSignaled == two.IsSignaled && one.VisibilityState == two.VisibilityState;
        }
    }
}
