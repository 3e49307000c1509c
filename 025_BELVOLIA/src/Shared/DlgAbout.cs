using System.Windows;
using System.Windows.Controls;
using BELVOLIA.Shared.Model;

namespace BELVOLIA.Shared
{
    /// <summary>The tray menu's about box: program name, installed version and maker.</summary>
    internal class DlgAbout : Window
    {
        public DlgAbout()
        {
            Title = "Info - " + AppString.GetString("appname");
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;

            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = AppString.GetString("appname"), FontWeight = FontWeights.Bold, FontSize = 16 });
            panel.Children.Add(new TextBlock { Text = "Version " + AppBaseData.GetInstallVersionString(), Margin = new Thickness(0, 8, 0, 0) });
            if (!string.IsNullOrEmpty(AppBaseData.Company))
            {
                panel.Children.Add(new TextBlock { Text = AppBaseData.Company });
            }
            var ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 80, Margin = new Thickness(0, 16, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) => Close();
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
