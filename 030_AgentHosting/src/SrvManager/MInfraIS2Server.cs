/*
 * Keeps one process-wide SrvManag, created on first read. Assigning null logs a message, disposes
 * the current instance and clears it, so the next read builds a fresh one.
 */
namespace SrvManager
{
  using Welvetro.MSystemHlp;

  public static class MInfraIS2Server
  {
    private static SrvManag instance;

    public static SrvManag SrvManag
    {
      get
      {
        if (instance == null)
        {
          // Lazy creation means the getter hands back a new instance whenever none is stored.
          instance = new SrvManag();
        }
        return instance;
      }
      set
      {
        if (value != null)
        {
          instance = value;
        }
        else
        {
          OutputHelper.WriteLine("Unable to set SrvManager MInfraIS2Server to Null Value");
          if (instance != null)
          {
            // The old instance is disposed before the field is cleared.
            instance.Dispose();
          }
          instance = value;
        }
      }
    }
  }
}
