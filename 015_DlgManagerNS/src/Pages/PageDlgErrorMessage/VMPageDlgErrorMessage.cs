/*
 * View model for the error-message page. It exposes a bindable message text and an icon kind,
 * which start as an empty string and None. In a designer it fills in sample values so the layout
 * can be previewed.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Effects;

using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MView = MVShared.MView;
using MVShared.View.Helper;
using MVShared.Model;

namespace DlgManagerNS.Pages.PageDlgErrorMessage
{
    /// <summary>
    /// Verwaltet die Dlg-Page fuer MessageBoxOk
    /// </summary>
    // ++=======================================================================================
    public class VMPageDlgErrorMessage : VMPageBase
    {
        #region interne Klassenstruktur/Komponenten

        /// <summary>
        /// Looked up through the base class on every access instead of being stored in a field.
        /// </summary>
        public VMLPageDlgErrorMessage vml { get { return GetVML<VMLPageDlgErrorMessage>(); } }

        /// <summary>
        /// Reads the dialog parameter through vml, so it only works once the page logic can be
        /// resolved.
        /// </summary>
        public MessageBoxParameter param { get { return vml.GetParam<MessageBoxParameter>(); } }
        #endregion

        #region MView Bereich
        public MViewType<string> ErrorMessage { get; set; }
        /// <summary>
        /// Holds the MessageBoxImage kind rather than an image; a value converter is needed to show
        /// it.
        /// </summary>
        public MViewType<MessageBoxImage> Icon { get; set; }

        #endregion

        // ++=======================================================================================
        /// <summary>
        /// Der Konstruktor
        /// </summary>
        public VMPageDlgErrorMessage()
        {
            ErrorMessage = new MViewType<string>("");
            Icon = new MViewType<MessageBoxImage>(MessageBoxImage.None);

            // At design time it sets a sample icon and a text with blank lines and one long line
            // to exercise wrapping; at run time the empty defaults above remain.
            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
                Icon.Value = MessageBoxImage.Hand;
                ErrorMessage.Value = "Dies ist der Messageboxtext. Er ist mal laenger, mal kuerzer\nhat eine Zeilenumbruch\n\noder auch zwei.\n\nund auch eine lange lange lange lange lange lange lange lange lange lange lange Zeile.";
            }
        }
    }
}
