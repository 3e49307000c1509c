/*
 * Wraps a VMainBase window held in _vMain and forwards initialization, display, visibility checks
 * and hiding to it. Each member answers false or null while _vMain is unset. Nothing here assigns
 * _vMain, so a derived class sets it. VMainBase.Init binds the view model, so Init comes before
 * ShowDialog or Show.
 */
using System;
using MVShared.View.BaseClasses;
using System.Windows;
using MVShared.MView.Helper;

namespace MVShared.MView.Helper.BaseClasses
{
	public class MainStarterBase
	{
		protected VMainBase _vMain;

		public WizResultContainer ResultContainer
		{
			get
			{
				if(_vMain != null)
				{
					return _vMain.ResultContainer;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns false without touching the window when _vMain is unset; otherwise it hands
		/// ownership to HelperWindow.SetWndOwnerSafe and reports true once that call returns.
		/// </summary>
		protected bool SetOwner(Window window)
		{
			bool bRetVal = false;
			if (_vMain != null)
			{
				HelperWindow.SetWndOwnerSafe(_vMain, window);
				bRetVal = true;
			}
			return bRetVal;
		}

		public virtual bool Init()
		{
			bool retVal = false;
			if (_vMain != null)
			{
				retVal = _vMain.Init();
			}
			return retVal;
		}

		public virtual bool ShowDialog(WindowStartupLocation windowStartupLocation)
		{
			bool retVal = false;
			if (_vMain != null)
			{
				_vMain.WindowStartupLocation = windowStartupLocation;
				// Any exception from preparing the owner or from the modal loop is swallowed.
				// False therefore means either no window or a failure, and true means the dialog
				// ran and closed.
				try
				{
					HelperWindow.MakeSureWindowIsUsableAsOwner(_vMain.Owner);
					HelperWindow.SetStartupLocationDependingOnOwner(_vMain, _vMain.Owner);
	
					_vMain.ShowDialog();

					retVal = true;
				}
				catch (System.Exception)
				{
				}
			}
			return retVal;
		}

		public virtual bool ShowDialog()
		{
			return ShowDialog(WindowStartupLocation.CenterOwner);
		}

		public virtual bool Show(WindowStartupLocation startuplocation, double top, double left)
		{
			bool retVal = false;
			if (_vMain != null)
			{
				_vMain.WindowStartupLocation = startuplocation;
				// Top and Left are applied only for Manual placement; with any other startup
				// location the passed coordinates are ignored.
				if (_vMain.WindowStartupLocation == WindowStartupLocation.Manual)
				{
					_vMain.Top = top;
					_vMain.Left = left;
				}
        try
        {
          _vMain.Show();
          retVal = true;
        }
        catch (System.Exception)
        {
        }
			}
			return retVal;
		}

		public virtual bool IsVisible()
		{
			if (_vMain == null)
			{
				return false;
			}
			return _vMain.IsVisible;
		}

		public virtual bool Hide()
		{
			if (_vMain == null)
			{
				return false;
			}

			_vMain.Hide();

			return true;
		}

	}
}
