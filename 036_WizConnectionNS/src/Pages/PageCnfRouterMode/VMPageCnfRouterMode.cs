/*
 * Gives the router-mode page two commands, manual browser setup and router WLAN setup. Each
 * handler stores the chosen command type on the shared wizard parameter, then asks the page
 * manager to navigate directly.
 */
using System.Windows;
using System.Windows.Input;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfRouterMode
{
    public class VMPageCnfRouterMode : VMPageBaseEx<VMLPageCnfRouterMode, WizConnectionParameter>
    {

        /// <summary>
        /// Routed commands owned by this type; the bindings created in the constructor attach their
        /// handlers.
        /// </summary>
        public static readonly RoutedCommand CMDCnfModeManual = new RoutedCommand("CnfModeManual", typeof(VMPageCnfRouterMode));
        public static readonly RoutedCommand CMDCnfRouterWLAN = new RoutedCommand("CnfRouterWLAN", typeof(VMPageCnfRouterMode));

        public VMPageCnfRouterMode()
        {
            BindingCMDCnfModeManual = new CommandBinding(CMDCnfModeManual, HandleExecutedCnfModeManual);
            BindingCMDCnfRouterWLAN = new CommandBinding(CMDCnfRouterWLAN, HandleExecutedCnfRouterWLAN);
        }

        public CommandBinding BindingCMDCnfModeManual
        {
            get;
            set;
        }

        public void HandleExecutedCnfModeManual(object sender, ExecutedRoutedEventArgs e)
        {

            // The command type must be stored before navigation, since the page manager acts on
            // the parameter.
            param.pageCnfRouterModeCMDType = PageCnfRouterModeCMDType.ManualBrowser;
            // Navigation is skipped when the logic object or its page manager is missing, but the
            // command type is still recorded.
            if (null != vml && null != (vml)._PM)
            {
                (vml)._PM.OnRealizePageCMDDirectNavig(vml);
            }
        }


        public CommandBinding BindingCMDCnfRouterWLAN
        {
            get;
            set;
        }

        public void HandleExecutedCnfRouterWLAN(object sender, ExecutedRoutedEventArgs e)
        {

            param.pageCnfRouterModeCMDType = PageCnfRouterModeCMDType.TR64RouterWLAN;
            if (null != vml && null != (vml)._PM)
            {
                (vml)._PM.OnRealizePageCMDDirectNavig(vml);
            }
        }


    }
}
