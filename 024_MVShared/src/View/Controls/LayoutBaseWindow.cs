/*
 * Provides a content control with four extra slots, BrandingTop, NaviLeft, NaviTop and NaviBottom,
 * beside its Content, for the default style's template to lay out. Each slot is an object-typed
 * dependency property, so text, elements or bound view models are all accepted.
 */
using System.Windows;
using System.Windows.Controls;

namespace MVShared.View.Controls
{
    public class LayoutBaseWindow : ContentControl
    {
        /// <summary>
        /// Makes WPF look up the default style keyed by LayoutBaseWindow itself, normally in
        /// Themes/Generic.xaml; without it the control would take the plain ContentControl style
        /// and show none of the slots.
        /// </summary>
        static LayoutBaseWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutBaseWindow), new FrameworkPropertyMetadata(typeof(LayoutBaseWindow)));
        }

        /// <summary>
        /// Branding Top
        /// </summary>
        public static readonly DependencyProperty BrandingTopProperty =
            DependencyProperty.Register("BrandingTop", typeof(object), typeof(LayoutBaseWindow), new UIPropertyMetadata());

        /// <summary>
        /// The wrapper only forwards to the dependency property; XAML and bindings call SetValue
        /// directly, so logic placed here would be skipped. An unset slot reads as null.
        /// </summary>
        public object BrandingTop
        {
            get { return GetValue(BrandingTopProperty); }
            set { SetValue(BrandingTopProperty, value); }
        }

        /// <summary>
        /// Navi Left
        /// </summary>
        public static readonly DependencyProperty NaviLeftProperty =
            DependencyProperty.Register("NaviLeft", typeof(object), typeof(LayoutBaseWindow), new UIPropertyMetadata());

        public object NaviLeft
        {
            get { return GetValue(NaviLeftProperty); }
            set { SetValue(NaviLeftProperty, value); }
        }

        /// <summary>
        /// Navi Top
        /// </summary>
        public static readonly DependencyProperty NaviTopProperty =
            DependencyProperty.Register("NaviTop", typeof(object), typeof(LayoutBaseWindow), new UIPropertyMetadata());

        public object NaviTop
        {
            get { return GetValue(NaviTopProperty); }
            set { SetValue(NaviTopProperty, value); }
        }

        /// <summary>
        /// Navi Bottom
        /// </summary>
        public static readonly DependencyProperty NaviBottomProperty =
            DependencyProperty.Register("NaviBottom", typeof(object), typeof(LayoutBaseWindow), new UIPropertyMetadata());

        public object NaviBottom
        {
            get { return GetValue(NaviBottomProperty); }
            set { SetValue(NaviBottomProperty, value); }
        }
    }
}
