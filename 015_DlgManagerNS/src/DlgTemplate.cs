using System.Windows;
using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;
using DlgManagerNS.Main;
using DlgManagerNS.Shared.Model;

namespace DlgManagerNS
{
    /// <summary>
    /// Interface-class to DlgManager and classes for to display predefined dialog-pages
    /// </summary>
    public class DlgTemplate : DlgStarterBase
    {
        DlgTemplateParameter _parameter;

        #region construct
        /// <summary>
        /// Instantiate the "DlgManager" for to display predefined dlg-pages
        /// </summary>
        public DlgTemplate(Window owner)
        {
            _parameter = new DlgTemplateParameter();
            _dlgManager = new DlgManager(owner, _parameter);
        }

        /// <summary>
        /// Initialize DlgManager.
        /// </summary>
        public bool Init()
        {
            return _dlgManager.Init();
        }

        /// <summary>
        /// Shows the interactive pages in this VM-architecture
        /// </summary>
        public DlgTemplateResult ShowDialog()
        {
            _dlgManager.ShowDialog();
            // ShowDialog blocks until the dialog closes, and the result is read afterwards from
            // the shared parameter object, so the pages must write their result into that object
            // before closing.
            return _parameter.dlgCnfRtrWlanResult;
        }

        /// <summary>
        /// Sets the window title and the error-message to display.
        /// </summary>
        public void SetErrorMessage(string title, string message)
        {
            _parameter.ErrorMessage = message;
            _parameter._windowTitle = title;
        }

        /// <summary>
        /// Sets the window title and the error-message to display.
        /// </summary>
        public void SetErrorMessage(string title, string message, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage)
        {
            // The button and image arguments are accepted only so this matches the message-box
            // call shape; only the title and the message reach the parameter.
            this.SetErrorMessage(title, message);
        }

        /// <summary>
        /// Creates, initialises, shows and cleans up a one-off instance, and returns the result the
        /// pages stored. The result of Init is not checked, so the dialog is shown even when Init
        /// returns false.
        /// </summary>
        public static DlgTemplateResult Show(Window owner, string title, string message, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage)
        {
            // Stays None if ShowDialog returns without any page setting a result.
            DlgTemplateResult result = DlgTemplateResult.None;

            DlgTemplate _dlgTemplate = new DlgTemplate(owner);
            _dlgTemplate.SetErrorMessage(title, message, msgBoxButton, msgBoxImage);
            _dlgTemplate.Init();
            result = _dlgTemplate.ShowDialog();
            // Cleanup runs only when ShowDialog returns normally; an exception thrown while the
            // dialog is showing skips it.
            _dlgTemplate.Cleanup();

            return result;
        }
        #endregion // construct
    }

    /// <summary>
    /// Holds the data exchanged between the caller and the error-dialog pages. The same instance is
    /// passed to the DlgManager and read back after ShowDialog.
    /// </summary>
    public class DlgTemplateParameter : DlgManagerParameter
    {
        #region fields
        public string ErrorMessage { get; set; }

        #region dlgManager-specific
        public DlgTemplateResult dlgCnfRtrWlanResult { get; set; }
        #endregion // dlgManager-specific
        #endregion // fields

        public DlgTemplateParameter()
            : base()
        {
            this._startMode = DlgManagerStartMode.DlgTemplate;
            // This is the default title; SetErrorMessage overwrites it.
            this._windowTitle = "Error";
            this._buttonBarVisibility = System.Windows.Visibility.Visible;

            // Starts as None so a dialog closed without a result reports None.
            this.dlgCnfRtrWlanResult = DlgTemplateResult.None;
        }
    }
}
