/*
 * Translates router model identifiers in two steps: GetTR64RouterType4RInfoRouterType folds the
 * many InfoRouterType variants onto a smaller TR64RouterType set, and GetImagesEnum4TR64RouterType
 * picks the image for that type. The two can be chained, e.g. FritzBox7490_VDSL_USB gives
 * Router_504v and then Router_32_503v. Both are plain switches with a None default, so unlisted
 * input never throws and yields None. A new model needs a case in the first method and, if it
 * brings a new type, one in the second.
 */
using Welvetro.MInfraIS2.Info;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Stateless; both methods are static and keep nothing between calls.
    /// </summary>
    public class TR64RouterTypeHelper
    {
        /// <summary>
        /// Variants of one model (WPS, USB, DualVoice, Phone) share a single result, so the mapping
        /// is many-to-one and the variant cannot be recovered from the output.
        /// </summary>
        public static TR64RouterType GetTR64RouterType4RInfoRouterType(InfoRouterType routerType)
        {
            // Returned for every value without a case, and for FritzBoxUnknown6360, whose case
            // breaks without assigning.
            TR64RouterType trouter = TR64RouterType.None;

            switch (routerType)
            {
                // WAN variants, with or without phone and DualVoice features, all map to the
                // generic Router type.
                case InfoRouterType.FritzBoxWAN:
                        trouter = TR64RouterType.Router;
                    break;
                case InfoRouterType.FritzBoxWANDualVoice:
                        trouter = TR64RouterType.Router;
                    break;
                case InfoRouterType.FritzBoxWANPhone:
                        trouter = TR64RouterType.Router;
                    break;
                case InfoRouterType.FritzBoxWANPhoneDualVoice:
                        trouter = TR64RouterType.Router;
                    break;

                // The Unknown 700, 701 and 900 values map to the numbered type with the same
                // suffix; the DualVoice 900 variant shares Router_900v.
                case InfoRouterType.FritzBoxUnknown700:
                        trouter = TR64RouterType.Router_700v;
                    break;
                case InfoRouterType.FritzBoxUnknown701:
                        trouter = TR64RouterType.Router_701v;
                    break;
                case InfoRouterType.FritzBoxUnknown900:
                        trouter = TR64RouterType.Router_900v;
                    break;
                case InfoRouterType.FritzBoxUnknown900DualVoice:
                        trouter = TR64RouterType.Router_900v;
                    break;

                // Cable variants mirror the WAN group: the plain ones give Router, and the Unknown
                // ones further down give the numbered types.
                case InfoRouterType.FritzBoxWANCable:
                        trouter = TR64RouterType.Router;
                    break;
                case InfoRouterType.FritzBoxWANCablePhone:
                        trouter = TR64RouterType.Router;
                    break;
                case InfoRouterType.FritzBoxWANCableDualVoice:
                        trouter = TR64RouterType.Router;
                    break;

                case InfoRouterType.FritzBoxWANCableUnknown700:
                        trouter = TR64RouterType.Router_700v;
                    break;
                case InfoRouterType.FritzBoxWANCableUnknown701:
                        trouter = TR64RouterType.Router_701v;
                    break;
                case InfoRouterType.FritzBoxWANCableUnknown900:
                        trouter = TR64RouterType.Router_900v;
                    break;
                case InfoRouterType.FritzBoxWANCableUnknown900DualVoice:
                        trouter = TR64RouterType.Router_900v;
                    break;

                // These 6360 502v variants with WLAN give Router_502v; the ones without WLAN are
                // listed near the end of the switch and give the same type.
                case InfoRouterType.FritzBox6360_502v_WLAN:
                    trouter = TR64RouterType.Router_502v;
                    break;
                case InfoRouterType.FritzBox6360_502v_WLAN_USB:
                    trouter = TR64RouterType.Router_502v;
                    break;
                case InfoRouterType.FritzBox6360_502v_WLAN_USB_WPS:
                    trouter = TR64RouterType.Router_502v;
                    break;
                case InfoRouterType.FritzBox6360_720v:
                    trouter = TR64RouterType.Router_720v;
                    break;
                // Listed but left unassigned, so this value returns None like an unlisted one.
                case InfoRouterType.FritzBoxUnknown6360:
                    break;
                case InfoRouterType.FritzBoxWANCableUnknown920:
                        trouter = TR64RouterType.Router_920v;
                    break;
                // The Unknown and WPS variants of 7390 share a type per suffix: 303v gives
                // Router_303v and 503v gives Router_503v.
                case InfoRouterType.FritzBoxUnknown7390_303v:
                        trouter = TR64RouterType.Router_303v;
                    break;
                case InfoRouterType.FritzBox7390_303v_WPS:
                        trouter = TR64RouterType.Router_303v;
                    break;
                case InfoRouterType.FritzBoxUnknown7390_503v:
                        trouter = TR64RouterType.Router_503v;
                    break;
                 case InfoRouterType.FritzBox7390_503v_WPS:
                        trouter = TR64RouterType.Router_503v;
                    break;
                case InfoRouterType.FritzBoxUnknown6320_721v:
                        trouter = TR64RouterType.Router_721v;
                    break;

                // Three different model values share Router_722v.
                case InfoRouterType.FritzBox_703v:
                        trouter = TR64RouterType.Router_722v;
                    break;
                case InfoRouterType.FritzBox7580_92v:
                        trouter = TR64RouterType.Router_722v;
                    break;
                case InfoRouterType.FritzBoxUnknown7580_92v:
                        trouter = TR64RouterType.Router_722v;
                    break;
                case InfoRouterType.FritzBox7490_VDSL_USB:
                        trouter = TR64RouterType.Router_504v;
                    break;
                case InfoRouterType.FritzBox7490_VDSL_USB_WPS:
                        trouter = TR64RouterType.Router_504v;
                    break;
                // Both 7590 DSL values give Router_723v, while FritzBox7590_503v near the end
                // gives Router_503v.
                case InfoRouterType.FritzBox7590_DSL_AVM_920:
                        trouter = TR64RouterType.Router_723v;
                    break;
                case InfoRouterType.FritzBox7590_DSL_AVM_921:
                    trouter = TR64RouterType.Router_723v;
                    break;
                // The N variants of 7490 give Router_724v, apart from the plain 7490 values above,
                // which give Router_504v.
                case InfoRouterType.FritzBox7490_VDSL_USB_N:
                        trouter = TR64RouterType.Router_724v;
                    break;
                case InfoRouterType.FritzBox7490_VDSL_USB_N_WPS:
                        trouter = TR64RouterType.Router_724v;
                    break;
                case InfoRouterType.FritzBox7490_VDSL_USB_N_USB_WPS:
                        trouter = TR64RouterType.Router_724v;
                    break;
                // FritzBox_7360 is the only value mapped to Router_921v.
                case InfoRouterType.FritzBox_7360:
                        trouter = TR64RouterType.Router_921v;
                    break;
                case InfoRouterType.FritzBox6360_502v:
                    trouter = TR64RouterType.Router_502v;
                    break;
                case InfoRouterType.FritzBox6360_502v_USB:
                    trouter = TR64RouterType.Router_502v;
                    break;
                case InfoRouterType.FritzBox6360_502v_USB_WPS:
                    trouter = TR64RouterType.Router_502v;
                    break;
                case InfoRouterType.FritzBox6360_720v_WLAN:
                    trouter = TR64RouterType.Router_720v;
                    break;
                case InfoRouterType.FritzBox7590_503v:
                    trouter = TR64RouterType.Router_503v;
                    break;
            }
            return trouter;
        }

        /// <summary>
        /// TR64RouterType.None and any type without a case return ImagesEnum.None, so callers get
        /// None rather than an exception.
        /// </summary>
        public static ImagesEnum GetImagesEnum4TR64RouterType(TR64RouterType tr64RouterType)
        {
            ImagesEnum trouter = ImagesEnum.None;
            switch (tr64RouterType)
            {
                // The generic Router uses ModemRouter_14, the only result outside the Router_32_
                // family.
                case TR64RouterType.Router:
                    trouter = ImagesEnum.ModemRouter_14;
                    break;
                case TR64RouterType.Router_303v:
                    trouter = ImagesEnum.Router_32_303v;
                    break;
                case TR64RouterType.Router_503v:
                    trouter = ImagesEnum.Router_32_503v;
                    break;
                case TR64RouterType.Router_720v:
                    trouter = ImagesEnum.Router_32_720v;
                    break;
                case TR64RouterType.Router_900v:
                    trouter = ImagesEnum.Router_32_900v;
                    break;
                case TR64RouterType.Router_920v:
                    trouter = ImagesEnum.Router_32_920v;
                    break;
                case TR64RouterType.Router_502v:
                    trouter = ImagesEnum.Router_32_502v;
                    break;
                case TR64RouterType.Router_700v:
                    trouter = ImagesEnum.Router_32_700v;
                    break;
                case TR64RouterType.Router_701v:
                    trouter = ImagesEnum.Router_32_701v;
                    break;
                case TR64RouterType.Router_721v:
                    trouter = ImagesEnum.Router_32_721v;
                    break;
                case TR64RouterType.Router_722v:
                    trouter = ImagesEnum.Router_32_722v;
                    break;
                // Router_504v shares the Router_32_503v image with Router_503v.
                case TR64RouterType.Router_504v:
                    trouter = ImagesEnum.Router_32_503v;
                    break;
                case TR64RouterType.Router_723v:
                    trouter = ImagesEnum.Router_32_723v;
                    break;
                case TR64RouterType.Router_724v:
                    trouter = ImagesEnum.Router_32_724v;
                    break;
                case TR64RouterType.Router_921v:
                    trouter = ImagesEnum.Router_32_921v;
                    break;
            }
            return trouter;
        }

    }
}
