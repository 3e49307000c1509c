using System.Collections.Generic;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Interfaces;

namespace MVShared.View.Helper
{
  /// <summary>
  /// Brings a view list in line with a freshly built buffer list without replacing the rows that
  /// stand for the same object, so selection and scroll position stay.
  /// </summary>
  public class Buffer2ViewListMerger
  {
    public Buffer2ViewListMerger()
    { 
    }

    /// <summary>
    /// Rows of the view whose object is no longer in the buffer are removed, rows whose shown
    /// values changed get the new data, and new objects are added. Rows are matched with
    /// IVMDEquals.VMDEquals (else Equals) and compared with VMDViewRelevantEquals. True when the
    /// view changed.
    /// </summary>
    public static bool MergeBufferList2ViewList<T>(List<T> buffer, CustomObservableCollection<MViewType<T>> view) where T : class
    {
      bool changed = false;
      for (int i = view.Count - 1; i >= 0; i--)
      {
        if (FindMatch(buffer, view[i].Value) == null)
        {
          view.RemoveAt(i);
          changed = true;
        }
      }
      foreach (T item in buffer)
      {
        MViewType<T> row = null;
        foreach (MViewType<T> each in view)
        {
          if (IsSameObject(each.Value, item))
          {
            row = each;
            break;
          }
        }
        if (row == null)
        {
          view.Add(new MViewType<T>(item));
          changed = true;
        }
        else if (!IsViewRelevantEqual(row.Value, item))
        {
          row.Value = item;
          changed = true;
        }
      }
      return changed;
    }

    private static T FindMatch<T>(List<T> buffer, T value) where T : class
    {
      foreach (T item in buffer)
      {
        if (IsSameObject(value, item))
        {
          return item;
        }
      }
      return null;
    }

    private static bool IsSameObject(object a, object b)
    {
      IVMDEquals ea = a as IVMDEquals;
      IVMDEquals eb = b as IVMDEquals;
      if (ea != null && eb != null)
      {
        return ea.VMDEquals(eb);
      }
      return object.Equals(a, b);
    }

    private static bool IsViewRelevantEqual(object a, object b)
    {
      IVMDEquals ea = a as IVMDEquals;
      IVMDEquals eb = b as IVMDEquals;
      if (ea != null && eb != null)
      {
        return ea.VMDViewRelevantEquals(eb);
      }
      return object.Equals(a, b);
    }
  }

}
