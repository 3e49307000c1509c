using System.Windows;
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Shared.MView;
using DlgManagerNS.Main;

namespace DlgManagerNS
{
    /// <summary>
    /// Dialog-manager replacement for System.Windows.MessageBox; it is created only through the
    /// static Show method because both constructors are private.
    /// </summary>
    public class MessageBox : DlgStarterBase
    {
        private MessageBoxParameter _parameter;

        /// <summary>
        /// Standard-CTOR.
        /// </summary>
        private MessageBox()
            : base()
        {
        }

        /// <summary>
        /// Dieser CTOR soll benutzt werden.
        /// </summary>
        /// <param name="owner">Das MainAppWindow.</param>
        private MessageBox(Window owner)
            : base()
        {
            this._parameter = new MessageBoxParameter();
            // The manager and the dialog share this one parameter instance, which is how the
            // clicked button returns through MsgBoxResult.
            this._dlgManager = new DlgManager(owner, this._parameter);
        }

        /// <summary>
        /// Initialisiert den DlgManager.
        /// </summary>
        /// <returns>Ergebnis der Initialisierung.</returns>
        public bool Init()
        {
            return this._dlgManager.Init();
        }
        /// <summary>
        /// Zeigt den Dialog modal an.
        /// </summary>
        /// <returns>DialogResult entsprechend des Buttons den der User klickt.</returns>
        protected MessageBoxResult ShowDialog()
        {
            // Blocks until the dialog closes; the result is read afterwards from the shared
            // parameter.
            this._dlgManager.ShowDialog();
            return this._parameter.MsgBoxResult;
        }

        /// <summary>
        /// Setzt Titel und Message.
        /// </summary>
        public void SetErrorMessage(string title, string message)
        {
            this._parameter.ErrorMessage = message;
            this._parameter._windowTitle = title;
        }

        /// <summary>
        /// Setzt die Parameter für die Anzeige.
        /// </summary>
        /// <param name="title">Der Titel.</param>
        /// <param name="message">Die Message.</param>
        /// <param name="msgBoxButton">Welche Buttons im Frame angezeigt werden sollen.</param>
        /// <param name="msgBoxImage">Welches Bild links neben der Message angezeigt werden soll.</param>
        public void SetErrorMessage(string title, string message, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage)
        {
            this.SetErrorMessage(title, message);
            this._parameter.MsgBoxButton = msgBoxButton;
            this._parameter.MsgBoxImage = msgBoxImage;
        }

        /// <summary>
        /// Ersetzt die System.Windows.MessageBox.Show() Funktion.
        /// </summary>
        /// <param name="owner">Das Besitzerfenster.</param>
        /// <param name="title">Der Titel.</param>
        /// <param name="message">Die Message.</param>
        /// <param name="msgBoxButton">Welche Buttons angezeigt werden sollen.</param>
        /// <param name="msgBoxImage">Welches Icon angezeigt werden soll.</param>
        /// <returns>Der geklickte Button.</returns>
        public static MessageBoxResult Show(Window owner, string title, string message, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage)
        {
            MessageBoxResult retVal = MessageBoxResult.None;
            MessageBox messageBox = new MessageBox(owner);
            messageBox.SetErrorMessage(title, message, msgBoxButton, msgBoxImage);
            // The return value of Init is ignored, so the dialog is shown even when initialization
            // fails.
            messageBox.Init();
            retVal = messageBox.ShowDialog();
            // Cleanup runs only on the normal path; an exception in ShowDialog skips it.
            messageBox.Cleanup();
            return retVal;
        }
    }

    /// <summary>
    /// Der Parameter der MessageBox.
    /// </summary>
    public class MessageBoxParameter : DlgManagerParameter
    {
        /// <summary>
        /// Die zu zeigende Message.
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Welche Buttons angezeigt werden sollen.
        /// </summary>
        public MessageBoxButton MsgBoxButton { get; set; }
        /// <summary>
        /// Welches Icon angezeigt werden soll.
        /// </summary>
        public MessageBoxImage MsgBoxImage { get; set; }
        /// <summary>
        /// Welcher Button schlussendlich geklickt wurde.
        /// </summary>
        public MessageBoxResult MsgBoxResult { get; set; }
        /// <summary>
        /// Alle Defaults.
        /// </summary>
        public MessageBoxParameter()
            : base()
        {
            this._startMode = DlgManagerStartMode.DlgErrorMessage;
            this._windowTitle = "Error";
            this._buttonBarVisibility = Visibility.Visible;
            // Stays None when the dialog is closed without a button.
            this.MsgBoxResult = System.Windows.MessageBoxResult.None;
            // The height follows the message length, with a fixed width of 400 and a minimum
            // height of 150.
            this.SizeToContent = SizeToContent.Height;
            this.Width = 400d;
            this.MinHeight = 150d;
        }
    }
}
