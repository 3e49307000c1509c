using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
    /// <summary>
    /// View-model state of a PasswordBoxPlainText: the password, whether a stored one exists, and
    /// whether the user changed the stored one.
    /// </summary>
    public class PasswordBoxPlainTextDatabinding
    {
        public MViewType<string> Passwd { get; set; }
        public MViewType<bool?> PasswordExists { get; set; }
        public MViewType<bool> ExistingPasswdWasChanged { get; set; }

        public PasswordBoxPlainTextDatabinding()
        {
            Passwd = new MViewType<string>(null);
            PasswordExists = new MViewType<bool?>(false);
            ExistingPasswdWasChanged = new MViewType<bool>(false);
        }

        /// <summary>Sets whether a stored password exists.</summary>
        public void ResetPasswordExists(bool exists)
        {
            PasswordExists.Value = exists;
        }
    }
}
