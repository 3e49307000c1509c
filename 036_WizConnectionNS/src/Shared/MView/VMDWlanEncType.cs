using MCommon.Helper;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// An encryption type as offered in the wizard's encryption lists.
    /// </summary>
    public class VMDWlanEncType
    {
        public WlanHelper.WLanBssidFlatEncType EncType { get; set; }
    }
}
