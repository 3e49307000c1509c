/*
 * View model for the dialog's main window, holding bindable title, button bar visibility, topmost
 * and taskbar values.
 */
using System;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using System.Windows;

namespace DlgManagerNS.Main
{
  public class VMDlgManagerMain : VMMainBase
  {
    public MViewType<String> WindowTitle { get; set; }
    public MViewType<Visibility> ButtonBarVisibility { get; set; }
    public MViewType<Boolean> Topmost { get; set; }
    public MViewType<Boolean> ShowInTaskbar { get; set; }

    public VMDlgManagerMain()
    {
      // These defaults match those of DlgManagerParameter: empty title, visible button bar, not
      // topmost, shown in the taskbar.
      WindowTitle = new MViewType<string>("");
      ButtonBarVisibility = new MViewType<Visibility>(Visibility.Visible);

      Topmost = new MViewType<Boolean>(false);
      ShowInTaskbar = new MViewType<bool>(true);
    }

  }
}
