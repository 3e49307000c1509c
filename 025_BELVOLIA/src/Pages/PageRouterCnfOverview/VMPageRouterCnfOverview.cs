/*
 * View model for the router overview page. It exposes the router list, the selected router and a
 * set of visibility, enabled and text values for data binding, plus three routed commands whose
 * bindings the page registers. Each command handler forwards to the page logic object obtained
 * through GetVML and does nothing while none is available. A change of the selected router
 * recalculates the visibility values from the router's TR64 and hybrid flags. For a detected
 * router it also asks the logic to read further values. At design time the list is filled with
 * three sample routers.
 */
#region Using directives

using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using BELVOLIA.Pages;

using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.MView;


using BELVOLIA;
using BELVOLIA.Shared;
using System.ComponentModel;

#endregion

namespace BELVOLIA.Pages.PageRouterCnfOverview
{
	/// <summary>
	/// Das Viewmodell für die Routerübersicht.
	/// </summary>
    class VMPageRouterCnfOverview : VMPageBase
    {
        #region Properties

        #region RoutedCommands

        /// <summary>
        /// Static, so every instance and every view share the same command objects; the bindings
        /// built in the constructor attach this instance's handlers to them.
        /// </summary>
        public static readonly System.Windows.Input.RoutedCommand CMDOpnSelectedRouter =
            new System.Windows.Input.RoutedCommand("RoutedCommand_CMDOpenSelectedRouter", typeof(VMPageRouterCnfOverview));

        public static readonly System.Windows.Input.RoutedCommand CMDConfSelectedRouter =
            new System.Windows.Input.RoutedCommand("RoutedCommand_CMDConfSelectedRouter", typeof(VMPageRouterCnfOverview));

        public static readonly System.Windows.Input.RoutedCommand CMDBtn_Connect_Disconnect =
            new System.Windows.Input.RoutedCommand("RoutedCommand_CMDConnect_DisconnectRouter", typeof(VMPageRouterCnfOverview));
        #endregion

        /// <summary>
        /// die page logic
        /// </summary>
        public VMLPageRouterCnfOverview vml { get { return GetVML<VMLPageRouterCnfOverview>(); } }

        #region CommandBindings

        /// <summary>
        /// Set once in the constructor; the view adds it to its CommandBindings so that
        /// CMDOpnSelectedRouter raised within the page reaches the handler below.
        /// </summary>
        public CommandBinding BindingCMDOpnSelectedRouter { get; private set; }
        private void BindingCMDOpnSelectedRouter_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // vml is fetched anew through GetVML on each access; while it returns null the command
            // has no effect.
            if (vml != null)
            {
                vml.OnCMDOpenSelectedRouter();
            }
        }

        public CommandBinding BindingCMDConfSelectedRouter { get; private set; }
        private void BindingCMDConfSelectedRouter_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.OnCMDConfSelectedRouter();
        }

        /// <summary>
        /// The property name differs from its handler's name; the constructor links this binding to
        /// CMDBtn_Connect_Disconnect and BindingCMDConnect_DisconnectRouter_Executed.
        /// </summary>
        public CommandBinding BtnBindingCMD_Connect_Disconnect { get; private set; }
        private void BindingCMDConnect_DisconnectRouter_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.OnCMDBtn_Connect_Disconnect();
        }

        #endregion

        #region DataBinding Properties

        /// <summary>
        /// DataBinding
        /// the combobox selected item
        /// </summary>
        public MViewType<MViewType<VMDRouter>> SelectedNetworkDevice { get; set; }

        /// <summary>
        /// DataBinding
        /// Router in der Combobox
        /// </summary>
        public CustomObservableCollection<MViewType<VMDRouter>> Router { get; set; }
        /// <summary>
        /// DataBinding
        /// combobox is enabled
        /// </summary>
        public MViewType<bool> IsEnabledRouterSelection { get; set; }

        /// <summary>
        /// These are set by SelectedNetworkDevice_PropertyChanged from the selected router's flags;
        /// until a router is selected they keep the defaults from the constructor.
        /// </summary>
        public MViewType<System.Windows.Visibility> VisibilityActiveRouter { get; set; }
        public MViewType<System.Windows.Visibility> VisibilityActiveRouterNotHybrid { get; set; }
        public MViewType<System.Windows.Visibility> VisibilityRouterCombo { get; set; }

        public MViewType<System.Windows.Visibility> VisibilityNotTR64Router { get; set; }
        public MViewType<System.Windows.Visibility> VisibilityHybridTR64Router { get; set; }
        public MViewType<System.Windows.Visibility> VisibilityTR64Routerhint { get; set; }
        
        /// <summary>
        /// Initialised in the constructor from Strings; nothing in this class changes it
        /// afterwards.
        /// </summary>
        public MViewType<String> BtnConnect_Disconnect_Content { get; set; }

        public MViewType<String> Title { get; set; }
        #endregion

        #endregion

        /// <summary>
        /// create the router overview
        /// </summary>
        public VMPageRouterCnfOverview()
        {
            // Starts with a null selection, so the handler's null guard leaves the visibility
            // defaults untouched until a router is chosen; the subscription below ties every later
            // selection change to the visibility update.
            this.SelectedNetworkDevice = new MViewType<MViewType<VMDRouter>>(null);
            //Changes of the selection are important:
            this.SelectedNetworkDevice.PropertyChanged += new PropertyChangedEventHandler(SelectedNetworkDevice_PropertyChanged);
            
            this.IsEnabledRouterSelection = new MViewType<bool>(false);
            this.VisibilityActiveRouter = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Collapsed);
            this.VisibilityActiveRouterNotHybrid = new MViewType<System.Windows.Visibility>(Visibility.Collapsed);
            // Hidden rather than Collapsed keeps the combo's layout space reserved while it is
            // invisible; the TR64 hint is treated the same way, while the other panels start
            // Collapsed and take no space.
            this.VisibilityRouterCombo = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Hidden);
            this.VisibilityNotTR64Router = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Collapsed);
            this.VisibilityHybridTR64Router = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Collapsed);
            this.VisibilityTR64Routerhint = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Hidden);
            this.Router = new CustomObservableCollection<MViewType<VMDRouter>>();

            // Title text is looked up once here from Strings by its numeric id.
            this.Title = new MViewType<String>(Strings.Get(196));
            
            // Each binding pairs a static command with this instance's handler; only Executed is
            // wired here.
            this.BindingCMDOpnSelectedRouter = new CommandBinding(CMDOpnSelectedRouter);
            this.BindingCMDOpnSelectedRouter.Executed += new ExecutedRoutedEventHandler(BindingCMDOpnSelectedRouter_Executed);

            this.BindingCMDConfSelectedRouter = new CommandBinding(CMDConfSelectedRouter);
            this.BindingCMDConfSelectedRouter.Executed += new ExecutedRoutedEventHandler(BindingCMDConfSelectedRouter_Executed);

            this.BtnBindingCMD_Connect_Disconnect = new CommandBinding(CMDBtn_Connect_Disconnect);
            this.BtnBindingCMD_Connect_Disconnect.Executed += new ExecutedRoutedEventHandler(BindingCMDConnect_DisconnectRouter_Executed);

            this.BtnConnect_Disconnect_Content =new MViewType<string>(Strings.Get(1940));
            
            #region Init-Werte im Designmode!

            // Only in the designer: fills Router with sample entries so the layout shows data; at
            // runtime this constructor leaves the list empty.
            if (HelperDesignTime.IsInDesignTime)
            {
                Router.Add(new MViewType<VMDRouter>(new VMDRouter()
                {
                    ModelName = "AVM FRITZ!Box 7270",
                    DeviceID ="7001000-B51C20",
                    DownstreamBitRate ="21200 kBit/s",
                    UpstreamBitRate ="1650 kBit/s",
                    FirmwareVersion = "94.04.86",
                    IsSignaled =true,
                    IsWANConnected=true,
                    LocalIP ="192.168.178.1",
                    MAC ="12-23-34-45-56",
                    SerialNumber="2011-4-16 15:51:39.908396 ABCDEFG",
                    VisibilityState= MVRouterVisibility.unkown,
                    WANIP = "203.0.113.127"

                }));
                // The samples differ in VisibilityState and in the signalled and WAN-connected
                // flags, giving the designer contrasting cases to lay out.
                Router.Add(new MViewType<VMDRouter>(new VMDRouter()
                {
                    ModelName = "DrayTek Vigor2820Vn",
                    DeviceID = "7001000-B51C21",
                    DownstreamBitRate = "21200 kBit/s",
                    UpstreamBitRate = "21200 kBit/s",
                    FirmwareVersion = "3.7.3.2_NEH",
                    IsSignaled = true,
                    IsWANConnected = true,
                    LocalIP = "192.168.178.1",
                    MAC = "12-23-34-45-56",
                    SerialNumber = "N88875663",
                    VisibilityState = MVRouterVisibility.bridge ,
                    WANIP = "203.0.113.127" 

                }));

                Router.Add(new MViewType<VMDRouter>(new VMDRouter()
                {
                    ModelName = "AVM FRITZ!Box 7360",
                    DeviceID = "7001000-B51C22",
                    DownstreamBitRate = "16000 kBit/s",
                    UpstreamBitRate = "3000 kBit/s",
                    FirmwareVersion = "58.39.17",
                    IsSignaled = false,
                    IsWANConnected = false,
                    LocalIP = "203.0.113.4",
                    MAC = "12-23-34-45-56",
                    SerialNumber = "6500037022465",
                    VisibilityState = MVRouterVisibility.bridge ,
                    WANIP = "203.0.113.5" 

                }));
            }
            #endregion
        }

        /// <summary>
        /// setzt die Sichtbarkeiten passend zum selektierten Router und
        /// kümmert sich um das direkte Einlesen der Werte
        /// über UpdateAdditionalInformation, falls der Router bereits 
        /// erkannt ist
        /// </summary>
        void SelectedNetworkDevice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is the SelectedNetworkDevice wrapper itself, the only object this class
            // subscribes the handler to.
            MViewType<MViewType<VMDRouter>> vmDRouter = (MViewType<MViewType<VMDRouter>>)sender;

            // Three levels must be non-null: the outer wrapper, the selected entry and the router
            // inside it; clearing the selection therefore leaves all visibility values as they
            // were.
            if (vmDRouter != null && vmDRouter.Value != null && vmDRouter.Value.Value != null)
            {
                // For a TR64 router the hint and the active-router panel are shown. After all
                // assignments in this branch, a hybrid router gives HybridTR64 Visible and
                // ActiveRouterNotHybrid Collapsed. A non-hybrid router gives HybridTR64 Collapsed
                // and ActiveRouterNotHybrid Visible. NotTR64 always ends Collapsed.
                if (vmDRouter.Value.Value.IsTR64Router)
                {
                    VisibilityTR64Routerhint.Value =Visibility.Visible;
                    VisibilityActiveRouter.Value =Visibility.Visible;
                    if (vmDRouter.Value.Value.IsHybridTR64Router)
                    {
                       VisibilityHybridTR64Router.Value=Visibility.Visible;
                       VisibilityActiveRouterNotHybrid.Value=Visibility.Collapsed;
                
                    }
                    else
                    {
                       VisibilityActiveRouterNotHybrid.Value=Visibility.Visible;
                
                    }
                   // These resets run after the branch above, so the hybrid panel is collapsed
                   // here and made visible again just below when IsHybridTR64Router is true.
                   VisibilityNotTR64Router.Value=Visibility.Collapsed;
                   VisibilityHybridTR64Router.Value=Visibility.Collapsed;
                
                   if (vmDRouter.Value.Value.IsHybridTR64Router)
                   {
                       VisibilityHybridTR64Router.Value=Visibility.Visible;
                   }
                }
                else
                {
                    // For a non-TR64 router the hint becomes Hidden, keeping its space, and the
                    // active panel Collapsed; ActiveRouterNotHybrid ends Collapsed on both paths
                    // below.
                    VisibilityTR64Routerhint.Value=Visibility.Hidden;
                    VisibilityActiveRouter.Value=Visibility.Collapsed;
                
                
                    if (vmDRouter.Value.Value.IsHybridTR64Router)
                    {
                       VisibilityActiveRouterNotHybrid.Value=Visibility.Collapsed;
                       VisibilityHybridTR64Router.Value=Visibility.Visible;
                
                    }
                    else
                    {
                       VisibilityActiveRouterNotHybrid.Value=Visibility.Collapsed;
                
                    }
                    VisibilityNotTR64Router.Value=Visibility.Visible;
                   // This last assignment overrides the one above, so for a non-TR64 router
                   // HybridTR64 ends Collapsed whatever IsHybridTR64Router says, while NotTR64 is
                   // shown.
                   VisibilityHybridTR64Router.Value=Visibility.Collapsed;
                }
                
               // Only an already detected router has its further values read right away through
               // the page logic; an undetected one gets just the visibility update.
               if (vmDRouter.Value.Value.IsDetected)
               {
                   vml.UpdateAdditionalInformation(); 
                }
            }
            
         
        }
        
     }
} //end namespace
