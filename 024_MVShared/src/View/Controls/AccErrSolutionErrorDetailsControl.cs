/*
 * Supplies a templated control for error-detail pictures, a holder for its data, and three binding
 * converters. The holder keeps three image slots and two connecting line slots, each with an image
 * kind and an overlay state. The overlay-state converter and the image converter each set an image
 * enum on a new ImageLoaderExt per call and return its ProvideValue result. The margin converter
 * turns the same image kind into a uniform Thickness. All three ConvertBack methods throw, so
 * bindings that use these converters must be one-way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MVShared.View.Helper;

namespace MVShared.View.Controls
{
    public class AccErrSolutionErrorDetailsControl:Control
    {
        /// <summary>
        /// Makes WPF look up the default style keyed by this type, so the control's look comes from
        /// a theme resource.
        /// </summary>
        static AccErrSolutionErrorDetailsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AccErrSolutionErrorDetailsControl),
                new FrameworkPropertyMetadata(typeof(AccErrSolutionErrorDetailsControl)));
        }
    }
    
    /// <summary>
    /// Plain auto-properties on a DependencyObject, not dependency properties, so changing one
    /// after binding raises no change notification from this class.
    /// </summary>
    public class VMDAccErrSolutionErrorDetailsControl : DependencyObject
    {
        /// <summary>
        /// Overlay states for the three image slots and the two lines between them. They have the
        /// type that ConverterSolutionErrorDetailsOverlayStateEnum2Image converts.
        /// </summary>
        public SolutionErrorDetailsOverlayState Image0State { get; set; }
        public SolutionErrorDetailsOverlayState Image1State { get; set; }
        public SolutionErrorDetailsOverlayState Image2State { get; set; }
        public SolutionErrorDetailsOverlayState LineImage0to_LineImage1State { get; set; }
        public SolutionErrorDetailsOverlayState LineImage1to_LineImage2State { get; set; }

        /// <summary>
        /// Image kinds for the same five slots, of the type read by the image converter and the
        /// margin converter.
        /// </summary>
        public SolutionErrorDetailsImage Image0 { get; set; }
        public SolutionErrorDetailsImage Image1 { get; set; }
        public SolutionErrorDetailsImage Image2 { get; set; }
        public SolutionErrorDetailsImage LineImage0to_LineImage1 { get; set; }
        public SolutionErrorDetailsImage LineImage1to_LineImage2 { get; set; }
    }

	public class ConverterSolutionErrorDetailsOverlayStateEnum2Image : System.Windows.Data.IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Null, or a value of any other type, returns null. Nothing, or any value without a case,
		/// leaves Image unset before ProvideValue is called.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return null;

			if (value is SolutionErrorDetailsOverlayState)
			{
				SolutionErrorDetailsOverlayState img = (SolutionErrorDetailsOverlayState)value;

				// A new loader is created per call, so conversions share no state.
				ImageLoaderExt imageExt = new ImageLoaderExt();

				switch (img)
				{
					// X, OK and Attention each get one overlay picture; Nothing falls through to
					// the shared break.
					case SolutionErrorDetailsOverlayState.X:
						imageExt.Image = ImagesEnum.CloseSym_95_14_RED;
						break;
					case SolutionErrorDetailsOverlayState.OK:
						imageExt.Image = ImagesEnum.GruenerHaken1_97;
						break;
					case SolutionErrorDetailsOverlayState.Attention:
						imageExt.Image = ImagesEnum.Hinweis_82a;
						break;
					case SolutionErrorDetailsOverlayState.Nothing:
					default:
						break;
				}

				return imageExt.ProvideValue(null);
			}
			else
				return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
		#endregion

	}


	public class ConverterSolutionErrorDetailsImageEnum2Image : System.Windows.Data.IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Same pattern as the overlay converter, over SolutionErrorDetailsImage. X shares the
		/// Nothing branch, so XMiddle is the only X kind with its own picture here.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			    return null;

			if (value is SolutionErrorDetailsImage)
			{
				SolutionErrorDetailsImage img = (SolutionErrorDetailsImage)value;

				ImageLoaderExt imageExt = new ImageLoaderExt();

				switch (img)
				{
					// XMiddle maps to CloseSym2_95_RED, a different enum member from the
					// CloseSym_95_14_RED used for the X overlay state.
					case SolutionErrorDetailsImage.XMiddle:
						imageExt.Image = ImagesEnum.CloseSym2_95_RED;
						break;
					case SolutionErrorDetailsImage.LANRouter:
						imageExt.Image = ImagesEnum.ModemRouter_14;
						break;
					case SolutionErrorDetailsImage.WLANRouter:
						imageExt.Image = ImagesEnum.WLANRouter_17;
						break;
					case SolutionErrorDetailsImage.Attention:
						imageExt.Image = ImagesEnum.Achtung_91;
						break;
					case SolutionErrorDetailsImage.OwnPC:
						imageExt.Image = ImagesEnum.Eigener_Computer_12a;
						break;
					case SolutionErrorDetailsImage.LAN:
						imageExt.Image = ImagesEnum.Verbunden_30a;
						break;
					case SolutionErrorDetailsImage.WLAN:
						imageExt.Image = ImagesEnum.WLANVerbindung_18;
						break;
					// KachelHoriLine and KachelHoriWLANLine map to distinct images, kachel_hor and
					// kachel_wlan_hor.
					case SolutionErrorDetailsImage.KachelHoriLine:
						imageExt.Image = ImagesEnum.kachel_hor;
						break;

                    case SolutionErrorDetailsImage.KachelHoriWLANLine:
                        imageExt.Image = ImagesEnum.kachel_wlan_hor;
                        break;

                    case SolutionErrorDetailsImage.RAS_Verbindung:
                        imageExt.Image = ImagesEnum.Einwahlverb_16;
                        break;
                    case SolutionErrorDetailsImage.Weltkugel:
                        imageExt.Image = ImagesEnum.Internet_13;
                        break;
				
					case SolutionErrorDetailsImage.Nothing:
					case SolutionErrorDetailsImage.X:
					default:
						break;
				}

				return imageExt.ProvideValue(null);
			}
			else
				return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
		#endregion

	}

    /// <summary>
    /// Gives each image kind a uniform margin on all four sides. For example, XMiddle gives 18,
    /// OwnPC gives 5 and the horizontal tile kinds give 0. A kind with no case keeps Thickness(0).
    /// </summary>
    public class ConverterAddMargin2Image : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            SolutionErrorDetailsImage img = (SolutionErrorDetailsImage)value;

            Thickness th=new Thickness(0);

            if (value is SolutionErrorDetailsImage)
            {
                switch (img)
                {
                    case SolutionErrorDetailsImage.Nothing:
                        th = new Thickness(0);
                        break;
                    case SolutionErrorDetailsImage.X:
                        th = new Thickness(15);
                        break;
                    case SolutionErrorDetailsImage.XMiddle:
                        th = new Thickness(18);
                        break;
                    case SolutionErrorDetailsImage.Attention:
                        th = new Thickness(12);
                        break;
                    case SolutionErrorDetailsImage.KachelHoriLine:
                        th = new Thickness(0);
                        break;

                    case SolutionErrorDetailsImage.KachelHoriWLANLine:
                        th = new Thickness(0);
                        break;

                    case SolutionErrorDetailsImage.LANRouter:
                        th = new Thickness(12);
                        break;
                    case SolutionErrorDetailsImage.WLANRouter:
                        th = new Thickness(12);
                        break;
                    case SolutionErrorDetailsImage.OwnPC:
                        th = new Thickness(5);
                        break;
                    case SolutionErrorDetailsImage.LAN:
                        th = new Thickness(15);
                        break;
                    case SolutionErrorDetailsImage.WLAN:
                        th = new Thickness(15);
                        break;


                    case SolutionErrorDetailsImage.RAS_Verbindung:
                        th = new Thickness(10);
                        break;
                    case SolutionErrorDetailsImage.Weltkugel:
                        th = new Thickness(10);
                        break;

                }

                // The Thickness is returned boxed, ready for a Margin or another Thickness target.
                return th;
            }
            else
                return null;
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
      
}
