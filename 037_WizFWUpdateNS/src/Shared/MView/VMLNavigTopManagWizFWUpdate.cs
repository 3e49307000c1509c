/*
 * Manages the wizard's top navigation area, which holds a single VMLNavigTop page. Create
 * registers that page under PageNavigTop and activates it, and InformBackStackChange passes
 * back-stack changes on to it.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Welvetro.MSystemHlp;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using WizFWUpdateNS.NavigTop;
using WizardPages = WizFWUpdateNS.Shared.View.Helper.PageIDWizFWUpdate;

namespace WizFWUpdateNS.Shared.MView
{
	class VMLNavigTopManagWizFWUpdate: MVShared.MView.BaseClasses.VMLPageManagBase
	{
		#region Constructors and Destructors
		public VMLNavigTopManagWizFWUpdate() 
		{
		}

		#endregion

		#region Methods

		// IVMLPageManag method
		public override bool OnRealizePageView(VMLPageBase newPage)
		{
			return base.OnRealizePageView(newPage);
		}

		public override bool Create()
		{
			bool ret = false;

			ret = base.Create();
			// If base creation fails, no page is added and false is returned.
			if (!ret) return ret;

			WizFWUpdateNS.NavigTop.VMLNavigTop vmn = new VMLNavigTop();
			// The page gets this manager as _PM before AddPage, as the content page manager does
			// with its pages.
			vmn._PM = this;
			this.AddPage(vmn, (int)WizardPages.PageNavigTop);

			ret = this.SetActivePage((int)WizardPages.PageNavigTop);
			return ret;
		}

		public override void PageCalledOnInitPage(VMLPageBase page)
		{
			base.PageCalledOnInitPage(page);
		}

		/// <summary>
		/// Returns false when there is no active top page or it does not implement IVMLNavigTop.
		/// Otherwise it returns what SetStack reports.
		/// </summary>
		public override bool InformBackStackChange(VPageBackStackInfoStack pageBackStack, VMLPageBase actPage)
		{
			bool ret = false;
			VMLPageBase actTopPage = GetActivePage();
			if (actTopPage != null)
			{
				IVMLNavigTop actTopPageNav = actTopPage as IVMLNavigTop;
				if (actTopPageNav != null)  // if it realizes the interface IVMLNavigTop interface
				{
					ret = actTopPageNav.SetStack(pageBackStack, actPage);
				}
			}

			return ret;
		}

		#endregion
	}
}
