/*
 * Picks a DataTemplate for a list item from the connection type wrapped in an
 * MViewType<VMDConnection>, using templates assigned as properties. An item that is not such a
 * wrapper, has a null Value, or has a type without its own template gets DefaultTemplate.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;


namespace MVShared.View.DataTemplates
{
    public class ConnDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RASTemplate { get; set; }

        public DataTemplate WLANTemplate { get; set; }

        public DataTemplate WLANProfileTemplate { get; set; }

        public DataTemplate LANTemplate { get; set; }

        public DataTemplate HotSpotFakeTemplate { get; set; }

        public DataTemplate DefaultTemplate { get; set; }

        public override DataTemplate SelectTemplate(	object item, DependencyObject container)
        {
            DataTemplate dt = null;
            // The as-cast matches only this exact wrapper type. A bare VMDConnection or any other
            // wrapper yields null and goes to the fallback.
            MViewType<VMDConnection> conn = item as MViewType<VMDConnection>;

            if (conn != null && conn.Value != null)
            {
                VMDConnection curConn = conn.Value;

                if (curConn != null)
                {
                    switch (curConn.Type)
                    {
                        // None sets no template, so it also ends at DefaultTemplate.
                        case VMConnectionType.None:
                            break;
                        case VMConnectionType.RAS:
                            dt = RASTemplate;
                            break;
                        case VMConnectionType.WLANBssid:
                            dt = WLANTemplate;
                            break;
                        case VMConnectionType.WLANProfile:
                            dt = WLANProfileTemplate;
                            break;
                        case VMConnectionType.LAN:
                            dt = LANTemplate;
                            break;
                        case VMConnectionType.HotSpotFake:
                            dt = HotSpotFakeTemplate;
                            break;
                        default:
                            break;
                    }
                }


            }

            // A mapped template property left unset is also null and falls back here. If
            // DefaultTemplate is null as well, null is returned.
            if (dt == null)
            {
                dt = DefaultTemplate;
            }

            return dt;

        }

    }

}
