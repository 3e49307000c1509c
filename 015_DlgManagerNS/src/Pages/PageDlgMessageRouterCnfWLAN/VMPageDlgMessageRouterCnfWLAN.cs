/*
 * View model for the WLAN router configuration message page. Besides the message text and icon
 * kind, it holds the visibility of an export link. It also holds a routed command whose binding
 * forwards execution to the page logic's OnCMDCnfWLANExport. Sample text and icon appear only in a
 * designer.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Input;

using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MView = MVShared.MView;
using MVShared.View.Helper;
using MVShared.Model;

namespace DlgManagerNS.Pages.PageDlgMessageRouterCnfWLAN
{
    /// <summary>
    /// Verwaltet die Dlg-Page fuer MessageBoxOk
    /// </summary>
    // ++=======================================================================================
    public class VMPageDlgMessageRouterCnfWLAN : VMPageBase
    {
        #region interne Klassenstruktur/Komponenten

        /// <summary>
        /// Resolved through the base class on every access; the command handler depends on it.
        /// </summary>
        public VMLPageDlgMessageRouterCnfWLAN vml { get { return GetVML<VMLPageDlgMessageRouterCnfWLAN>(); } }

        /// <summary>
        /// Read through vml, so it is only available while page logic is attached.
        /// </summary>
        public DlgMessageRouterCnfWLANParameter param { get { return vml.GetParam<DlgMessageRouterCnfWLANParameter>(); } }
        #endregion

        #region MView Bereich
        public MViewType<string> ErrorMessage { get; set; }
        public MViewType<MessageBoxImage> Icon { get; set; }
        /// <summary>
        /// Starts Collapsed, so the export link stays hidden unless something sets it to Visible.
        /// </summary>
        public MViewType<Visibility> CMDLinkExportVisibility { get; set; }

        /// <summary>
        /// Static, so the view and every instance share one command identity; the owner type is
        /// this view model.
        /// </summary>
        public static readonly RoutedCommand CMDCnfWLANExport = new RoutedCommand("CMDCnfWLANExport", typeof(VMPageDlgMessageRouterCnfWLAN));
        /// <summary>
        /// The command reaches HandleCMDCnfWLANExport only after this binding is added to an
        /// element's CommandBindings collection.
        /// </summary>
        public CommandBinding BindingCMDCnfWLANExport { get; set; }

        public void HandleCMDCnfWLANExport(object sender, ExecutedRoutedEventArgs e)
        {
            // If no page logic can be resolved, executing the command does nothing.
            if (vml != null)
                vml.OnCMDCnfWLANExport();
        }

        #endregion

        // ++=======================================================================================
        /// <summary>
        /// Der Konstruktor
        /// </summary>
        public VMPageDlgMessageRouterCnfWLAN()
        {
            ErrorMessage = new MViewType<string>("");
            Icon = new MViewType<MessageBoxImage>(MessageBoxImage.None);
            // Hidden by default, unlike the text and icon, which have neutral values.
            CMDLinkExportVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            // The design-time values only affect the designer preview; at run time the defaults
            // above stay in place.
            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
                Icon.Value = MessageBoxImage.Hand;
                ErrorMessage.Value = "Dies ist der Messageboxtext. Er ist mal laenger, mal kuerzer\nhat eine Zeilenumbruch\n\noder auch zwei.\n\nund auch eine lange lange lange lange lange lange lange lange lange lange lange Zeile.";
            }

            //Commands
            BindingCMDCnfWLANExport = new CommandBinding(CMDCnfWLANExport);
            // No CanExecute handler is attached. With only Executed set, WPF treats the command as
            // executable wherever this binding is found.
            BindingCMDCnfWLANExport.Executed += HandleCMDCnfWLANExport;
        }
    }
}
