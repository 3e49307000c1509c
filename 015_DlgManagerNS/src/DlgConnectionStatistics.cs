/*
 * Opens the connection statistics dialog. The constructor gives a fresh parameter object to a
 * DlgManager. Init and ShowDialog run that manager. Show does construct, Init, ShowDialog and
 * Cleanup in that order.
 */
using System.Windows;
using DlgManagerNS.Shared.Model;

namespace DlgManagerNS
{
  public class DlgConnectionStatistics : DlgStarterBase
  {
    DlgConnectionStatisticsParameter _parameter = null;

    #region C'tor

    public DlgConnectionStatistics(Window owner)
    {
      _parameter = new DlgConnectionStatisticsParameter();

      this._dlgManager = new DlgManagerNS.Main.DlgManager(owner, _parameter);
    }

    #endregion

    public bool Init()
    {
      return this._dlgManager.Init();
    }

    public DlgConnectionStatisticsResult ShowDialog()
    {
      _dlgManager.ShowDialog();

      // The result comes back through the same parameter object handed to the DlgManager, and it
      // stays None unless the dialog changes it.
      return _parameter.dlgCnfRtrWlanResult;
    }

    public static DlgConnectionStatisticsResult Show(Window owner)
    {
      DlgConnectionStatisticsResult result = DlgConnectionStatisticsResult.None;
      DlgConnectionStatistics dlgStarter = new DlgConnectionStatistics(owner);

      dlgStarter.Init();

      result = dlgStarter.ShowDialog();

      dlgStarter.Cleanup();

      return result;
    }
  }
}
