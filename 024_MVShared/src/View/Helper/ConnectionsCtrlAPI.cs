/*
 * Turns an enum-based description of one row of the connections control into a
 * LineContainerImagesStrings of ImagesEnum values and texts, then hands it to the VMConnectionCtrl
 * view model for one of its three rows. SetSingleLineEnumsContainer drives the conversion and
 * calls the private mapping methods. Each mapping method picks an image from an enum value and,
 * for most values, from IsDefaultRouteToInternet, which selects a gray variant when it is false.
 * Reset pushes an empty description into rows 0, 1 and 2, and the bool properties read and write
 * values on the same view model. LineContainerEnums is the input record, compared field by field
 * in Equals.
 */
using System;
using System.Text;
using MVShared.View.Controls;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Api the client can use to manipulate the behavior and content of the control.
    /// </summary>
    public class ConnectionsCtrlAPI
    {
        /// <summary>
        /// Every row update and every property access forwards to this view model, which is stored
        /// exactly as passed.
        /// </summary>
        private VMConnectionCtrl _vmConnectionsCtrl;

        public ConnectionsCtrlAPI(VMConnectionCtrl vmctrl)
        {
            _vmConnectionsCtrl = vmctrl;
        }

        /// <summary>
        /// Call this method to change the appearance and content of LineContainer with the
        /// specified index.
        /// </summary>
        /// <param name="li">Object containing all needed information to change the LineContainer.</param>
        /// <param name="index">ID of the LineContainer.</param>
        /// <param name="isOnline">If this is set to false, the container can not be clicked.</param>
        /// <returns>True if successful.</returns>
        public bool SetSingleLineEnumsContainer(LineContainerEnums li, int index, bool isOnline)
        {
            // Stays false for an index outside 0 to 2 and when the view model call throws;
            // otherwise it carries the view model's own result.
            bool retVal = false;

            // the control has only three lines.. so index may only
            // be 0, 1, or 2

            if (index < 0 || index > 2)
            {
                return retVal;
            }

            // create the images strings.

            LineContainerImagesStrings lc = new LineContainerImagesStrings();

            // check the index of the line container. if it is 1, then we have to handle the images
            // for the start endpoint.

            if (index == 1)
            {
                // Row 1 takes its end images from the StartEndpointType fields and ignores
                // CornerFront and CornerBack, while rows 0 and 2 do the reverse. A null field
                // leaves that slot of lc at its initial value.
                if (li.ImageFront != null)
                {
                    switch(li.ImageFront)
                    {
                        case StartEndpointType.LocalHost:
                            lc.ImageFront = ImagesEnum.kachel_eigenerpc;
                            break;
                        case StartEndpointType.Internet:
                            lc.ImageFront = ImagesEnum.kachel_welt;
                            break;
                        default:
                            lc.ImageFront = ImagesEnum.Undefined;
                            break;
                    }
                }

                // ImageBack uses the same mapping as ImageFront, so LocalHost and Internet give
                // the same tile at either end of the row.
                if (li.ImageBack != null)
                {
                    switch (li.ImageBack)
                    {
                        case StartEndpointType.LocalHost:
                            lc.ImageBack = ImagesEnum.kachel_eigenerpc;
                            break;
                        case StartEndpointType.Internet:
                            lc.ImageBack = ImagesEnum.kachel_welt;
                            break;
                        default:
                            lc.ImageBack = ImagesEnum.Undefined;
                            break;
                    }
                }
            }
            else
            {
                if (li.CornerFront != null)
                {
                    // The front corner is always looked up as LineType.Wire. So an RB front corner
                    // gives kachel_ur or kachel_ur_gray and never a hybrid image.
                    lc.ImageFront = GetImagesEnumForCorner((CornerType)li.CornerFront, LineType.Wire, li.IsDefaultRouteToInternet);
                }
                if (li.CornerBack != null)
                {
                    // Setting CornerBack requires LineBack to be set as well. Casting a null
                    // LineBack to LineType throws InvalidOperationException, and because this
                    // happens outside the try block the exception reaches the caller instead of
                    // producing false.
                    lc.ImageBack = GetImagesEnumForCorner((CornerType)li.CornerBack, (LineType)li.LineBack, li.IsDefaultRouteToInternet);
                }
            }

            // The three line segments, the connection type and the network device are mapped the
            // same way for every row index.
            if (li.LineFront != null)
            {
                lc.LineFront = GetImagesEnumLineType((LineType)li.LineFront, li.IsDefaultRouteToInternet);
            }
            if (li.LineMiddle != null)
            {
                lc.LineMiddle = GetImagesEnumLineType((LineType)li.LineMiddle, li.IsDefaultRouteToInternet);
            }
            if (li.LineBack != null)
            {
                lc.LineBack = GetImagesEnumLineType((LineType)li.LineBack, li.IsDefaultRouteToInternet);
            }
            if (li.ConnectionType != null)
            {
                lc.ConnectionType = GetImagesEnumConnectionDeviceType((ConnType)li.ConnectionType, li.IsDefaultRouteToInternet);
            }
            if (li.NetworkDevice != null)
            {
                // The nullable is cast once and the value is reused for both the image lookup and
                // the alignment switch.
                NetWorkDevType netWorkDevType = (NetWorkDevType)li.NetworkDevice;
                lc.NetworkDevice = GetImagesEnumNetworkDeviceType(netWorkDevType, li.IsDefaultRouteToInternet);

                // The alignment is set only for the listed device types. The numbered router
                // models, the LTE routers and the other unlisted types keep the alignment lc was
                // created with.
                switch(netWorkDevType)
                {
                    case NetWorkDevType.Router:
                    case NetWorkDevType.PPPoE:
                    case NetWorkDevType.RAS:
                    case NetWorkDevType.HotSpot:
                    case NetWorkDevType.Proxy:                    
                    case NetWorkDevType.WireConnected:
                        lc.NetworkDeviceAlignment = ImageAlignment.CenterNoStretch;
                        break;
                    case NetWorkDevType.ConnectionUp:
                        lc.NetworkDeviceAlignment = ImageAlignment.TopLeftNoStretch;
                        break;
                    case NetWorkDevType.ConnectionDown:
                        lc.NetworkDeviceAlignment = ImageAlignment.BottomLeftNoStretch;
                        break;
                }
            }
            if (li.LineBackStateOverlayX != null)
            {
                // The image and the clickability come from the same state, and isOnline is used
                // only for clickability. Example: Disconnected with isOnline false gives
                // singleXdisconnected with a clickable overlay, while isOnline true gives the same
                // image but not clickable.
                lc.LineBackStateOverlayX = GetImagesConnectionState((ConnState)li.LineBackStateOverlayX, li.IsDefaultRouteToInternet);
                lc.LineBackStateOverlayXClickable = IsConnectionStateOverlayClickable((ConnState)li.LineBackStateOverlayX, li.IsDefaultRouteToInternet, isOnline);
            }
            
            // Texts are copied unchanged, nulls included, for every row and regardless of the
            // other fields.
            lc.TextBack = li.TextBack;
            lc.TextMiddle = li.TextMiddle;
            lc.TextFront = li.TextFront;
            lc.TextConnectionTypeAndDuration = li.TextConnectionTypeAndDuration;
            lc.TextConnTypeBackUpper = li.TextConnTypeBackUpper;
            lc.TextConnTypeBackLower = li.TextConnTypeBackLower;

            // Exceptions from the view model are swallowed here. The caller then only sees false
            // and cannot tell a failed call from a rejected one.
            try
            {
                retVal = _vmConnectionsCtrl.SetSingleLineImagesStrings(lc, index);
            }
            catch (Exception)
            {

            }

            return retVal;
        }

        /// <summary>
        /// LT, RT and LB depend only on the flag, while RB also switches on the line type. Example:
        /// RB with HybridDSL gives kachel_hybrid_ur_gray_blue when the flag is true and
        /// kachel_hybrid_ur_gray when it is false. A corner or line type without a case leaves
        /// Undefined.
        /// </summary>
        private ImagesEnum GetImagesEnumForCorner(CornerType corner, LineType line, bool isDefaultRouteToInternet)
        {
            ImagesEnum img = ImagesEnum.Undefined;

            switch (corner)
            {
                case CornerType.LT:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_ol;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_ol_gray;
                    }
                    break;
                case CornerType.RT:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_or;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_or_gray;
                    }
                    break;
                case CornerType.LB:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_ul;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_ul_gray;
                    }
                    break;
                case CornerType.RB:
                    switch (line)
                    {
                        case LineType.Wire:
                        case LineType.Wireless:
                            {
                            if (isDefaultRouteToInternet)
                            {
                                img = ImagesEnum.kachel_ur;
                            }
                            else
                            {
                                img = ImagesEnum.kachel_ur_gray;
                            }
                            }
                            break;
                        // Hybrid line types select hybrid corner images, so the back corner of
                        // rows 0 and 2 follows LineBack. Example: CornerBack RB with LineBack
                        // HybridLTE on the default route gives kachel_hybrid_ur_blue_gray.
                        case LineType.HybridBonding:
                            if (isDefaultRouteToInternet)
                            {
                                img = ImagesEnum.kachel_hybrid_ur;
                            }
                            else
                            {
                                img = ImagesEnum.kachel_hybrid_ur_gray;
                            }
                            break;
                        case LineType.HybridDSL:
                            if (isDefaultRouteToInternet)
                            {
                                img = ImagesEnum.kachel_hybrid_ur_gray_blue;
                            }
                            else
                            {
                                img = ImagesEnum.kachel_hybrid_ur_gray;
                            }
                            break;
                        case LineType.HybridLTE:
                            if (isDefaultRouteToInternet)
                            {
                                img = ImagesEnum.kachel_hybrid_ur_blue_gray;
                            }
                            else
                            {
                                img = ImagesEnum.kachel_hybrid_ur_gray;
                            }
                            break;
                        // An offline hybrid line is gray whatever the flag says.
                        case LineType.HybridOffline:
                            img = ImagesEnum.kachel_hybrid_ur_gray;
                            break;
                    }
                    break;
            }
            return img;
        }

        /// <summary>
        /// Wire and Wireless give the same horizontal image. The three online hybrid types differ
        /// only when the flag is true, and all fall back to kachel_hybrid_gray otherwise. Line
        /// types without a case return Undefined.
        /// </summary>
        private ImagesEnum GetImagesEnumLineType(LineType line, bool isDefaultRouteToInternet)
        {
            ImagesEnum img = ImagesEnum.Undefined;

            switch (line)
            {
                case LineType.Wire:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_hor;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_hor_gray;
                    }
                    break;

                case LineType.Wireless:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_hor;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_hor_gray;
                    }
                    break;
                case LineType.HybridBonding:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_hybrid;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_hybrid_gray;
                    }
                    break;
                case LineType.HybridDSL:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_hybrid_gray_blue;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_hybrid_gray;
                    }
                    break;
                case LineType.HybridLTE:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_hybrid_blue_gray;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_hybrid_gray;
                    }
                    break;
                case LineType.HybridOffline:                    
                    img = ImagesEnum.kachel_hybrid_gray;                    
                    break;
            }
            return img;
        }

        /// <summary>
        /// Chooses the X overlay of the back line. Connected yields None, and Disconnected yields
        /// singleXdisconnected whatever the flag. LimitedConnectivity shows Hinweis_82a only on the
        /// default route and None off it. A state without a case returns Undefined, which is a
        /// different value from None.
        /// </summary>
        private ImagesEnum GetImagesConnectionState(ConnState state, bool isDefaultRouteToInternet)
        {
            ImagesEnum img = ImagesEnum.Undefined;
            switch (state)
            {
                case ConnState.Connected:
                    img = ImagesEnum.None;
                    break;

                case ConnState.Disconnected:
                    img = ImagesEnum.singleXdisconnected; 
                    break;

                case ConnState.LimitedConnectivity:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.Hinweis_82a;
                    }
                    else
                    {
                        img = ImagesEnum.None;
                    }
                    break;                                
            }
            return img;
        }

        /// <summary>
        /// Follows the same states as GetImagesConnectionState. A disconnected overlay is clickable
        /// only while offline, a limited-connectivity overlay only on the default route, and a
        /// connected overlay or any unlisted state never.
        /// </summary>
        private bool IsConnectionStateOverlayClickable(ConnState state, bool isDefaultRouteToInternet, bool isOnline)
        {
            bool retVal = false;

            switch (state)
            {
                case ConnState.Connected:
                    retVal = false;
                    break;

                case ConnState.Disconnected:
                    retVal = !isOnline;
                    break;

                case ConnState.LimitedConnectivity:
                    retVal = isDefaultRouteToInternet;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Most device types map to a fixed image and ignore the flag, and several share one image,
        /// such as PPPoE and RAS. Only ConnectionDown, ConnectionUp and WireConnected depend on the
        /// flag. They reuse the kachel_or, kachel_ur and kachel_hor images that
        /// GetImagesEnumForCorner and GetImagesEnumLineType also return, with their gray variants.
        /// </summary>
        private ImagesEnum GetImagesEnumNetworkDeviceType(NetWorkDevType type, bool isDefaultRouteToInternet)
        {
            ImagesEnum img = ImagesEnum.Undefined;

            switch (type)
            {
                case NetWorkDevType.HotSpot:
                    img = ImagesEnum.kachel_hotspot;
                    break;

                case NetWorkDevType.Router:
                    img = ImagesEnum.kachel_router;
                    break;

                case NetWorkDevType.Router_303v:
                    img = ImagesEnum.kachel_router_303v;
                    break;

                case NetWorkDevType.Router_503v:
                    img = ImagesEnum.kachel_router_503v;
                    break;

                case NetWorkDevType.Router_700_701_721v:
                    img = ImagesEnum.kachel_router_700_701_721v;
                    break;

                case NetWorkDevType.Router_720v:
                    img = ImagesEnum.kachel_router_720v;
                    break;

                case NetWorkDevType.Router_900v:
                    img = ImagesEnum.kachel_router_900v;
                    break;
                case NetWorkDevType.Router_920v:
                    img = ImagesEnum.kachel_router_920v;
                    break;
                case NetWorkDevType.Router_921v:
                    img = ImagesEnum.kachel_router_921v;
                    break;
                case NetWorkDevType.Router_502v:
                    img = ImagesEnum.kachel_router_502v;
                    break;
                case NetWorkDevType.Router_700v:
                    img = ImagesEnum.kachel_router_700v;
                    break;
                case NetWorkDevType.Router_701v:
                    img = ImagesEnum.kachel_router_701v;
                    break;
                case NetWorkDevType.Router_721v:
                    img = ImagesEnum.kachel_router_721v;
                    break;
                case NetWorkDevType.Router_722v:
                    img = ImagesEnum.kachel_router_722v;
                    break;
                case NetWorkDevType.Router_723v:
                    img = ImagesEnum.kachel_router_723v;
                    break;
                case NetWorkDevType.Router_724v:
                    img = ImagesEnum.kachel_router_724v;
                    break;

                case NetWorkDevType.FritzBox3170:
                    img = ImagesEnum.AVMRouter_48_7170;
                    break;

                case NetWorkDevType.FritzBox3270:
                    img = ImagesEnum.AVMRouter_48_7270;
                    break;

                case NetWorkDevType.FritzBox7170:
                    img = ImagesEnum.AVMRouter_48_7170;
                    break;

                case NetWorkDevType.FritzBox7270:
                    img = ImagesEnum.AVMRouter_48_7270;
                    break;

                case NetWorkDevType.FritzBox7390:
                    img = ImagesEnum.kachel_router_avm_7390;
                    break;

                case NetWorkDevType.FritzBox3370:
                    img = ImagesEnum.kachel_router_avm_7390;
                    break;

                case NetWorkDevType.Router_LTE:
                    img = ImagesEnum.Router_48_LTE;
                    break;

                case NetWorkDevType.Router_LTE2:
                    img = ImagesEnum.Router_48_LTE2;
                    break;

                case NetWorkDevType.PPPoE:
                    img = ImagesEnum.kachel_einwahlverbindung;
                    break;

                case NetWorkDevType.RAS:
                    img = ImagesEnum.kachel_einwahlverbindung;
                    break;

                case NetWorkDevType.ConnectionDown:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_or;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_or_gray;
                    }
                    break;

                case NetWorkDevType.ConnectionUp:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_ur;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_ur_gray;
                    }
                    break;

                case NetWorkDevType.WireConnected:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_hor;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_hor_gray;
                    }
                    break;

                case NetWorkDevType.Proxy:
                    img = ImagesEnum.kachel_pcproxy;
                    break;
            }

            return img;
        }

        /// <summary>
        /// Off the default route, RAS falls back to kachel_connLAN_gray, since no separate gray
        /// image is used for it here. Nothing ignores the flag, and unlisted types return
        /// Undefined.
        /// </summary>
        private ImagesEnum GetImagesEnumConnectionDeviceType(ConnType type, bool isDefaultRouteToInternet)
        {
            ImagesEnum img = ImagesEnum.Undefined;

            switch (type)
            {
                case ConnType.LAN:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_connLAN;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_connLAN_gray;
                    }
                    break;
                case ConnType.WLAN:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_connWLAN;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_connWLAN_gray;
                    }
                    break;
                case ConnType.RAS:
                    if (isDefaultRouteToInternet)
                    {
                        img = ImagesEnum.kachel_connEinwahl;
                    }
                    else
                    {
                        img = ImagesEnum.kachel_connLAN_gray;
                    }
                    break;

                case ConnType.Nothing:
                    img = ImagesEnum.kachel_connNothing;
                    break;
            }

            return img;
        }

        /// <summary>
        /// This method will reset the image strings of all containers.
        /// </summary>
        public void Reset()
        {
            // A fresh LineContainerEnums has every nullable field and every text null, so no
            // mapping branch runs. Each row receives a LineContainerImagesStrings with null texts
            // and that type's initial image values. The results of the three calls are not
            // checked, and isOnline false has no effect because no overlay state is set.
            LineContainerEnums lc = new LineContainerEnums();
            SetSingleLineEnumsContainer(lc, 0, false);
            SetSingleLineEnumsContainer(lc, 1, false);
            SetSingleLineEnumsContainer(lc, 2, false);
        }

        // properties to manipulate the behavior of the control

        public bool IsClickable
        {
            // Each property forwards to the Value of the matching member on the view model and
            // keeps no state of its own.
            get
            {
                return _vmConnectionsCtrl.IsClickable.Value;
            }
            set
            {
                _vmConnectionsCtrl.IsClickable.Value = value;
            }
        }
        public bool IsLine2NetworkDeviceClickable
        {
            get
            {
                return _vmConnectionsCtrl.IsLine2NetworkDeviceClickable.Value;
            }
            set
            {
                _vmConnectionsCtrl.IsLine2NetworkDeviceClickable.Value = value;
            }
        }
        /// <summary>
        /// The three overlay flags address rows 0, 1 and 2, the same indices
        /// SetSingleLineEnumsContainer accepts.
        /// </summary>
        public bool IsLine0DisconnectOverlayEnabled
        {
            get
            {
                return _vmConnectionsCtrl.IsLine0DisconnectOverlayEnabled.Value;
            }
            set
            {
                _vmConnectionsCtrl.IsLine0DisconnectOverlayEnabled.Value = value;
            }            
        }
        public bool IsLine1DisconnectOverlayEnabled
        {
            get
            {
                return _vmConnectionsCtrl.IsLine1DisconnectOverlayEnabled.Value;
            }
            set
            {
                _vmConnectionsCtrl.IsLine1DisconnectOverlayEnabled.Value = value;
            }
        }
        public bool IsLine2DisconnectOverlayEnabled
        {
            get
            {
                return _vmConnectionsCtrl.IsLine2DisconnectOverlayEnabled.Value;
            }
            set
            {
                _vmConnectionsCtrl.IsLine2DisconnectOverlayEnabled.Value = value;
            }
        }
    }

    /// <summary>
    /// This class contains the information used to create a line container in the connections control.
    /// </summary>
    public class LineContainerEnums
    {
        // general
        public CornerType?  CornerFront                 { get; set; }
        /// <summary>
        /// A nullable field left null tells SetSingleLineEnumsContainer to leave that image slot
        /// untouched. CornerFront and CornerBack are read for rows 0 and 2, and ImageFront and
        /// ImageBack only for row 1.
        /// </summary>
        public CornerType?  CornerBack                  { get; set; }
        public LineType?    LineFront                   { get; set; }
        public LineType?    LineMiddle                  { get; set; }
        public LineType?    LineBack                    { get; set; }
        public ConnState?   LineBackStateOverlayX       { get; set; }
        public ConnType?    ConnectionType              { get; set; }
        public NetWorkDevType? NetworkDevice            { get; set; }
        public StartEndpointType? ImageFront            { get; set; }
        public StartEndpointType? ImageBack             { get; set; }
        public string       TextFront                   { get; set; }
        public string       TextConnectionTypeAndDuration { get; set; }
        public string       TextMiddle                  { get; set; }
        public string       TextConnTypeBackUpper       { get; set; }
        public string       TextConnTypeBackLower       { get; set; }
        public string       TextBack                    { get; set; }
        public bool         IsDefaultRouteToInternet    { get; set; }

        public LineContainerEnums()
        {            
            // The flag starts false, so an unset description selects the gray variants of the
            // flag-dependent images.
            IsDefaultRouteToInternet = false;
        }

        /// <summary>
        /// Two containers are equal only if their runtime types match exactly, so a subclass
        /// instance never equals a base instance. Strings compare ordinally through string.Equals,
        /// where two nulls are equal. The nullable enums compare with the lifted !=, where two
        /// nulls are equal and null differs from any value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (GetType() != obj.GetType())
            {
                return false;
            }

            // The cast cannot fail because the exact type check above has already passed.
            LineContainerEnums cont = (LineContainerEnums)obj;

            if (!string.Equals(TextFront, cont.TextFront))
            {
                return false;
            }

            if (!string.Equals(TextMiddle, cont.TextMiddle))
            {
                return false;
            }

            if (!string.Equals(TextBack, cont.TextBack))
            {
                return false;
            }

            if (!string.Equals(TextConnTypeBackUpper, cont.TextConnTypeBackUpper))
            {
                return false;
            }

            if (!string.Equals(TextConnTypeBackLower, cont.TextConnTypeBackLower))
            {
                return false;
            }

            if (CornerFront != cont.CornerFront)
            {
                return false;
            }

            if (CornerBack != cont.CornerBack)
            {
                return false;
            }

            if (LineFront != cont.LineFront)
            {
                return false;
            }

            if (LineMiddle != cont.LineMiddle)
            {
                return false;
            }

            if (LineBack != cont.LineBack)
            {
                return false;
            }

            if (LineBackStateOverlayX != cont.LineBackStateOverlayX)
            {
                return false;
            }

            if (ConnectionType != cont.ConnectionType)
            {
                return false;
            }

            if (NetworkDevice != cont.NetworkDevice)
            {
                return false;
            }

            if (ImageFront != cont.ImageFront)
            {
                return false;
            }

            if (ImageBack != cont.ImageBack)
            {
                return false;
            }            

            // The flag is compared too, because it changes every flag-dependent image.
            if (IsDefaultRouteToInternet != cont.IsDefaultRouteToInternet)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every instance hashes to 0. Equal instances therefore always share a hash code, and
        /// changing a field never changes an instance's hash.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        public override string ToString()
        {            
            // Each field goes on its own line ending in a newline character, and a null nullable
            // or string prints as nothing after the colon.
            StringBuilder buf = new StringBuilder();
            buf.AppendFormat("CornerFront: {0}\n", CornerFront);
            buf.AppendFormat("CornerBack: {0}\n", CornerBack);
            buf.AppendFormat("LineFront: {0}\n", LineFront);
            buf.AppendFormat("LineMiddle: {0}\n", LineMiddle);
            buf.AppendFormat("LineBack: {0}\n", LineBack);
            buf.AppendFormat("LineBackStateOverlayX: {0}\n", LineBackStateOverlayX);
            buf.AppendFormat("ConnectionType: {0}\n", ConnectionType);
            buf.AppendFormat("NetworkDevice: {0}\n", NetworkDevice);
            buf.AppendFormat("ImageFront: {0}\n", ImageFront);
            buf.AppendFormat("ImageBack: {0}\n", ImageBack);
            buf.AppendFormat("IsDefaultRouteToInternet: {0}\n", IsDefaultRouteToInternet);
            buf.AppendFormat("TextFront: {0}\n", TextFront);
            buf.AppendFormat("TextMiddle: {0}\n", TextMiddle);
            buf.AppendFormat("TextBack: {0}\n", TextBack);
            return buf.ToString();
        }
    }
}
