using MVShared.MView.Helper;

namespace MVShared.View.Helper
{
  /// <summary>
  /// Holds no state or behaviour yet; only its constructor exists.
  /// </summary>
  public class Buffer2ViewListMerger
  {
    public Buffer2ViewListMerger()
    { 
    }
  }
}
