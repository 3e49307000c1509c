/*
 * Backs a network-overview page that shows the same network devices in two ways: a grouped list
 * (NetworkDevices) and a topology view (NetworkDevicesTopo), with CMDChangeViewList switching
 * between them. Routed commands get their CommandBinding objects here, and the view registers
 * them; their handlers and the five context-menu targets pass the clicked or selected device on to
 * vml. Each time the selection changes or the view switches,
 * CheckSetOpenNetworkDeviceCmdLinkVisibility recomputes which menu entries and links are shown.
 * StartTopoRefreshTimer periodically queues fp on vml's dispatcher, which calls vml.UpdateList and
 * clears the list at most once every two minutes. UpdateNetworkDevicesGroupPositions runs
 * DoDefaultGatewayStuff and then sets the first, last and separator flags of each topology group.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;
using MVShared.MView.BaseClasses;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MCommon;
using MVShared;
using MVShared.Resources;

namespace BELVOLIA.Pages.PageNetworkOverview
{
    public class VMPageNetworkOverview : VMPageBase
    {
        /// <summary>
        /// Period in milliseconds of _completeRefreshTimer; each tick queues one fp call on the
        /// dispatcher, so the page gets a list update roughly every 4 seconds while that timer
        /// runs.
        /// </summary>
        const int refreshTimerInterval = 4000;

        // static part
        public static readonly RoutedCommand CMDClickedNetworkDeviceRouterTopo = new RoutedCommand("CMDClickedNetworkDeviceRouterTopo", typeof(VMPageNetworkOverview));
        /// <summary>
        /// Each command is static and owned by this type, while each instance creates its own
        /// CommandBinding for it in the constructor.
        /// </summary>
        public static readonly RoutedCommand CMDChangeViewList = new RoutedCommand("CMDChangeViewList", typeof(VMPageNetworkOverview));
        public static readonly RoutedCommand CMDClickedOnInternetSymbolTopo = new RoutedCommand("CMDClickedOnInternetSymbolTopo", typeof(VMPageNetworkOverview));
        public static readonly RoutedCommand CMDClickedNetworkDeviceTopo = new RoutedCommand("CMDClickedNetworkDeviceTopo", typeof(VMPageNetworkOverview));      
        public static readonly RoutedCommand CMDClickedOnMediacenterTopo = new RoutedCommand("CMDClickedOnMediacenterTopo", typeof(VMPageNetworkOverview));
        public static readonly RoutedCommand CMDBtnRefreshList = new RoutedCommand("CMDBtnRefreshList", typeof(VMPageNetworkOverview));

        /// <summary>
        /// Text for the view-switch link: _listView2SymbolBtnText is shown while the list view is
        /// active, _symbolView2listBtnText while the topology view is active.
        /// </summary>
        private string _listView2SymbolBtnText = Tw.resIDPNO_Linktext_ToTopo;
        private string _symbolView2listBtnText = Tw.resIDPNO_Linktext_ToList;         

        /// <summary>
        /// Context-menu entries that all act on SelectedNetworkDevice;
        /// CheckSetOpenNetworkDeviceCmdLinkVisibility sets their Visibility, and all five are added
        /// to CustomCommandTargetsList.
        /// </summary>
        private CustomCommandTarget _cctListChangeSelectedNWDDescription;
        private CustomCommandTarget _cctListOpenSelectedNWD;
        private CustomCommandTarget _cctListOpenSelectedNWDHttp;
        private CustomCommandTarget _cctListOpenSelectedNWDMedia;
        private CustomCommandTarget _cctListUpdateFirmwareSelectedNWD;

        /// <summary>
        /// One-shot timer that turns off the refresh-button animation after _refreshTimeMs (10000
        /// ms); each refresh click replaces it, and StopAnimations disposes the current one.
        /// </summary>
        private Timer _timerRefreshList;
        private int _refreshTimeMs = 10000;
        /// <summary>
        /// Holds the selection captured whenever the view is switched.
        /// </summary>
        private MViewType<VMDNetworkDevice> _selectionBackup;

        /// <summary>
        /// True while the list view is shown; UpdateNetworkDevicesGroupPositions returns early
        /// while it is set, and context-menu entries become visible only while it is set.
        /// </summary>
        private bool _IsListViewActive;

        /// <summary>
        /// Looked up through GetVML on every access rather than cached in a field.
        /// </summary>
        public VMLPageNetworkOverview vml
        {
            get { return this.GetVML<VMLPageNetworkOverview>() as VMLPageNetworkOverview; }
        }

        #region Constructor
        /// <summary>
        /// Order matters here: both collections must exist before the grouping calls cast their
        /// View, and the bindings and menu targets must exist before the view uses them.
        /// </summary>
        public VMPageNetworkOverview()
            : base()
        {
            // The page starts in list view: the topology panel is hidden, the list is visible, and
            // _IsListViewActive below is set to match.
            this.ListTopologieVisibility = new MViewType<Visibility>(Visibility.Hidden);            
            this.ListOverviewVisibility = new MViewType<Visibility>(Visibility.Visible);
            this.ListChooserSelectedItem = new MViewType<string>(null);
            this.IsEnabledOpenNetworkDeviceCmdLink = new MViewType<bool>(false);
            this.OpenNetworkDeviceCmdLinkVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            this.ChangeDescriptionCmdLinkVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            this.NetworkDevices = new CustomObservableCollection<MViewType<VMDNetworkDevice>>();
            this.NetworkDevicesTopo = new CustomObservableCollection<MViewType<VMDNetworkDevice>>();
            this.TextLinkCMDChangeViewList = new MViewType<string>(_listView2SymbolBtnText);
            this.BtnRefreshListIsAnimated = new MViewType<bool>(false);
            _IsListViewActive = true;
                        
            // Both views are grouped by ConnectedTopoGroupName; only the topology view also gets
            // the custom sorter.
            SetGroupingAndFilter();
            SetGroupingAndFilterTopo();
            // The selection is a wrapper around a device wrapper; the handler runs on each
            // property change, including when it resets the selection to null itself.
            SelectedNetworkDevice = new MViewType<MViewType<VMDNetworkDevice>>(null);
            SelectedNetworkDevice.PropertyChanged += new PropertyChangedEventHandler(SelectedNetworkDevice_PropertyChanged);
          
            // Bind CommandBindings declared in the xaml.cs of view

            BindCMDClickedNetworkDeviceRouterTopo();
            BindCMDChangeViewList();
            BindCMDClickedOnInternetSymbolTopo();
            BindCMDClickedNetworkDeviceTopo();
            BindCMDClickedOnMediacenterTopo();
            BindCMDBtnRefreshList();
            

            // The targets are added in a different order than they are created (open, media, HTTP,
            // change description, firmware); this collection is what CustomCommandTargetsList
            // exposes.
            _customCommandTargetsList = new ObservableCollection<CustomCommandTarget>();
            _cctListOpenSelectedNWD = new CustomCommandTarget(
                Tw.resIDPNO_ContextMenu_OpenNetworkDevice, ImageLoaderExt.GetImageFromEnum(ImagesEnum.VINetguardLogo),
                null);
            _cctListOpenSelectedNWD.Executed += new CustomMenuItemEventHandler(_cctListOpenSelectedNWD_Executed);
                      
            _cctListOpenSelectedNWDHttp = new CustomCommandTarget(
                Tw.resIDPNO_ContextMenu_OpenNetworkDeviceHttp, ImageLoaderExt.GetImageFromEnum(ImagesEnum.VIWeb),
                null);
            _cctListOpenSelectedNWDHttp.Executed += new CustomMenuItemEventHandler(_cctListOpenSelectedNWDHttp_Executed);

            _cctListChangeSelectedNWDDescription = new CustomCommandTarget(
                Tw.resIDPNO_ContextMenu_ChangeNetworkDeviceDescr, ImageLoaderExt.GetImageFromEnum(ImagesEnum.VIChange),
                null);
            _cctListChangeSelectedNWDDescription.Executed += new CustomMenuItemEventHandler(_cctListChangeSelectedNWDDescription_Executed);

            _cctListOpenSelectedNWDMedia = new CustomCommandTarget(
                Tw.resIDPNO_ContextMenu_OpenNetworkDeviceMedia, ImageLoaderExt.GetImageFromEnum(ImagesEnum.VIMedia),
                null);
            _cctListOpenSelectedNWDMedia.Executed += new CustomMenuItemEventHandler(_cctListOpenSelectedNWDMedia_Executed);

            _cctListUpdateFirmwareSelectedNWD = new CustomCommandTarget(
                Tw.resIDPNO_ContextMenu_UpdateFirmware, ImageLoaderExt.GetImageFromEnum(ImagesEnum.VIFirmwareUpdate),
                null);
            _cctListUpdateFirmwareSelectedNWD.Executed += new CustomMenuItemEventHandler(_cctListUpdateFirmwareSelectedNWD_Executed);

            _customCommandTargetsList.Add(_cctListOpenSelectedNWD);
            _customCommandTargetsList.Add(_cctListOpenSelectedNWDMedia);
            _customCommandTargetsList.Add(_cctListOpenSelectedNWDHttp);
            _customCommandTargetsList.Add(_cctListChangeSelectedNWDDescription);
            _customCommandTargetsList.Add(_cctListUpdateFirmwareSelectedNWD);

            // At design time two sample devices, one plain and one highlighted, are added so the
            // designer has items to render.
            if (HelperDesignTime.IsInDesignTime)
            {
                this.NetworkDevices.Add(new MViewType<VMDNetworkDevice>(new VMDNetworkDevice()));
                this.NetworkDevices.Add(new MViewType<VMDNetworkDevice>(new VMDNetworkDevice() { IsHighlighted=true }));
            }

        }
        #endregion

        #region Properties


        #region CMDClickedNetworkDeviceRouterTopo

        /// <summary>
        /// CommandBinding for command CMDClickedNetworkDeviceRouterTopo
        /// </summary>
        public CommandBinding BindingCMDClickedNetworkDeviceRouterTopo { get; private set; }
        private void BindCMDClickedNetworkDeviceRouterTopo()
        {
            this.BindingCMDClickedNetworkDeviceRouterTopo = new CommandBinding(CMDClickedNetworkDeviceRouterTopo);
            this.BindingCMDClickedNetworkDeviceRouterTopo.Executed += new ExecutedRoutedEventHandler(BindingCMDClickedNetworkDeviceRouterTopo_Executed);
        }
        /// <summary>
        /// Only an unwrapped VMDNetworkDevice parameter opens the router; a null argument or any
        /// other parameter type is ignored.
        /// </summary>
        private void BindingCMDClickedNetworkDeviceRouterTopo_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e == null || e.Parameter == null)
                return;

            var networkDevice = e.Parameter as VMDNetworkDevice;
            if (networkDevice != null)
                vml.OnCMDOpenRouter(networkDevice);
        }     

        /// <summary>
        /// Called after a description change or a media open so that vml accepts list updates
        /// again.
        /// </summary>
        private void ReenableListUpdates()
        {
            vml._allowUpdates = true;
        }
        #endregion

        #region CMDChangeViewList

        public CommandBinding BindingCMDChangeViewList { get; private set; }
        private void BindCMDChangeViewList()
        {
            this.BindingCMDChangeViewList = new CommandBinding(CMDChangeViewList);
            this.BindingCMDChangeViewList.Executed += new ExecutedRoutedEventHandler(BindingCMDChangeViewList_Executed);
        }
        /// <summary>
        /// The toggle direction comes from ListTopologieVisibility rather than _IsListViewActive;
        /// the two are kept in step by ChangeToListView and ChangeToTopologieView.
        /// </summary>
        private void BindingCMDChangeViewList_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _selectionBackup = SelectedNetworkDevice.Value;

            if (this.ListTopologieVisibility.Value == Visibility.Visible)
                this.ChangeToListView();
            else
                this.ChangeToTopologieView();
        }
        /// <summary>
        /// The flag is set before vml.UpdateList(false) and before visibilities are recomputed, so
        /// both already see the new mode.
        /// </summary>
        public void ChangeToListView()
        {

            this.ListTopologieVisibility.Value = Visibility.Hidden;
            this.ListOverviewVisibility.Value = Visibility.Visible;
            this.TextLinkCMDChangeViewList.Value = _listView2SymbolBtnText;
            _IsListViewActive = true;
            vml.UpdateList(false);
            CheckSetOpenNetworkDeviceCmdLinkVisibility();
        }
        /// <summary>
        /// In topology mode CheckSetOpenNetworkDeviceCmdLinkVisibility collapses every context-menu
        /// entry and link, because they are only enabled in list mode.
        /// </summary>
        public void ChangeToTopologieView()
        {
            this.ListTopologieVisibility.Value = Visibility.Visible;
            this.ListOverviewVisibility.Value = Visibility.Hidden;
            this.TextLinkCMDChangeViewList.Value = _symbolView2listBtnText;
            _IsListViewActive = false;
            vml.UpdateList(false);
            CheckSetOpenNetworkDeviceCmdLinkVisibility();
        }
        /// <summary>
        /// Exposes the current mode as a method.
        /// </summary>
        public bool IsListViewActive()
        {
            return _IsListViewActive;
        }
        #endregion

        #region CMDClickedOnInternetSymbolTopo

        /// <summary>
        /// CommandBinding for command CMDClickedOnInternetSymbolTopo
        /// </summary>
        public CommandBinding BindingCMDClickedOnInternetSymbolTopo { get; private set; }
        private void BindCMDClickedOnInternetSymbolTopo()
        {
            this.BindingCMDClickedOnInternetSymbolTopo = new CommandBinding(CMDClickedOnInternetSymbolTopo);
            this.BindingCMDClickedOnInternetSymbolTopo.Executed += new ExecutedRoutedEventHandler(BindingCMDClickedOnInternetSymbolTopo_Executed);
        }
        /// <summary>
        /// The value returned by vml is not used.
        /// </summary>
        private void BindingCMDClickedOnInternetSymbolTopo_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var result = vml.OnCMDClickedOnInternetSymbolTopo();
        }
        #endregion

        #region CMDClickedNetworkDeviceTopo
        /// <summary>
        /// CommandBinding for command CMDClickedNetworkDeviceTopo
        /// </summary>
        public CommandBinding BindingCMDClickedNetworkDeviceTopo { get; private set; }
        private void BindCMDClickedNetworkDeviceTopo()
        {
            this.BindingCMDClickedNetworkDeviceTopo = new CommandBinding(CMDClickedNetworkDeviceTopo);
            this.BindingCMDClickedNetworkDeviceTopo.Executed += new ExecutedRoutedEventHandler(BindingCMDClickedNetworkDeviceTopo_Executed);
        }
        /// <summary>
        /// A topology click runs the first applicable action for the device, chosen by
        /// OpenClickedElement in its priority order.
        /// </summary>
        private void BindingCMDClickedNetworkDeviceTopo_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e == null || e.Parameter == null)
                return;
             
            var networkDevice = e.Parameter as VMDNetworkDevice;
            if (networkDevice != null)
            {
                OpenClickedElement(networkDevice);
            }
        }
        #endregion

        #region CMDClickedOnMediacenterTopo
        /// <summary>
        /// CommandBinding for command CMDClickedOnMediacenterTopo
        /// </summary>
        public CommandBinding BindingCMDClickedOnMediacenterTopo { get; private set; }
        private void BindCMDClickedOnMediacenterTopo()
        {
            this.BindingCMDClickedOnMediacenterTopo = new CommandBinding(CMDClickedOnMediacenterTopo);
            this.BindingCMDClickedOnMediacenterTopo.Executed += new ExecutedRoutedEventHandler(BindingCMDClickedOnMediacenterTopo_Executed);
        }
        /// <summary>
        /// Opens the media center without passing any device.
        /// </summary>
        private void BindingCMDClickedOnMediacenterTopo_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDOpenMedienCenter();
        }
        #endregion

        #region CMDBtnRefreshList
        /// <summary>
        /// CommandBinding for command CMDBtnRefreshList
        /// </summary>
        public CommandBinding BindingCMDBtnRefreshList { get; private set; }
        private void BindCMDBtnRefreshList()
        {
            // Unlike the other bindings, the handler is passed through the CommandBinding
            // constructor instead of being attached to Executed.
            this.BindingCMDBtnRefreshList = new CommandBinding(CMDBtnRefreshList, BindingCMDBtnRefreshList_Executed);
        }
        /// <summary>
        /// Starts a scan through vml and animates the button for 10000 ms; a period of -1 makes the
        /// timer fire once, and its callback sets the flag on a thread-pool thread.
        /// </summary>
        private void BindingCMDBtnRefreshList_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.TriggerServiceScan(false);
            BtnRefreshListIsAnimated.Value = true;
            _timerRefreshList = new Timer(o =>
            {
                BtnRefreshListIsAnimated.Value = false;
            }, null, _refreshTimeMs, -1);
        }

        /// <summary>
        /// All three levels of the selection wrapper are checked, because Value.Value is the actual
        /// device and any level may be null.
        /// </summary>
        private void _cctListChangeSelectedNWDDescription_Executed(object sender, object parameter)
        {
            if (this.SelectedNetworkDevice != null && this.SelectedNetworkDevice.Value != null && this.SelectedNetworkDevice.Value.Value != null)
            {
                VMDNetworkDevice nWDevice = this.SelectedNetworkDevice.Value.Value;

                vml.OnCMDChangeDescription(nWDevice);
                this.ReenableListUpdates();
            }
        }
        private void _cctListOpenSelectedNWDHttp_Executed(object sender, object parameter)
        {
            if ((this.SelectedNetworkDevice != null) && (this.SelectedNetworkDevice.Value != null) && (this.SelectedNetworkDevice.Value.Value != null))
                vml.OnCMDOpenHTTP(this.SelectedNetworkDevice.Value.Value);
        }
        /// <summary>
        /// Media-center devices open the media center instead of the device itself; every other
        /// device goes to OnCMDOpen.
        /// </summary>
        private void _cctListOpenSelectedNWD_Executed(object sender, object parameter)
        {
            if ((this.SelectedNetworkDevice != null) && (this.SelectedNetworkDevice.Value != null) && (this.SelectedNetworkDevice.Value.Value != null))
            {
                if (this.SelectedNetworkDevice.Value.Value.IsMedienCenterDevice)
                    vml.OnCMDOpenMedienCenter();
                else
                    vml.OnCMDOpen(this.SelectedNetworkDevice.Value.Value);
            }

        }
        /// <summary>
        /// The media entry corresponds to the UPnP capability check in
        /// CheckSetOpenNetworkDeviceCmdLinkVisibility.
        /// </summary>
        private void _cctListOpenSelectedNWDMedia_Executed(object sender, object parameter)
        {
            if (this.SelectedNetworkDevice != null && this.SelectedNetworkDevice.Value != null && this.SelectedNetworkDevice.Value.Value != null)
            {
                VMDNetworkDevice nWDevice = this.SelectedNetworkDevice.Value.Value;
                vml.OnCMDOpenMedia(nWDevice); 
                this.ReenableListUpdates();                
            }
        }

        /// <summary>
        /// SpW100 repeaters are checked first; any other device goes to the HomePlug update. The
        /// entry is only made visible when one of the two update checks succeeds.
        /// </summary>
        private void _cctListUpdateFirmwareSelectedNWD_Executed(object sender, object parameter)
        {
                if (this.SelectedNetworkDevice != null)
                {
                    if (this.SelectedNetworkDevice.Value != null)
                    {
                        if (this.SelectedNetworkDevice.Value.Value != null)
                        {
                            VMDNetworkDevice nwDevice = this.SelectedNetworkDevice.Value.Value;
                            if (vml.IsSpW100RepeaterUpdateable(nwDevice))
                            {
                                vml.UpdateSpW100RepeaterFirmware(nwDevice);
                            }
                            else
                                vml.UpdateHomePlugFirmware(nwDevice);
                        }
                    }
                }
        }
        #endregion
        #endregion

        #region Datasource

        public MViewType<string> ListChooserSelectedItem { get; set; }
        public MViewType<Visibility> ListTopologieVisibility { get; set; }
        public MViewType<Visibility> ListOverviewVisibility { get; set; }
        /// <summary>
        /// Outer wrapper holds the selected list item, inner wrapper holds the device; null at
        /// either level means nothing is selected.
        /// </summary>
        public MViewType<MViewType<VMDNetworkDevice>> SelectedNetworkDevice { get; set; }
        /// <summary>
        /// Items for the grouped list view; NetworkDevicesTopo holds the items for the topology
        /// view, which is grouped and custom-sorted.
        /// </summary>
        public CustomObservableCollection<MViewType<VMDNetworkDevice>> NetworkDevices { get; set; }
        public CustomObservableCollection<MViewType<VMDNetworkDevice>> NetworkDevicesTopo { get; set; }
        public MViewType<bool> IsEnabledOpenNetworkDeviceCmdLink { get; set; }
        public MViewType<Visibility> OpenNetworkDeviceCmdLinkVisibility { get; set; }
        public MViewType<string> TextLinkCMDChangeViewList { get; set; }
        public MViewType<Visibility> ChangeDescriptionCmdLinkVisibility { get; set; }
        public MViewType<bool> BtnRefreshListIsAnimated { get; set; }
        /// <summary>
        /// Created in the constructor and returned by CustomCommandTargetsList.
        /// </summary>
        private ObservableCollection<CustomCommandTarget> _customCommandTargetsList;

        /// <summary>
        /// Gets the custom command targets list.
        /// </summary>
        /// <value>The custom command targets list.</value>
        public ObservableCollection<CustomCommandTarget> CustomCommandTargetsList
        {
            get { return _customCommandTargetsList; }
        }
        

        #endregion

        #region Public methods

        /// <summary>
        /// Works only in topology view. It refreshes the view, marks default gateways, then per
        /// group sets first, last and separator flags. Example: items [A infrastructure, B, C] give
        /// A first with separator, B and C no separator, C last; if C is the default gateway, B
        /// becomes last instead.
        /// </summary>
        public void UpdateNetworkDevicesGroupPositions()
        {
            Debug("UpdateNetworkDevicesGroupPositions");

            if (_IsListViewActive)
                return;
            
            NetworkDevicesTopo.View.Refresh();
            DoDefaultGatewayStuff();

            Debug("set the top flag");
            ListCollectionView view = (ListCollectionView)this.NetworkDevicesTopo.View;
            // Groups is null when the view has no grouping, in which case no flags are touched.
            if (view.Groups == null)
                return;

            foreach (CollectionViewGroup group in view.Groups)
            {
                Debug(" Group: " + group.Name);
                MViewType<VMDNetworkDevice> lastItem = null;
                MViewType<VMDNetworkDevice> firstItem = null;
                
                if (group.Items == null)
                    continue;

                bool seperatorPending = true;
                bool onlyInfrastructureDevices = true;

                // Items with a null Value are skipped; if the item at index 0 is one of them, no
                // item in the group gets the first flag and firstItem stays null.
                foreach (MViewType<VMDNetworkDevice> item in group.Items)
                {
                    if (item.Value == null)
                        continue;

                    if (group.Items.IndexOf(item) == 0)
                    {
                        if (false == item.Value.IsFirstElementInGroup)
                            item.Value.IsFirstElementInGroup = true;

                        firstItem = item;
                    }
                    else if (item.Value.IsFirstElementInGroup)
                        item.Value.IsFirstElementInGroup = false;

                    if (false == item.Value.IsNetworkInfrastructureDevice)
                        onlyInfrastructureDevices = false;
                    
                    // At this point only the item at index 0 can have IsFirstElementInGroup, so at
                    // most one separator per group is set, and only when that item is an
                    // infrastructure device.
                    if (item.Value.IsFirstElementInGroup && item.Value.IsNetworkInfrastructureDevice && seperatorPending)
                    {
                        seperatorPending = false;
                        item.Value.HasNetwInfrastructureDeviceSeperator = true;
                    }
                    else
                        item.Value.HasNetwInfrastructureDeviceSeperator = false;


                    item.Value.IsLastElementInGroup = false;
                    lastItem = item;
                }
                // A separator makes no sense when every item is infrastructure, so it is cleared
                // for the whole group.
                if (onlyInfrastructureDevices)
                {
                    foreach (MViewType<VMDNetworkDevice> item in group.Items)
                    {
                        if (item.Value != null)
                            item.Value.HasNetwInfrastructureDeviceSeperator = false;
                    }
                }
                // A default gateway in first position hands the first flag to the item at index 1;
                // a single-item group keeps it on the gateway.
                if (firstItem != null)
                if (firstItem.Value.IsDefaultGW)
                {
                    if (group.Items.Count > 1)
                    {
                        var firstNew = group.Items[1] as MViewType<VMDNetworkDevice>;
                        firstNew.Value.IsFirstElementInGroup = true;
                        firstItem.Value.IsFirstElementInGroup = false;
                    }
                }

                // Every item's last flag was cleared in the loop above; here it goes to the final
                // item, or to the one before it when the final item is the default gateway.
                if (lastItem != null)
                    if (lastItem.Value != null)
                    {
                        if (lastItem.Value.IsDefaultGW)
                        {
                            if (group.Items.IndexOf(lastItem) > 0)
                            {
                                var secondLastIndex = group.Items.IndexOf(lastItem) - 1;
                                var secondLast = group.Items[secondLastIndex] as MViewType<VMDNetworkDevice>;
                                if (secondLast != null)
                                    secondLast.Value.IsLastElementInGroup = true;
                            }
                        }
                        else
                            lastItem.Value.IsLastElementInGroup = true;
                    }
            }
            
        }

        /// <summary>
        /// Adds a grouping by ConnectedTopoGroupName inside DeferRefresh so the view refreshes
        /// once; unlike the topology version it does not clear existing group descriptions first,
        /// and the constructor calls it once.
        /// </summary>
        public void SetGroupingAndFilter()
        {   
            ListCollectionView view = (ListCollectionView)this.NetworkDevices.View;
            using (view.DeferRefresh())
            {
                view.GroupDescriptions.Add(new PropertyGroupDescription(MViewType<VMDNetworkDevice>.Reflect((x => x.ConnectedTopoGroupName))));
            }
        }
        /// <summary>
        /// Clears both group and sort descriptions before grouping and assigning SorterTypeAndName
        /// as CustomSort, so calling it again leaves the same single grouping.
        /// </summary>
        public void SetGroupingAndFilterTopo()
        {
            ListCollectionView view = (ListCollectionView)this.NetworkDevicesTopo.View;
            using (view.DeferRefresh())
            {
                view.GroupDescriptions.Clear();
                view.GroupDescriptions.Add(new PropertyGroupDescription(MViewType<VMDNetworkDevice>.Reflect((x => x.ConnectedTopoGroupName))));

                view.SortDescriptions.Clear();
                SorterTypeAndName newSorter = new SorterTypeAndName();
                view.CustomSort=newSorter;
            }
        }

        /// <summary>
        /// While a filter is set, a selection that the filter would hide is reset to null; that
        /// reset raises this handler again, and with a null selection it only recomputes
        /// visibilities.
        /// </summary>
        void SelectedNetworkDevice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.SelectedNetworkDevice != null)
            {
                if (this.SelectedNetworkDevice.Value != null)
                {
                    if ((this.SelectedNetworkDevice.Value.Value != null) && (this.NetworkDevices.View.Filter != null))
                    {
                        if (this.FilterIVMDFilterVisibilityCallback(this.SelectedNetworkDevice.Value) == false)
                            this.SelectedNetworkDevice.Value = null;
                    }
                }
            }

            this.CheckSetOpenNetworkDeviceCmdLinkVisibility();
        }

        /// <summary>
        /// Everything starts collapsed and only opens up in list view with a device selected. A
        /// media-center device gets only Open; other devices always get Change description plus
        /// each capability vml reports. Firmware shows if either update check passes.
        /// </summary>
        private void CheckSetOpenNetworkDeviceCmdLinkVisibility()
        {
            var openVisibility = Visibility.Collapsed;
            var httpVisibility = Visibility.Collapsed;
            var changeDescrVisiblity = Visibility.Collapsed;
            var upnpVisiblity = Visibility.Collapsed;
            var firmwareVisiblity = Visibility.Collapsed;

            if (SelectedNetworkDevice != null)
            {
                if (SelectedNetworkDevice.Value != null)
                {
                    if (SelectedNetworkDevice.Value.Value != null)
                    {
                        if (_IsListViewActive)
                        {
                            if (SelectedNetworkDevice.Value.Value.IsMedienCenterDevice)
                            {
                                openVisibility = Visibility.Visible;
                            }
                            else
                            {
                                changeDescrVisiblity = Visibility.Visible;
                                if (vml.IsNetbiosOpenable(SelectedNetworkDevice.Value.Value))
                                    openVisibility = Visibility.Visible;
                                if (vml.IsHTTPOpenable(SelectedNetworkDevice.Value.Value))
                                    httpVisibility = Visibility.Visible;
                                if (vml.IsUPnPOpenable(SelectedNetworkDevice.Value.Value))
                                    upnpVisiblity = Visibility.Visible;
                                if (vml.IsHomeplugUpdateable(SelectedNetworkDevice.Value.Value))
                                    firmwareVisiblity = Visibility.Visible;
                                if(vml.IsSpW100RepeaterUpdateable(SelectedNetworkDevice.Value.Value))
                                    firmwareVisiblity = Visibility.Visible;
                            }
                        }
                    }
                }
            }
            // The Open and Change description values also drive the separate link visibilities, so
            // the menu and the links stay in step.
            _cctListOpenSelectedNWD.Visibility.Value = openVisibility;
            _cctListChangeSelectedNWDDescription.Visibility.Value = changeDescrVisiblity;

            OpenNetworkDeviceCmdLinkVisibility.Value = openVisibility;
            ChangeDescriptionCmdLinkVisibility.Value = changeDescrVisiblity;

            _cctListOpenSelectedNWDHttp.Visibility.Value = httpVisibility;
            _cctListOpenSelectedNWDMedia.Visibility.Value = upnpVisiblity;
            _cctListUpdateFirmwareSelectedNWD.Visibility.Value = firmwareVisiblity;
        }

        /// <summary>
        /// Unwraps both wrapper levels and ignores a null at any level.
        /// </summary>
        internal void OpenClickedElement(MViewType<MViewType<VMDNetworkDevice>> clickedNetworkDevice)
        {
            if (clickedNetworkDevice == null || clickedNetworkDevice.Value == null || clickedNetworkDevice.Value.Value == null)
                return;
            OpenClickedElement(clickedNetworkDevice.Value.Value);
        }
        /// <summary>
        /// The media center takes priority; other devices act only when signaled and visible,
        /// trying NetBIOS, HTTP, UPnP, HomePlug update and SpW100 update in that order and running
        /// only the first that applies. If none applies, nothing happens.
        /// </summary>
        internal void OpenClickedElement(VMDNetworkDevice clickedNetworkDevice)
        {
            var oldItem = SelectedNetworkDevice.Value;
            Debug("old item : " + oldItem);
            if (clickedNetworkDevice == null)
                return;
            
            if(clickedNetworkDevice.IsMedienCenterDevice)
            {
                vml.OnCMDOpenMedienCenter();
                return;
            }

            if (clickedNetworkDevice.IsSignaled && clickedNetworkDevice.VisibilityState == MVNetworkDeviceVisibility.visible)
            {
                if (vml.IsNetbiosOpenable(clickedNetworkDevice))
                {
                    vml.OnCMDOpen(clickedNetworkDevice);
                }
                else if (vml.IsHTTPOpenable(clickedNetworkDevice))
                {
                    vml.OnCMDOpenHTTP(clickedNetworkDevice);
                }
                else if (vml.IsUPnPOpenable(clickedNetworkDevice))
                {
                    vml.OnCMDOpenMedia(clickedNetworkDevice);
                }
                else if (vml.IsHomeplugUpdateable(clickedNetworkDevice))
                {
                    vml.UpdateHomePlugFirmware(clickedNetworkDevice);
                }
                else if (vml.IsSpW100RepeaterUpdateable(clickedNetworkDevice))
                {
                    vml.UpdateSpW100RepeaterFirmware(clickedNetworkDevice);
                }
            }
        }

        private Timer _completeRefreshTimer;
        /// <summary>
        /// A due time of 0 fires the first tick at once, then every refreshTimerInterval ms;
        /// StopTopoRefreshTimer dereferences the field, so it expects a prior start.
        /// </summary>
        public void StartTopoRefreshTimer()
        {
            _completeRefreshTimer = new Timer(completeRefreshTimerCB, null, 0, refreshTimerInterval);
        }
        public void StopTopoRefreshTimer()
        {
            _completeRefreshTimer.Dispose();
            _completeRefreshTimer = null;
        }
        /// <summary>
        /// Starts at DateTime.MinValue, so the first fp call always does the full update with
        /// clearing.
        /// </summary>
        private DateTime _lastRefreshWithListClearFromTimer;
        /// <summary>
        /// Runs on a thread-pool thread, so the work is queued onto vml's dispatcher at
        /// ApplicationIdle priority and runs only once the UI is idle.
        /// </summary>
        private void completeRefreshTimerCB(object state)
        {
            this.vml.GetDispatcher().BeginInvoke(DispatcherPriority.ApplicationIdle, new DispatcherOperationCallback(fp), null);
        }
        /// <summary>
        /// Per group, item 0's AdapterDefaultGW gives the gateway IP. The first item with that IP
        /// that is visible and signaled, in a group of more than one item, becomes IsDefaultGW and
        /// the others are cleared. Groups without a gateway IP keep their old IsDefaultGW flags.
        /// </summary>
        void DoDefaultGatewayStuff()
        {
            Debug("DoDefaultGatewayStuff");
            ListCollectionView view = (ListCollectionView)this.NetworkDevicesTopo.View;
            if (view.Groups == null)
                return;

            foreach (CollectionViewGroup group in view.Groups)
            {
                if (group.Items == null)
                    continue;

                MViewType<VMDNetworkDevice> defaultGW = null;
                string defaultGWIP = null;

                //PPPoE is first element, rest of network is other sorted the same way
                MViewType<VMDNetworkDevice> pppoe = group.Items[0] as MViewType<VMDNetworkDevice>;
                // item 0 is assumed to carry the adapter data, as the comment above says.
                if (pppoe != null && pppoe.Value.AdapterDefaultGW != null)
                {
                    defaultGWIP = pppoe.Value.AdapterDefaultGW;
                }

                if (defaultGWIP != null) // this is a container that contains the default GW
                {
                    foreach (MViewType<VMDNetworkDevice> item in group.Items)
                    {
                        // determine if the GW is connected right now, and if there's more than one item in the container
                        if (item.Value.IP == defaultGWIP && group.Items.Count > 1 && defaultGW == null && item.Value.VisibilityState==MVNetworkDeviceVisibility.visible && item.Value.IsSignaled == true)
                        {
                            defaultGW = item;
                            item.Value.IsDefaultGW = true;
                        }
                        else
                            item.Value.IsDefaultGW = false;
                    }

                    if (defaultGW != null)
                        SetGWInfosForEachElementInGroup(group, defaultGW.Value);
                    else
                        SetGWInfosForEachElementInGroup(group, null);
                }
                else
                    SetGWInfosForEachElementInGroup(group, null);
            }
        }

        /// <summary>
        /// With no gateway found, each call creates one placeholder Router device, and every item
        /// in that group shares it.
        /// </summary>
        private void SetGWInfosForEachElementInGroup(CollectionViewGroup group, VMDNetworkDevice gw)
        {
            if (gw == null)
                gw = new VMDNetworkDevice() { Type = MVNetworkDeviceType.Router };

            foreach (MViewType<VMDNetworkDevice> item in group.Items)
            {
                item.Value.OnlyComputerExtDefaultGW = gw;
            }
        }

        /// <summary>
        /// Items are visible unless they wrap a device that implements IVMDFilterVisibility and
        /// that device returns false; null or foreign items stay visible.
        /// </summary>
        private bool FilterIVMDFilterVisibilityCallback(object item)
        {
            bool visible = true;

            if (item == null)
                return visible;


            MViewType<VMDNetworkDevice> mvmd = item as MViewType<VMDNetworkDevice>;
            if (mvmd == null || mvmd.Value == null)
                return visible;

            IVMDFilterVisibility mvmdiscallback = mvmd.Value as IVMDFilterVisibility;
            if (mvmdiscallback != null)
                visible = mvmdiscallback.GetFilterVisibility();

            return visible;
        }

        /// <summary>
        /// Installs the same predicate on both views; a selection hidden by it is dropped the next
        /// time the selection changes.
        /// </summary>
        public void ActivateFilterOnNetworkDeviceLists()
        {
            NetworkDevices.View.Filter = new Predicate<object>(FilterIVMDFilterVisibilityCallback);
            NetworkDevicesTopo.View.Filter = new Predicate<object>(FilterIVMDFilterVisibilityCallback);
        }

        /// <summary>
        /// Removes the filters through the collections' own AddFilter with null, not by setting
        /// View.Filter.
        /// </summary>
        public void DeActivateFilterOnNetworkDeviceLists()
        {
            NetworkDevices.AddFilter(null);
            NetworkDevicesTopo.AddFilter(null);
        }

        /// <summary>
        /// Resets the animation flag immediately, whether or not the one-shot timer has already
        /// fired.
        /// </summary>
        public override void StopAnimations()
        {
            if (_timerRefreshList != null)
                _timerRefreshList.Dispose();
            this.BtnRefreshListIsAnimated.Value = false;
        }
        #endregion

        #region privat methods

        /// <summary>
        /// Has an empty body, so every Debug call in this class has no effect, although its string
        /// argument is still built.
        /// </summary>
        void Debug(string str)
        {
        }
        /// <summary>
        /// Full update with clearing at most every two minutes, light update otherwise. With 4000
        /// ms ticks: the first tick passes true, roughly the next 30 pass false, and the first tick
        /// after two minutes passes true again. Returns null because DispatcherOperationCallback
        /// requires a result.
        /// </summary>
        private object fp(object a)
        {
            if (DateTime.Now > _lastRefreshWithListClearFromTimer.AddMinutes(2))
            {
                vml.UpdateList(true);
                _lastRefreshWithListClearFromTimer=DateTime.Now;
            }
            else
            {
                vml.UpdateList(false);
            }
            return null;
        }
        #endregion

    }
}
