namespace MVShared.MView.Helper
{
	/// <summary>
	/// Container mit dem der EndState (die Art und Weise wie der Wizard geschlossen wurde) von
	/// Dialogen zurückkommuniziert wird
	/// </summary>
	public class WizResultContainer
	{
		/// <summary>
		/// Gibt die Art und Weise wieder wie das WizardFenster geschlossen wurde.
		/// </summary>
		public WizCloseState ClosedState
		{
			// Defaults to the first WizCloseState value until the dialog sets it.
			set ;
			get ;
		}

	} //WizResultContainer
} //MVShared.MView.Helper
