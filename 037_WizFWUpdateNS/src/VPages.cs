using System.Windows.Controls;
using MVShared.View.BaseClasses;
using MVShared.MView.BaseClasses;
using MVShared.View.Interfaces;
using MVShared.View.Helper;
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
	/// Pages
	/// </summary>
	/// <seealso cref="MVShared.View.BaseClasses.VPageFactoryBase" />
	/// <seealso cref="MVShared.View.Interfaces.IPageFactory" />
	class VPages : VPageFactoryBase,IPageFactory
	{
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
		private Page GetPageInstance(PageIDWizFWUpdate id, VMPageBase vm)
		{
			Page Ctrl = null;

			// create on demand here, ASSIGN 'vm' AND STORE INSTANCE IN cache	
			switch (id)
			{
			case PageIDWizFWUpdate.PageHomePlugDownloadError:
				// Each page gets vm through its constructor, unlike the navigation factories,
				// which set DataContext.
				Ctrl = new VPageHomePlugDownloadError(vm);
				break;
			case PageIDWizFWUpdate.PageHomePlugInfo:
				Ctrl = new VPageHomePlugInfo(vm);
				break;
				//Control	
			case PageIDWizFWUpdate.PageHomePlugSuccess:
				Ctrl = new VPageHomePlugSuccess(vm);
				break;								
				//Control	
			case PageIDWizFWUpdate.PageHomePlugUpdateError:
				Ctrl = new VPageHomePlugUpdateError(vm);
				break;					
				//Control	
			case PageIDWizFWUpdate.PageRepeaterDownloadError:
				Ctrl = new VPageRepeaterDownloadError(vm);
				break;
				//Control	
			case PageIDWizFWUpdate.PageRepeaterInfo:
				Ctrl = new VPageRepeaterInfo(vm);
				break;
				//Control	
			case PageIDWizFWUpdate.PageRepeaterSuccess:
				Ctrl = new VPageRepeaterSuccess(vm);
				break;
				//Control	
			case PageIDWizFWUpdate.PageRepeaterUpdateError:
				Ctrl = new VPageRepeaterUpdateError(vm);
				break;
		}

		if (Ctrl != null)
		{
			// Added only after a cache miss; adding an ID that is already cached would throw.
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
		// No page in this factory takes focus.
		return false;
	}

}
} // namespace
