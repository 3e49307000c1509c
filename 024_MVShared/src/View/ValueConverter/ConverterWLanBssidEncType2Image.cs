/*
 * Turns encryption details into a flat WLanBssidFlatEncType and then into a lock image for
 * bindings. Two static mappers feed the flat type. One starts from a native Dot11CipherAlgorithm
 * and the other from a WL802Dot11EcryptType. Convert then maps the flat value to an ImagesEnum and
 * loads it through ImageLoaderExt. The same flat type drives ConverterWLanBssidEncType2Text, so
 * the image and text for one entry stay consistent.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView;
using MVShared.View.Helper;
using MCommon.Helper;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.WLAN;

namespace MVShared.View.ValueConverter
{
    public class ConverterWLanBssidEncType2Image : IValueConverter
    {
        public static WlanHelper.WLanBssidFlatEncType ConvertDot11CipherAlgorithm2FlatEncType( Dot11CipherAlgorithm dot11CipherAlgorithm)
        { // of WLAN native API, DOT11_CIPHER_ALGORITHM
            WlanHelper.WLanBssidFlatEncType enc_type = WlanHelper.WLanBssidFlatEncType.None;

            // Every value with the top bit set, 0x80000000 and above, becomes NoSupportedByCard
            // before the switch is reached.
            if ((uint)dot11CipherAlgorithm >= 0x80000000u && (uint)dot11CipherAlgorithm <= uint.MaxValue) {
                enc_type = WlanHelper.WLanBssidFlatEncType.NoSupportedByCard;
                return enc_type;
            }
            // Cipher values not listed fall to default and become None, unlike the other mapper,
            // whose default is NoSupportedByCard.
            switch (dot11CipherAlgorithm)
            {
                case Dot11CipherAlgorithm.None:
                    enc_type = WlanHelper.WLanBssidFlatEncType.None;
                    break;
                // The three WEP key variants collapse into one WEP value.
                case Dot11CipherAlgorithm.WEP40:
                case Dot11CipherAlgorithm.WEP104:
                case Dot11CipherAlgorithm.WEP:
                    enc_type = WlanHelper.WLanBssidFlatEncType.WEP;
                    break;
                case Dot11CipherAlgorithm.TKIP:
                case Dot11CipherAlgorithm.WPA_Use_Group:
                    enc_type = WlanHelper.WLanBssidFlatEncType.WPA;
                    break;
                // CCMP is the only native cipher here mapped to WPA2.
                case Dot11CipherAlgorithm.CCMP: // Strong encryption

                    enc_type = WlanHelper.WLanBssidFlatEncType.WPA2;
                    break;
                default:
                    enc_type = WlanHelper.WLanBssidFlatEncType.None;
                    break;
            }

            return enc_type;
        }

        /// <summary>
        /// Maps the infrastructure encryption enum to the flat type. Here unknown and unlisted
        /// values count as NoSupportedByCard rather than None.
        /// </summary>
        public static WlanHelper.WLanBssidFlatEncType ConvertCMIOB_WLanBssidEncryptType2WLANBssidEncType(WL802Dot11EcryptType encryptType)
        {
            WlanHelper.WLanBssidFlatEncType enc_type;
            switch (encryptType)
            {
                case WL802Dot11EcryptType.Unknown:
                case WL802Dot11EcryptType.other_akm:
                    enc_type = WlanHelper.WLanBssidFlatEncType.NoSupportedByCard;
                    break;
                case WL802Dot11EcryptType.none:
                    enc_type = WlanHelper.WLanBssidFlatEncType.None;
                    break;
                case WL802Dot11EcryptType.wep104:
                case WL802Dot11EcryptType.wep40:
                case WL802Dot11EcryptType.other_wep:
                    enc_type = WlanHelper.WLanBssidFlatEncType.WEP;
                    break;
                // other_personal is grouped with tkip, so it shows as WPA.
                case WL802Dot11EcryptType.other_personal:
                case WL802Dot11EcryptType.tkip:
                    enc_type = WlanHelper.WLanBssidFlatEncType.WPA;
                    break;
                // aes_ccm and the four cckm variants all map to WPA2.
                case WL802Dot11EcryptType.aes_ccm:
                case WL802Dot11EcryptType.cckm1:
                case WL802Dot11EcryptType.cckm2:
                case WL802Dot11EcryptType.cckm5:
                case WL802Dot11EcryptType.cckm11:
                    enc_type = WlanHelper.WLanBssidFlatEncType.WPA2;
                    break;
                default:
                    enc_type = WlanHelper.WLanBssidFlatEncType.NoSupportedByCard;
                    break;
                
            }
            return enc_type;
        }

        /// <summary>
        /// Any value that is not a WLanBssidFlatEncType yields null, as does a null value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is WlanHelper.WLanBssidFlatEncType)
            {
                WlanHelper.WLanBssidFlatEncType encType = (WlanHelper.WLanBssidFlatEncType)value;
                ImageLoaderExt imageExt = new ImageLoaderExt();
                // Unknown and NoSupportedByCard both get ImagesEnum.None, so those entries show no
                // lock image.
                switch (encType)
                {
                    case WlanHelper.WLanBssidFlatEncType.Unknown:
                        imageExt.Image = ImagesEnum.None;
                        break;
                    case WlanHelper.WLanBssidFlatEncType.None: // keine
                        imageExt.Image = ImagesEnum.KeineVerschl_34;
                        break;
                    case WlanHelper.WLanBssidFlatEncType.WEP:
                        imageExt.Image = ImagesEnum.VerschlWEP_33;
                        break;
                    // WPA and WPA2 share one image; only the text converter distinguishes them.
                    case WlanHelper.WLanBssidFlatEncType.WPA:
                    case WlanHelper.WLanBssidFlatEncType.WPA2:
                        imageExt.Image = ImagesEnum.VerschlWPA_32;
                        break;
                    case WlanHelper.WLanBssidFlatEncType.NoSupportedByCard:
                        imageExt.Image = ImagesEnum.None;
                        break;
                    default:
                        imageExt.Image = ImagesEnum.None;
                        break;
                }

                // Using this to pick up the cached image
                return imageExt.ProvideValue(null);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
       
    }
}
