/*
 * Builds and caches the top navigation page and exposes the main logical part's page stack. The
 * factory first looks a page up in its cache by numeric ID and creates it only on a miss. VMMain
 * returns the page IDs held by its logical part.
 */
using System;
using BELVOLIA.Shared.View.Helper;
using System.Windows.Controls;
using MVShared.View.Helper;
using MVShared.View.BaseClasses;
using MVShared.View.Interfaces;
using MVShared.MView.BaseClasses;
using MVShared.View.Controls;

namespace BELVOLIA.Main
{
  internal class VNavigTopFact : VPageFactoryBase, IPageFactory
  {
    #region Construct

    public VNavigTopFact()
    {
    }

    #endregion



    #region Methods
    /// <summary>
    /// The int overload serves cached pages and otherwise casts the ID and delegates to the typed
    /// overload, which creates and caches the page.
    /// </summary>
    public Page GetPageInstance(int id, VMPageBase vm)
    {
      Page page = null;

      // A cached null entry is not returned; the call falls through to creation.
      if (_cache.TryGetValue(id, out page))
      {
        if (page != null)
          return page;             // take a page out of the cache
      }

      return GetPageInstance((PageIDApp)id, vm);
    }

    public Page GetPageInstance(PageIDApp id, VMPageBase vm)
    {
      Page page = null;


      switch (id)
      {
        case PageIDApp.NavigTop:
          {
            page = new VNavigTop();
            page.DataContext = vm;
            break;
          }
      }

      // Only created pages are cached, so any ID other than NavigTop returns null on every call.
      if (page != null)
        _cache.Add((int)id, page);

      return page;
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public Boolean SetFocus()
    {
      return false;
    }

    #endregion
  }



  public class VMMain : VMMainBase
  {
    #region Construct

    public VMMain()
    {
    }

    #endregion



    #region Methods
    internal PageIDApp[] GetPageStackPageIDs()
    {
      // A _vmlMain that is null or of another type yields null here, so the method returns null.
      VMLMain vmlMain = _vmlMain as VMLMain;

      if (vmlMain != null)
        return vmlMain.GetPageStackPageIDs();

      return null;
    }
    #endregion
  }
}
