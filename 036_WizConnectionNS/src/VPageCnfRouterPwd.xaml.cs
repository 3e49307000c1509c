using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.View.ValueConverter;

using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCnfRouterPwd;

namespace WizConnectionNS
{
	/// <summary>
	/// VPage für den aktuellen aktiven UI-Router: Anmeldung an einem TR-064-fähigen Gerät
	/// </summary>
	public partial class VPageCnfRouterPwd : Page
	{
		#region Nur-Konstruktoren und Destruktoren (1)
		/// <summary>
		/// Kontraktsoftware-Contructor: Legt die View zum ViewModel, die Page, fest<br/>
		/// </summary>
		/// <param name="vmBase">ViewModels hinter der View</param>
		public VPageCnfRouterPwd(VMPageBase vmBase)
		{
			VMPageCnfRouterPwd vm;

			vm = vmBase as VMPageCnfRouterPwd;

			// The DataContext and resource dictionaries are set after InitializeComponent because
			// rootElement and Resources only exist then.
			InitializeComponent();

			// DataContext setzen
			this.rootElement.DataContext = vm;

			// - nach InitializeComponent(-)
			WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
			// OK
		}
		#endregion Nur-Konstruktoren und Destruktoren

		#region Event Handler (1)
		/// <summary>
		/// Fokus auf das Kennworteingabefeld<br/>
		/// </summary>
		/// <param name="sender">Objekt, welches das Event ausgelöst hat.</param>
		/// <param name="e">Beinhaltet die Ereignisdaten.</param>
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			// The password box gets keyboard focus once the page is loaded, so the user can type
			// right away.
			Keyboard.Focus(PwdBox);
		}
		#endregion Event Handler 
	}
}
