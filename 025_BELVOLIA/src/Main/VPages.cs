/*
 * Creates WPF pages for page IDs, passing each page the given view model. The int overload returns
 * a cached page when one exists; otherwise the typed overload builds the matching page and caches
 * it under its ID. Unknown IDs give null and are not cached.
 */
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using MVShared.View.BaseClasses;
using MVShared.View.Helper;
using MVShared.View.Interfaces;

namespace BELVOLIA.Main
{
	internal class VPages : VPageFactoryBase, IPageFactory
	{
		public Page GetPageInstance(int id, VMPageBase vm)
		{
			Page p = null;
			// On a cache hit the vm argument is ignored, so a reused page keeps the view model it
			// was first built with.
			if (_cache.TryGetValue(id, out p) && p != null)
			{
				System.Diagnostics.Debug.Assert(p != null);
				return p;
			}

			// Any int is cast to PageIDApp; values without a case fall through the switch and give
			// null.
			return GetPageInstance((BELVOLIA.Shared.View.Helper.PageIDApp)id, vm);
		}


		/// <summary>
		/// This overload does no cache lookup itself and always builds a new page for a known ID.
		/// </summary>
		public Page GetPageInstance(BELVOLIA.Shared.View.Helper.PageIDApp id, VMPageBase vm)
		{
			Page p = null;
			switch (id)
			{
				case BELVOLIA.Shared.View.Helper.PageIDApp.PageConnCnfNetw2:
					p = new BELVOLIA.Pages.PageConnCnfNetw2.VPageConnCnfNetw2(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageConnOverview:
					p = new BELVOLIA.Pages.PageConnOverview.VPageConnOverview(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageCnfConnHomeLAN:
					p = new BELVOLIA.Pages.PageCnfConnHomeLAN.VPageCnfConnHomeLAN(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageHotspotSearchConn:
					p = new BELVOLIA.Pages.PageHotspotSearchConn.VPageHotspotSearchConn(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageNetworkOverview:
					p = new BELVOLIA.Pages.PageNetworkOverview.VPageNetworkOverview(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageRouterCnfOverview:
					p = new BELVOLIA.Pages.PageRouterCnfOverview.VPageRouterCnfOverview(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageSystemDiag:
					p = new BELVOLIA.Pages.PageSystemDiag.VPageSystemDiag(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageConnTest:
					p = new BELVOLIA.Pages.PageConnTest.VPageConnTest(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageFAQ:
					p = new BELVOLIA.Pages.PageFAQ.VPageFAQ(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageInetLinks:
					p = new BELVOLIA.Pages.PageInetLinks.VPageInetLinks(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageSecure:
					p = new BELVOLIA.Pages.PageSecure.VPageSecure(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageShares:
					p = new BELVOLIA.Pages.PageShares.VPageShares(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageSettings:
					p = new BELVOLIA.Pages.PageSettings.VPageSettings(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageHelpErrorDiag:
					p = new BELVOLIA.Pages.PageHelpErrorDiag.VPageHelpErrorDiag(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageStatusCheck:
					p = new BELVOLIA.Pages.PageStatusCheck.VPageStatusCheck(vm);
					break;
				case Shared.View.Helper.PageIDApp.PageBandwidthTest:
					p = new BELVOLIA.Pages.PageBandwidthTest.VPageBandwidthTest(vm);
					break;
			}
			if (p != null)
			{
				_cache.Add((int)id, p);
			}
			return p;
		}

		/// <summary>
		/// Hides the base SetFocus with new and always returns false. Calls made through a
		/// base-class reference still reach the base method.
		/// </summary>
		public new bool SetFocus()
		{
			return false;
		}
	}
}
