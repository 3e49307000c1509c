/*
 * Declares the main view model of the connection wizard, which adds nothing to VMMainBase beyond a
 * public constructor.
 */
using System.Windows;

using LORRAVEX.Model;
using MVShared.Model;
using WizConnectionNS.Shared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.BaseClasses;


namespace WizConnectionNS.Main
{
    public class VMWizConnectionMain:VMMainBase

    {
        public VMWizConnectionMain()
        {
        }

    }
}
