using System.Windows.Controls;
using MVShared.View.BaseClasses;
using MVShared.MView.BaseClasses;
using MVShared.View.Interfaces;
using MVShared.View.Helper;
using MVShared.View.Controls;
using WizFWUpdateNS.Shared.View.Helper;
using WizFWUpdateNS.PageHomePlugDownloadError;
using WizFWUpdateNS.PageHomePlugInfo;
using WizFWUpdateNS.PageHomePlugSuccess;
using WizFWUpdateNS.PageHomePlugUpdateError;
using WizFWUpdateNS.PageRepeaterDownloadError;
using WizFWUpdateNS.PageRepeaterInfo;
using WizFWUpdateNS.PageRepeaterSuccess;
using WizFWUpdateNS.PageRepeaterUpdateError;

namespace WizFWUpdateNS
{
	/// <summary>
	/// navigation (bottom)
	/// </summary>
	/// <seealso cref="MVShared.View.BaseClasses.VPageFactoryBase" />
	/// <seealso cref="MVShared.View.Interfaces.IPageFactory" />
	class VNavigBottomFact : VPageFactoryBase,IPageFactory
	{

		// IPageFactory 

		/// <summary>
		/// Gets the page instance.
		/// </summary>
		/// <param name="id">The control ID.</param>
		/// <param name="vm">The VM.</param>
		/// <returns>Page.</returns>
		public Page GetPageInstance(int id, VMPageBase vm)
		{
			Page Ctrl = null;

			// 1. Is this active term already available ? if YES, RETURN IT AS IS
			if (this._cache.TryGetValue(id, out Ctrl))
			{
				if (Ctrl != null)
				{
					return Ctrl;
				}
			}

			// 2. or we MUST create on demand here, ASSIGN 'vm' AND STORE INSTANCE IN cache	
			return this.GetPageInstance((PageIDWizFWUpdate)(id), vm);			
		} // GetPageInstance


		/// <summary>
		/// Gets the page instance.
		/// </summary>
		/// <param name="id">The control ID.</param>
		/// <param name="vm">The VM.</param>
		/// <returns>Page.</returns>
		public Page GetPageInstance(PageIDWizFWUpdate id, VMPageBase vm)
		{
			Page Ctrl = null;

			// create on demand here, ASSIGN 'vm' AND STORE INSTANCE IN cache	
			switch (id)
			{
				//Control	
			case PageIDWizFWUpdate.NavigBottom:
				Ctrl = new VNavigBottom();			
				Ctrl.DataContext = vm;
				break;	

			default:
				// Any ID other than NavigBottom returns null and is not cached.
				return null;		
		}

		if (Ctrl != null)
		{
			// Added only after a cache miss in the int overload; calling this public overload
			// directly for a cached ID would throw on the duplicate key.
			this._cache.Add((int)id, Ctrl);
		}

		return Ctrl;
	} // GetPageInstance


	/// <summary>
	/// Sets the focus.
	/// </summary>
	/// <returns><c>true</c> if [is focus set] [the specified control identifier]; otherwise, <c>false</c>.</returns>
	public bool SetFocus()
	{
		return false;
	}

} // VNavigBottomFact	
} // namespace
