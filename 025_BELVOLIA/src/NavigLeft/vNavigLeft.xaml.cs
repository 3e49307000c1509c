/*
 * Code-behind for the left navigation page: it loads its XAML, applies the current language
 * resources, and can move keyboard focus to the connection-overview link.
 */
using System.Windows;
using System.Windows.Input;

using MVShared.Model;

using static BELVOLIA.Shared.MView.TAHMVMStatic;

namespace BELVOLIA.NavigLeft
{
	/// <summary>
	/// Interaction logic for vNavigLeft.xaml
	/// </summary>
	public partial class VNavigLeft : System.Windows.Controls.Page
	{
		private ITAHMAppModelMain _lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;

		public VNavigLeft()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the merged dictionaries loaded from XAML already
			// exist when the language resources are swapped in.
			ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
		}

		internal bool SetFocus()
		{
			// Always reports success to the caller, whether or not the focus request took effect.
			Keyboard.Focus(commandLinkConnectionOverview);
			return true;
		}
	}
}
