/*
 * Holds the values AnalyzeRasCredentials fills and BuildRasCredentials reads, each wrapped in
 * MViewType and read or written through .Value. The constructor gives every property its own
 * wrapper, so none is null: text fields start null, IsTelekomStyle true, PasswordExists null and
 * both change flags false. IsBrirenixStyle returns and replaces the IsTelekomStyle wrapper itself,
 * not only its value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Welvetro.MSystemHlp.Ras;
using MVShared.MView;
using System.Windows.Automation.Peers;

using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
    public class UsernamePwInputDatabinding
    {
        public MViewType<string> UserName { get; set; }
        public MViewType<string> Passwd { get; set; }

        public MViewType<string> TOnlNr { get; set; }
        public MViewType<string> Suffix { get; set; }
        public MViewType<string> Kennwort { get; set; }
        public MViewType<string> Kennung { get; set; }

        public MViewType<bool?> IsTelekomStyle { get; set; }

        /// <summary>The same value as IsTelekomStyle.</summary>
        public MViewType<bool?> IsBrirenixStyle { get { return IsTelekomStyle; } set { IsTelekomStyle = value; } }


        public MViewType<bool?> PasswordExists { get; set; }

        /// <summary>
        /// Each change flag only counts while PasswordExists is true: ExistingPasswdWasChanged for
        /// Passwd, ExistingKennwortWasChanged for Kennwort.
        /// </summary>
        public MViewType<bool> ExistingPasswdWasChanged { get; set; }

        public MViewType<bool> ExistingKennwortWasChanged { get; set; }

        public UsernamePwInputDatabinding()
        {
            this.UserName = new MViewType<string>(null);
            this.Passwd = new MViewType<string>(null);

            this.TOnlNr = new MViewType<string>(null);
            this.Suffix = new MViewType<string>(null);
            this.Kennwort = new MViewType<string>(null);
            this.Kennung = new MViewType<string>(null);

            this.IsTelekomStyle = new MViewType<bool?>(true);

            this.PasswordExists = new MViewType<bool?>(null);

            this.ExistingPasswdWasChanged = new MViewType<bool>(false);

            this.ExistingKennwortWasChanged = new MViewType<bool>(false);
        }
    }
}
