/*
 * Window settings a dialog manager is started with: start mode, title, button bar visibility,
 * size, minimum size, topmost and taskbar flags. Subclasses overwrite these defaults in their
 * constructors.
 */
using System;
using System.Windows;
using MVShared.MView.BaseClasses;

namespace DlgManagerNS.Shared.MView
{
  public class DlgManagerParameter : ParameterBase
  {
    public Visibility _buttonBarVisibility = Visibility.Visible;
    public DlgManagerStartMode _startMode = DlgManagerStartMode.New;

    public String _windowTitle = "";

    public DlgManagerParameter()
    {
      // Null sizes leave width, height and minimums unset by default.
      Width = null;
      Height = null;
      SizeToContent = SizeToContent.Manual;
      MinWidth = null;
      MinHeight = null;

      Topmost = false;
      ShowInTaskbar = true;
    }

    public Nullable<double> Width { get; set; }

    public Nullable<double> Height { get; set; }

    public SizeToContent SizeToContent { get; set; }

    public Nullable<double> MinWidth { get; set; }

    public Nullable<double> MinHeight { get; set; }

    public bool Topmost { get; set; }

    public bool ShowInTaskbar { get; set; }
  }
}
