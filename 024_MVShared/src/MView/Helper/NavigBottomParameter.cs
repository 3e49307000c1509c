/*
 * Carries the five settings for one navigation button as plain settable properties: caption,
 * visibility, enabled, default and cancel. VMNavigBottom's SetBtn methods copy them into the
 * button's bindable wrappers.
 */
using System.Windows;

namespace MVShared.MView.Helper
{
    public class NavigBottomParameter
    {
        public string Text { get; set; }
        public Visibility Visi { get; set; }
        public bool Enabled { get; set; }
        public bool IsDefault { get; set; }
        public bool IsCancel { get; set; }

        /// <summary>
        /// The default instance has a null Text, which leaves an existing caption alone. The button
        /// is visible but disabled, and is neither default nor cancel.
        /// </summary>
        public NavigBottomParameter()
        {
            Text = null;
            Visi = Visibility.Visible;
            Enabled = false;
            IsDefault = false;
            IsCancel = false;
        }

        /// <summary>
        /// The shorter constructors chain to the five-argument one and fill each missing flag with
        /// false.
        /// </summary>
        public NavigBottomParameter(string text, Visibility visi)
            : this(text, visi, false, false, false)
        {
        }

        public NavigBottomParameter(string text, Visibility visi, bool enabled, bool isDefault)
            : this(text, visi, enabled, isDefault, false)
        {
        }

        public NavigBottomParameter(string text, Visibility visi, bool enabled, bool isDefault, bool isCancel)

        {
            Text = text;
            Visi = visi;
            Enabled = enabled;
            IsDefault = isDefault;
            IsCancel = isCancel;
        }
        
    }
}
