/*
 * Content control used as a page layout with extra slots and switches: header, footer, header
 * description, parameters for a help command and a page management command, three visibility flags
 * and a change-window flag. All of them are dependency properties, so templates and bindings can
 * use them. The static constructor registers the properties and points the default style key at
 * this type. The instance constructor sets the starting visibilities.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MVShared.View.Helper;

namespace MVShared.View.Controls
{
    public class LayoutPage : ContentControl
    {
        /// <summary>
        /// Registered in the static constructor with UIPropertyMetadata and no default. The unset
        /// value is therefore the type default: null for the object and parameter properties,
        /// Visibility.Visible for the visibility properties and false for
        /// IsPageWithChangeWindowBtn.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty;
        public static readonly DependencyProperty FooterProperty;
        public static readonly DependencyProperty HeaderDescriptionProperty;
        public static readonly DependencyProperty CHMHelpCMDParameterProperty;
        public static readonly DependencyProperty VisibilityHelpButtonProperty;
        public static readonly DependencyProperty PageMngCMDParameterProperty;
        public static readonly DependencyProperty VisibilitySwitchToMiniNMProperty;
        public static readonly DependencyProperty VisibilityINetAvailabilityIndicatorProperty;
        public static readonly DependencyProperty IsPageWithChangeWindowBtnProperty;

        /// <summary>
        /// These are local values, which in WPF outrank style setters, so a style cannot hide the
        /// help button or show the other two. An attribute on the element in XAML is also a local
        /// value and is set after this runs, so it does replace them.
        /// </summary>
        public LayoutPage()
        {
            VisibilityINetAvailabilityIndicator = Visibility.Collapsed;
            VisibilityHelpButton = Visibility.Visible;
            VisibilitySwitchToMiniNM = Visibility.Collapsed;
        }

        static LayoutPage()
        {
            HeaderProperty = DependencyProperty.Register(
                "Header", typeof(object), typeof(LayoutPage), new UIPropertyMetadata());
            FooterProperty = DependencyProperty.Register(
                "Footer", typeof(object), typeof(LayoutPage), new UIPropertyMetadata());
            HeaderDescriptionProperty = DependencyProperty.Register(
                "HeaderDescription", typeof(object), typeof(LayoutPage), new UIPropertyMetadata());
            CHMHelpCMDParameterProperty = DependencyProperty.Register(
                "CHMHelpCMDParameter", typeof(VMCHMHelpCMDParameter), typeof(LayoutPage), new UIPropertyMetadata());
            VisibilityHelpButtonProperty = DependencyProperty.Register(
                "VisibilityHelpButton", typeof(Visibility), typeof(LayoutPage), new UIPropertyMetadata());
            PageMngCMDParameterProperty = DependencyProperty.Register(
              "PageMngCMDParameter", typeof(VMLPageMngCMDParameter), typeof(LayoutPage), new UIPropertyMetadata());
            VisibilitySwitchToMiniNMProperty = DependencyProperty.Register(
                "VisibilitySwitchToMiniNM", typeof(Visibility), typeof(LayoutPage), new UIPropertyMetadata());

            VisibilityINetAvailabilityIndicatorProperty = DependencyProperty.Register(
              "VisibilityINetAvailabilityIndicator", typeof(Visibility), typeof(LayoutPage), new UIPropertyMetadata());
            IsPageWithChangeWindowBtnProperty = DependencyProperty.Register(
              "IsPageWithChangeWindowBtn", typeof(Boolean), typeof(LayoutPage), new UIPropertyMetadata());
            // Makes WPF look up the default style and template keyed by the LayoutPage type rather
            // than the one inherited from ContentControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutPage), new FrameworkPropertyMetadata(typeof(LayoutPage)));
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }

        public object HeaderDescription
        {
            get { return GetValue(HeaderDescriptionProperty); }
            set { SetValue(HeaderDescriptionProperty, value); }
        }

        /// <summary>
        /// Typed parameter for the help command. The getter's cast matches the type the property
        /// was registered with, so SetValue already rejects values of other types.
        /// </summary>
        public VMCHMHelpCMDParameter CHMHelpCMDParameter
        {
            get { return (VMCHMHelpCMDParameter)GetValue(CHMHelpCMDParameterProperty); }
            set { this.SetValue(CHMHelpCMDParameterProperty, value); }
        }

        public Visibility VisibilityHelpButton
        {
            get { return (Visibility)this.GetValue(VisibilityHelpButtonProperty); }
            set { this.SetValue(VisibilityHelpButtonProperty, value); }
        }

        public VMLPageMngCMDParameter PageMngCMDParameter
        {
            get { return (VMLPageMngCMDParameter)GetValue(PageMngCMDParameterProperty); }
            set { this.SetValue(PageMngCMDParameterProperty, value); }
        }

        public Visibility VisibilitySwitchToMiniNM
        {
            get { return (Visibility)this.GetValue(VisibilitySwitchToMiniNMProperty); }
            set { this.SetValue(VisibilitySwitchToMiniNMProperty, value); }
        }

        public Visibility VisibilityINetAvailabilityIndicator
        {
          get { return (Visibility)this.GetValue(VisibilityINetAvailabilityIndicatorProperty); }
          set { this.SetValue(VisibilityINetAvailabilityIndicatorProperty, value); }
        }

        /// <summary>
        /// The unboxing cast never sees null, because the property's default is false.
        /// </summary>
        public bool IsPageWithChangeWindowBtn
        {
          get { return (bool)this.GetValue(IsPageWithChangeWindowBtnProperty); }
          set { this.SetValue(IsPageWithChangeWindowBtnProperty, value); }
        }
    }

}
