using System;
using System.Drawing;
using System.Windows.Forms;

namespace MWindowsFormsHlp.Systray
{
    /// <summary>
    /// The program's icon in the notification area (Windows Forms NotifyIcon): a traffic light
    /// for the internet state (green, yellow, red), the tooltip text, balloon tips, the clicks
    /// and the context menu (open, new connection, connection test, settings, about, exit).
    /// </summary>
    public class ELBERENNotifyIcon : IDisposable
    {
        private const int MaxTextLength = 63;

        private readonly NotifyIcon _notifyIcon = new NotifyIcon();
        private Icon _currentIcon;

        public event EventHandler ContextMenuOpenClicked;
        public event EventHandler ContextMenuNewConnectionClicked;
        public event EventHandler ContextMenuStartWizAccClicked;
        public event EventHandler ContextMenuSettingsClicked;
        public event EventHandler ContextMenuAboutBoxClicked;
        public event EventHandler ContextMenuExitClicked;
        public event EventHandler MouseLeftClick;
        public event EventHandler MouseLeftDoubleClick;

        public ELBERENNotifyIcon()
        {
            _notifyIcon.MouseClick += (s, e) => { if (e.Button == MouseButtons.Left) Raise(MouseLeftClick); };
            _notifyIcon.MouseDoubleClick += (s, e) => { if (e.Button == MouseButtons.Left) Raise(MouseLeftDoubleClick); };
            ShowAmpelGelbIcon();
            _notifyIcon.Visible = true;
        }

        /// <summary>Tooltip text (Windows allows 63 characters; longer texts are cut).</summary>
        public string Text
        {
            get { return _notifyIcon.Text; }
            set
            {
                string text = value ?? string.Empty;
                _notifyIcon.Text = text.Length > MaxTextLength ? text.Substring(0, MaxTextLength) : text;
            }
        }

        public void InitializeContextMenu()
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add("Netzmanager öffnen", null, (s, e) => Raise(ContextMenuOpenClicked));
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Neue Verbindung einrichten ...", null, (s, e) => Raise(ContextMenuNewConnectionClicked));
            menu.Items.Add("Verbindungstest ...", null, (s, e) => Raise(ContextMenuStartWizAccClicked));
            menu.Items.Add("Einstellungen", null, (s, e) => Raise(ContextMenuSettingsClicked));
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Info ...", null, (s, e) => Raise(ContextMenuAboutBoxClicked));
            menu.Items.Add("Beenden", null, (s, e) => Raise(ContextMenuExitClicked));
            _notifyIcon.ContextMenuStrip = menu;
        }

        public void ShowAmpelGruenIcon() { SetIcon(Color.LimeGreen); }
        public void ShowAmpelGelbIcon() { SetIcon(Color.Gold); }
        public void ShowAmpelRedIcon() { SetIcon(Color.Red); }

        /// <summary>Shows a balloon tip for timeout seconds.</summary>
        public void ShowBalloonTip(int timeout, string title, string text, ELBERENToolTipIcon icon)
        {
            ToolTipIcon tipIcon = icon == ELBERENToolTipIcon.Info ? ToolTipIcon.Info
                : icon == ELBERENToolTipIcon.Warning ? ToolTipIcon.Warning
                : icon == ELBERENToolTipIcon.Error ? ToolTipIcon.Error : ToolTipIcon.None;
            _notifyIcon.ShowBalloonTip(timeout * 1000, title ?? string.Empty, string.IsNullOrEmpty(text) ? " " : text, tipIcon);
        }

        private void SetIcon(Color color)
        {
            Icon old = _currentIcon;
            using (var bitmap = new Bitmap(16, 16))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (var brush = new SolidBrush(color))
                {
                    g.Clear(Color.Transparent);
                    g.FillEllipse(brush, 2, 2, 12, 12);
                    g.DrawEllipse(Pens.Black, 2, 2, 12, 12);
                }
                _currentIcon = Icon.FromHandle(bitmap.GetHicon());
            }
            _notifyIcon.Icon = _currentIcon;
            if (old != null) old.Dispose();
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            _notifyIcon.Visible = false;
            if (_notifyIcon.ContextMenuStrip != null) _notifyIcon.ContextMenuStrip.Dispose();
            _notifyIcon.Dispose();
            if (_currentIcon != null) _currentIcon.Dispose();
        }
    }
}
