/*
 * Sets up the dialog parameters for the connection statistics start mode, with a visible button
 * bar and a result that starts as None.
 */
using System.Windows;
using DlgManagerNS.Shared.MView;

namespace DlgManagerNS
{
  public class DlgConnectionStatisticsParameter : DlgManagerParameter
  {
    public DlgConnectionStatisticsResult dlgCnfRtrWlanResult { get; set; }

    public DlgConnectionStatisticsParameter()
      : base()
    {
      this._startMode = DlgManagerStartMode.DlgConnectionStatistics;
      this._windowTitle = "Netzmanager";
      this._buttonBarVisibility = Visibility.Visible;
      this.dlgCnfRtrWlanResult = DlgConnectionStatisticsResult.None;

      // Manual sizing lets the fixed 670 by 450 size apply instead of sizing to content.
      this.SizeToContent = SizeToContent.Manual;
      this.Width = 670;
      this.Height = 450;
    }
  }
}
