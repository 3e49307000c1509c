using System;
using MVShared;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using Welvetro.MInfraIS2.Info;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Welvetro;
using Visibility = System.Windows.Visibility;

namespace BELVOLIA.Pages.PageShares
{
    /// <summary>
    /// View Model des Own PC Abschnittes.
    /// </summary>
    public class MVOwnPCShareEntry
    {
        /// <summary>
        /// <see cref="MVOwnPCShareEntry"/>.
        /// </summary>
        public MVOwnPCShareEntry()
        {
        }

        /// <summary>
        /// Zeigt an, ob eine Freigabe eine Druckerfreigabe ist.
        /// </summary>
        public bool IsPrinter
        {
            // True only for print shares; Disk and any other type give false.
            get
            {
                if (Type == OwnPCShareType.Print)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Zeigt an, ob eine Druckerfreigabe als Standarddrucker festgelegt ist.
        /// </summary>
        public bool IsPrinterDefault{get;set;}

        /// <summary>
        /// Art der Freigabe
        /// </summary>
        public OwnPCShareRights Right { get; set; }
        /// <summary>
        /// Die übergebene Rechteinformation als string.
        /// </summary>
        public string OriginalRightString { get; set; }

        /// <summary>
        /// im Falle von Access mit Max_Allowed der übergebene wert. ansonsten string.empty
        /// </summary>
        public string MaximumAllowed { get; set; }

        /// <summary>
        /// bestimmt ob in MaximumAllowed etwas gültiges steht
        /// </summary>
        public bool AllowMaximum { get; set; }

        /// <summary>
        /// Bescheibung der Freigabe.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Name der Freigabe.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Pfad der Freigabe.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Art der Freigabe
        /// </summary>
        public OwnPCShareType Type { get; set; }

        /// <summary>
        /// die übergebene Typeninformation als string
        /// </summary>
        public string OriginalTypeString { get; set; }

        /// <summary>
        /// zeigt ob der angegebene Pfad vorhanden ist.
        /// </summary>
        public bool Path_accessible { get; set; }

        /// <summary>
        /// bietet ein formatiertes string, das sowohl freien Platz als 
        /// auch die Größe des jeweiligen Pfades beinhaltet.
        /// z.B 100 GB von 200 GB
        /// </summary>
        public string FreeSpace { get; set; }

        /// <summary>
        /// Größe des jeweiligen Pfades.
        /// </summary>
        public string Size { get; set; }

        /// <summary>
        /// gibt an wie viele Nutzer auf diese Freigabe derzeit zugreifen
        /// </summary>
        public string CurrentConnectedUser { get; set; }

        /// <summary>
        /// bestimmt, ob die Freigabe aktiv ist
        /// </summary>
        public bool? IsSharingActive { get; set; }

        /// <summary>
        /// status der freigabe
        /// </summary>
        public string Availability
        {
            // Checks run in order: sharing switched off wins over path accessibility.
            get
            {
                string x = "";
                // A null IsSharingActive means unknown and falls through to the path check; only
                // an explicit false yields Unavailable.
                if (IsSharingActive != null)
                {
                    if (IsSharingActive == false)
                    {
                        x = BELVOLIA.Properties.Resources.Status_Unavailable;
                        return x;
                    }
                }
                // With sharing active or unknown, the state depends only on whether the path is
                // reachable.
                if (Path_accessible)
                {
                    x = BELVOLIA.Properties.Resources.Status_Available;
                    return x;
                }
                else
                {
                    x = BELVOLIA.Properties.Resources.Status_Inaccessible;
                }
                return x;
            }
        }

        /// <summary>
        /// Daten aus <see cref="Local_Share"/> in Properties von <see cref="MVOwnPCShareEntry"/> kopieren.
        /// </summary>
        /// <param name="ls"></param>
        internal void FillFromLocal_Share(Local_Share ls)
        {
            // Copies every field from ls; calling this with null throws on the first access.
            MaximumAllowed = ls.MaximumAllowed;
            AllowMaximum = ls.AllowMaximum;
            Description = ls.Description;
            Name = ls.Name;
            Path = ls.Path;

            // Types other than Print and Disk leave Type unchanged, so OriginalTypeString is the
            // only record of them.
            if (ls.Type == ShareType.Print)
            {
                Type = OwnPCShareType.Print;
            }
            else if (ls.Type == ShareType.Disk)
            {
                Type = OwnPCShareType.Disk;
            }
            OriginalTypeString = ls.Type.ToString();
            Path_accessible = ls.Path_accessible;
            // The result is the raw free-space text, a slash, then the raw size text, e.g. "100
            // GB" and "200 GB" give "100 GB/200 GB"; nothing is parsed or reformatted here.
            FreeSpace = ls.FreeSpace + @"/" + ls.Size;
            Size = ls.Size;
            CurrentConnectedUser = ls.CurrentConnectedUser;
            // Only these two exact access masks map to a right; any other mask leaves Right at its
            // previous or default value, and the raw value is still kept below in
            // OriginalRightString.
            if ((int)ls.Access == 0x1200A9)
            {
                Right = OwnPCShareRights.R;
            }
            else if ((int)ls.Access == 0x1301BF)
            {
                Right = OwnPCShareRights.RW;
            }
            OriginalRightString = ls.Access.ToString();
        }
    }

    #region Converter

    /// <summary>
    /// Converter, der das Grid in <see cref="PageOwnPC"/> in Abhängigkeit von IsReadOnly für die ListView 
    /// anpasst.
    /// </summary>
    internal class ConverterMultiGridHeight : IMultiValueConverter
    {
        public ConverterMultiGridHeight(){}

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter,
                            System.Globalization.CultureInfo culture)
        {
            // Expects exactly two booleans (IsReadOnly, list visibility); any other input returns
            // 0 rather than a GridLength.
            if ((values.Length != 2) || !(values[0] is Boolean) || !(values[1] is Boolean))
            { 
                return 0; 
            }

            bool isReadOnly = (bool)values[0];
            // The second value is read but does not affect the result; only isReadOnly chooses the
            // height.
            bool isListVisible = (bool)values[1];

            // Read-only mode lets the grid row take the remaining space; otherwise it sizes to its
            // content.
            if (isReadOnly)
            {
                return new GridLength(1, GridUnitType.Star);
            }
            else
            {
                return GridLength.Auto;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    #region Converter für die drei allgemeinen Tabs
    #region ConverterMountedShare2ImageState
    /// <summary>
    /// Converter für das Bild, welches den Zustand einer eingebundenen Freigabe bzw.
    /// eines freigegebenen Druckers repräsentiert.
    /// </summary>
    internal class ConverterMountedShare2ImageState : IValueConverter
    {
        public ConverterMountedShare2ImageState()
        { }
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
                                CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }


            if (value is BELVOLIA.Shared.VMDNetworkShare)
            {
                BELVOLIA.Shared.VMDNetworkShare mvf = (BELVOLIA.Shared.VMDNetworkShare)value;
                MVShared.View.Helper.ImageLoaderExt il = new MVShared.View.Helper.ImageLoaderExt();

                // Mounted share elements are decided here alone and never reach the printer checks
                // below.
                if (mvf.IsMountedShareElement)
                {
                    // A signaled and enabled mounted share needs no state image; every other
                    // mounted state shows Attention.
                    if (mvf.IsSignaled && (mvf.VisibilityState == MVShared.MView.MVNetworkDeviceVisibility.Enabled))
                    {
                        return null; //no image
                    }
                    il.Image = ImagesEnum.Attention;
                    return il.ProvideValue(null);
                }

                if (mvf.IsPrinter)
                {

                    // A default printer shows green even if it is not installed, because this
                    // check runs first.
                    if (mvf.IsPrinterDefault)
                    {
                        il.Image = ImagesEnum.Printer_Green;
                        return il.ProvideValue(null);
                    }
                }
                if (mvf.IsPrinter)
                {
                    // Non-default printers that are not installed show orange; installed
                    // non-default printers get no image.
                    if (!mvf.IsPrinterInstalled)
                    {
                        il.Image = ImagesEnum.Printer_Orange;
                        return il.ProvideValue(null);
                    }
                }
                
                return null; //no image
            }
            else
            {
                return null; //no image
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
    #endregion
    #region ConverterNetworkShare2Image
    /// <summary>
    /// Converter für das Bild, welches die mit share repräsentiert
    /// </summary>
    internal class ConverterNetworkShare2Image : IValueConverter
    {
        public ConverterNetworkShare2Image()
        { }
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
                                CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            if (value is BELVOLIA.Shared.VMDNetworkShare)
            {
                BELVOLIA.Shared.VMDNetworkShare ni = (BELVOLIA.Shared.VMDNetworkShare)value;
                MVShared.View.Helper.ImageLoaderExt il = new MVShared.View.Helper.ImageLoaderExt();

                // Anything not a printer, including mounted shares, gets the default share image.
                if (ni.IsPrinter)
                {
                    il.Image = ImagesEnum.ShareTabePrinter;
                    return il.ProvideValue(null);
                }
                il.Image = ImagesEnum.ShareTabeDefault;
                return il.ProvideValue(null);
            }
            else
            {
                return null; //no image
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
    #endregion
    #region ConverterNetworkShareSize2Visibility
    /// <summary>
    /// Converter für das Visibility der Sharegröße einer Networkshare.
    /// </summary>
    internal class ConverterNetworkShareSize2Visibility : IValueConverter
    {
        public ConverterNetworkShareSize2Visibility()
        { }
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
                                CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }

            if (value is BELVOLIA.Shared.VMDNetworkShare)
            {
                BELVOLIA.Shared.VMDNetworkShare nd = (BELVOLIA.Shared.VMDNetworkShare)value;
                // Size is shown only for shares not mounted locally and only when a size text
                // exists; null or empty text hides it.
                if ((!nd.IsLocallyMounted) && (!string.IsNullOrEmpty(nd.ShareSizeString)))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
    #endregion
    #endregion
    #endregion
}
