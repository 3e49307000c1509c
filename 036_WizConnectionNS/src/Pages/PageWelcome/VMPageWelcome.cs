/*
 * Exposes the PC analysis command of the welcome page and forwards its execution to the page's
 * logic object.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using WizConnectionNS.Shared.MView;
using MVShared.View.Helper;
using System.Windows;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;

namespace WizConnectionNS.Pages.PageWelcome
{
    #region ---PUBLIC CLASSES==============================

    public class VMPageWelcome : VMPageBaseEx<VMLPageWelcome, WizConnectionParameter>
    {
        public VMPageWelcome(): base()
        {
            // The view has to add this binding to its CommandBindings for the routed command to
            // reach the handler.
            BindingCMDPCAnalyse = new CommandBinding(VMPageWelcome.CMDPCAnalyse, this.HandleExecutedPCAnalyse);
        }



        #region"---EventHandling---"

        #region"Commands"

        public CommandBinding BindingCMDPCAnalyse { get; set; }
        public static readonly RoutedCommand CMDPCAnalyse = new RoutedCommand("PCAnalyse", typeof(VMPageWelcome));
        public void HandleExecutedPCAnalyse(object sender, ExecutedRoutedEventArgs e)
        {
            // Without a logic object the command does nothing.
            if (vml != null)
            {
                vml.OnCMDPCAnalyse();
            }
        }
        #endregion


        #endregion

    }
    #endregion
}
