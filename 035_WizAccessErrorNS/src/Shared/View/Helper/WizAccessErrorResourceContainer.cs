using System.Collections.Generic;
using System.Windows;
using MVShared.MView.Helper;
using WizAccessErrorNS.Shared.MView;

namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// The dictionaries of WizAccessErrorLocGer.dll (types WizAccessErrorLocCommon, ...RD,
    /// ...NavigBottom), looked up by CultureID.
    /// </summary>
    public class WizAccessErrorResourceContainer : BaseLanguageResourceContainer
    {
        public ResourceDictionary Common { get; private set; }
        public ResourceDictionary RD { get; private set; }
        public ResourceDictionary NavigBottom { get; private set; }

        public Dictionary<int, string> Enum2PropNameTranslation;

        public WizAccessErrorResourceContainer()
        {
            this.Enum2PropNameTranslation = new Dictionary<int, string>();
            this.Enum2PropNameTranslation.Add((int)CultureID.Common, "Common");
            this.Enum2PropNameTranslation.Add((int)CultureID.RD, "RD");
            this.Enum2PropNameTranslation.Add((int)CultureID.NavigBottom, "NavigBottom");
        }
    }
}
