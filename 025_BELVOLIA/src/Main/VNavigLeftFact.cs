using System;
using System.Linq;
using MVShared.MView.BaseClasses;
using MVShared.View.BaseClasses;
using MVShared.View.Helper;
using System.Windows.Controls;
using BELVOLIA.NavigLeft;
using BELVOLIA.Shared.View.Helper;
using MVShared.View.Interfaces;


namespace BELVOLIA.Main
{
  /// <summary>
  /// VIEW PART: factory class
  /// Delivers the page of the left navigation. Use IPageFactory
  /// </summary>
  internal class VNavigLeftFact : VPageFactoryBase, IPageFactory
  {
    #region Construct

    public VNavigLeftFact()
    {
    }

    #endregion



    #region Methods
    /// <summary>
    /// Deliver the actual wanted page instance
    /// </summary>
    /// <param name="id">ID from page</param>
    /// <param name="vm">ViewModel part for thats page</param>
    /// <returns>GetPageInstance</returns>
    public Page GetPageInstance(int id, VMPageBase vm)
    {
      Page page = null;

      if (_cache.TryGetValue(id, out page))
      {
        if (page != null)
          return page;             // take a page out of the cache
      }

      // Uncached ids are cast to the app enum and built by the typed overload.
      return GetPageInstance((BELVOLIA.Shared.View.Helper.PageIDApp)id, vm);
    }

    /// <summary>
    /// Deliver the actual wanted page instance
    /// </summary>
    /// <param name="id">PageIDApp</param>
    /// <param name="vm">ViewModel part for thats page</param>
    /// <returns>GetPageInstance</returns>
    public Page GetPageInstance(BELVOLIA.Shared.View.Helper.PageIDApp id, VMPageBase vm)
    {
      Page page = null;


      switch (id)
      {
        case BELVOLIA.Shared.View.Helper.PageIDApp.NavigLeft:
          {
            page = new VNavigLeft();
            page.DataContext = vm;
            break;
          }
      }

      // A null page is never cached, and a cached id is never passed to Add again, because the int
      // overload returns it first.
      if (page != null)
        _cache.Add((int)id, page);


      return page;
    }

    #endregion

    /// <summary>
    /// Every path returns false, so this factory never reports that it took focus.
    /// </summary>
    public Boolean SetFocus()
    {
      Page page = null;

      if (_cache.TryGetValue((int)PageIDApp.NavigLeft, out page))
      {
        if ((page != null) && (page is VNavigLeft))
        {
          return false;
        }
        else return false;
      }
      return false;
    }
  }
}
