using System.Windows;
using System.Windows.Controls;
using MVShared.View.BaseClasses;
using MVShared.View.Interfaces;


namespace WizFWUpdateNS
{
	/// <summary>
	/// Interaction logic for VWizFWUpdateMain.xaml
	/// </summary>
	public partial class VWizFWUpdateMain : MVShared.View.BaseClasses.VMainBase
	{
		public VWizFWUpdateMain()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// The page factories must be in the frame dictionary before base.Init, which relies on
		/// them.
		/// </summary>
		public override bool Init()
		{
			bool Ok = false;

			// C O M P O N E N T   C R E A T I O N HERE NOW
			_vPages = new VPages();
			_vNavigBottom = new VNavigBottomFact();
			_vNavigTop = new VNavigTopFact();

			// D I S P L A Y   S L O T S // on WIndows/XAML and their management glue and class
			_framePageFactoryDict.Add(this.frmContent,	_vPages);
			_framePageFactoryDict.Add(this.frmNaviBottom,	_vNavigBottom);
			_framePageFactoryDict.Add(this.frmTop, _vNavigTop);

			// C A L L   B A S E   C L A S S
			Ok = base.Init();

			return Ok;
		}

		#region private members

		// P F A C T O R G I E S 
		VPages _vPages;
		VNavigBottomFact _vNavigBottom;
		VNavigTopFact _vNavigTop;

		#endregion


		// follow PFAs for main controls

		/// <summary>
		/// override VM control event handlers
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MVShared.MView.ChangeContentEventArgs"/> instance containing the event data.</param>
		protected override void OnBaseChangeViewContent(object sender, MVShared.MView.ChangeContentEventArgs e)
		{
			base.OnBaseChangeViewContent(sender, e);
		}

		/// <summary>
		/// override VM control event handlers
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MVShared.MView.CustomEventArgs{MVShared.View.Helper.WindowControlID}"/> instance containing the event data.</param>
		protected override void OnBaseChangeWindowState(object sender, MVShared.MView.CustomEventArgs<MVShared.View.Helper.WindowControlID> e)
		{
			// Set before the switch, so every window ID, including ones not listed, reports error
			// code 1.
			e.ErrorCode = 1;

			switch (e.ID)
			{
				case MVShared.View.Helper.WindowControlID.CloseWindow:
					{
						// Allow the close first, so the closing handler lets the window close.
						this._allowWindowClose = true;

						// Close is not called again while the window is already closing.
						if (!this._isWindowClosing)
						{
							this.Close();
						}
					}
					break;
				case MVShared.View.Helper.WindowControlID.MinimizeWindow:
				case MVShared.View.Helper.WindowControlID.MaximizeWindow:
				case MVShared.View.Helper.WindowControlID.RestoreWindow:
				case MVShared.View.Helper.WindowControlID.Restore2LastTab:
			// Minimize, maximize and restore requests are accepted but do nothing here.
			break;

			default:
				return;
			} // switch

		} // OnBaseChangeWindowState

		/// <summary>
		/// override VM control event handlers
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		protected override void OnClosingBase(object sender, System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosingBase(sender, e);
		}

		/// <summary>
		/// Restore Normal Background Event Handler definition
		/// </summary>
		public override void RestoreNormalBackground()
		{
		}

		/// <summary>
		/// Restore Transparent Background Event Handler definition
		/// </summary>
		public override void RestoreTransparentBackground()
		{
		}

	} // VWizFWUpdateMain	
} // namespace
