/*
 * A view model for a page that lists the local PC's own shares and the shares found on the
 * network, with context-menu entries and routed commands that pass most work on to the page logic
 * object returned by vml. Changing SelectedOwnPCShare or SelectedNetworkShare fires
 * PropertyChanged handlers that work out which CustomCommandTarget entries are visible, so each
 * menu offers only actions that fit the selected item's state. The refresh commands start work
 * through vml, set an animation flag and arm a one-shot Timer that clears the flag again;
 * StopAnimations disposes those timers. Setting a default printer runs on a progress dialog's
 * worker thread, and the printer name and the error code travel through two fields. Each view
 * toggle flips a uint selector between 0 and 1 and swaps the link text.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using LORRAVEX.Model;
using BELVOLIA.Shared;
using MVShared.View;
using Welvetro.MSystemHlp.OS;
using DlgMisc;
using BELVOLIA.Pages.PageSettings;

namespace BELVOLIA.Pages.PageShares
{
  internal class VMPageShares : VMPageBase
  {
    #region Routedcommands

    /// <summary>
    /// Static routed commands raised by the view; each one reaches this instance only through the
    /// matching CommandBinding property that the constructor creates.
    /// </summary>
    public static readonly RoutedCommand CMDActivateDeactivateOwnSharing = new RoutedCommand("CMDActivateDeactivateOwnSharing", typeof(VMPageShares));
    public static readonly RoutedCommand CMDChangeViewOwnShares = new RoutedCommand("CMDChangeViewOwnShares", typeof(VMPageShares));
    public static readonly RoutedCommand CMDRefreshNetworkShares = new RoutedCommand("CMDRefreshNetworkShares", typeof(VMPageShares));
    public static readonly RoutedCommand CMDChangeViewNetworkShares = new RoutedCommand("CMDChangeViewNetworkShares", typeof(VMPageShares));
    public static readonly RoutedCommand CMDHintXPDefaultShareEnable = new RoutedCommand("CMDHintXPDefaultShareEnable", typeof(VMPageShares));
    public static readonly RoutedCommand CMDRefreshOwnShares = new RoutedCommand("CMDRefreshOwnShares", typeof(VMPageShares));

    #endregion

    /// <summary>
    /// One-shot timers that clear the refresh animation flags; the fields hold the most recently
    /// started timer so StopAnimations can dispose it.
    /// </summary>
    private Timer _timerRefreshOwnShares;
    private Timer _timerRefreshNetworkShares;
    public VMDNetworkShareCategory _mountedSharesCategory;
    private CustomCommandTarget _cctOwnPCShareChangeRightsForSelectedShare;
    private CustomCommandTarget _cctOwnPCShareCreateNewShare;
    private CustomCommandTarget _cctOwnPCShareDeleteSelected;
    private CustomCommandTarget _cctOwnPCShareOpenSelectedShare;
    private CustomCommandTarget _cctOwnPCShareSetSelectedPrinterToDefault;
    private CustomCommandTarget _cctNetworkSharesMountSelectedShare;
    private CustomCommandTarget _cctNetworkSharesOpenSelectedShare;
    private CustomCommandTarget _cctNetworkSharesUmountSelectedShare;
    private CustomCommandTarget _cctNetworkSharesMountSelectedPrinter;
    private CustomCommandTarget _cctNetworkSharesSetSelectedPrinterToDefault;
    private CustomCommandTarget _cctNetworkSharesLoginMediencenter;
    /// <summary>
    /// Results handed between SetDefaultPrinter and its worker callback: the name is written before
    /// the worker starts, and the error code is written by the worker and read afterwards by
    /// SetDefaultPrinter and by the network-share handler.
    /// </summary>
    private SystemErrorCodes _setDefaultPrinterError;
    private string _setDefaultPrinterPrinterName;
    /// <summary>
    /// Time in milliseconds a refresh button stays animated after its refresh command, used as the
    /// dueTime of a timer that fires once.
    /// </summary>
    private int _refreshTimeMs = 10000;
    /// <summary>
    /// Link texts for the view toggle: the Detail methods show the first text and the Kachel
    /// methods show the second.
    /// </summary>
    private string _kachelView2KachelBtnText = "Deinstallierte Drucker anzeigen";
    private string _kachelView2DetailBtnText = "Deinstallierte Drucker verstecken";
    #region Ctor

    /// <summary>
    /// Builds every bindable MViewType before any method that reads them is called, because the
    /// view-change helpers and selection handlers do nothing when their MViewType is still null.
    /// </summary>
    public VMPageShares()
    {
      _mountedSharesCategory = new VMDNetworkShareCategory();
      IsExpandedExp1 = new MViewType<bool>(true);
      IsExpandedExp2 = new MViewType<bool>(true);
      TextLinkCMDActivateDeactivateOwnSharing = new MViewType<string>(string.Empty);
      TextLinkCMDChangeViewOwnShares = new MViewType<string>(null);
      TextLinkCMDChangeViewNetworkShares = new MViewType<string>(null);
      ToolTipCMDActivateDeactivateOwnSharing = new MViewType<string>(null);
      NetworkShares = new CustomObservableCollection<MViewType<VMDNetworkShare>>();
      NetworkShares.DisableCollectionChangedEvents();
      ViewSelectorNetworkShares = new MViewType<uint>(0);
      SelectedNetworkShare = new MViewType<MViewType<VMDNetworkShare>>(null);
      // Subscribing here makes every later change of the selected network share recompute the
      // network menu's visibility.
      SelectedNetworkShare.PropertyChanged += this.SelectedNetworkShareValue_PropertyChanged;
      OwnPCShares = new CustomObservableCollection<MViewType<MVOwnPCShareEntry>>();
      SelectedOwnPCShare = new MViewType<MViewType<MVOwnPCShareEntry>>(null);
      SelectedOwnPCShare.PropertyChanged += this.SelectedOwnPCShare_PropertyChanged;

      CMDChangeNetworkTypeVisibility = new MViewType<Visibility>(Visibility.Visible);
      CMDHintXPDefaultShareEnableVisibility = new MViewType<Visibility>(Visibility.Visible);

      ViewSelectorOwnShares = new MViewType<uint>(0);

      BtnRefreshOwnSharesIsAnimated = new MViewType<bool>(false);
      BtnRefreshNetworkSharesIsAnimated = new MViewType<bool>(false);

      // Both calls set their selector to 1 and the link text to _kachelView2KachelBtnText.
      // ChangeViewOwnShares2Detail only does this because ViewSelectorOwnShares, created just
      // above, and both text links already exist at this point.
      ChangeViewNetworkShares2Detail();
      ChangeViewOwnShares2Detail();

      CMDActivateDeactivateOwnSharingVisibility = new MViewType<Visibility>(Visibility.Visible);

      BindingCMDRefreshNetworkShares = new CommandBinding(VMPageShares.CMDRefreshNetworkShares);
      BindingCMDRefreshNetworkShares.Executed += BindingCMDRefreshNetworkShares_Executed;
      BindingCMDChangeViewNetworkShares = new CommandBinding(VMPageShares.CMDChangeViewNetworkShares);
      BindingCMDChangeViewNetworkShares.Executed += this.BindingCMDChangeViewNetworkShares_Executed;
      BindingCMDActivateDeactivateOwnSharing = new CommandBinding(VMPageShares.CMDActivateDeactivateOwnSharing);
      BindingCMDActivateDeactivateOwnSharing.Executed += this.BindingCMDActivateDeactivateOwnSharing_Executed;

      BindingCMDChangeViewOwnShares = new CommandBinding(VMPageShares.CMDChangeViewOwnShares);
      BindingCMDChangeViewOwnShares.Executed += this.BindingCMDChangeViewOwnShares_Executed;
      BindingCMDHintXPDefaultShareEnable = new CommandBinding(VMPageShares.CMDHintXPDefaultShareEnable);
      BindingCMDHintXPDefaultShareEnable.Executed += this.BindingCMDHintXPDefaultShareEnable_Executed;
      
      // Unlike the other bindings, this one attaches its Executed handler through the
      // CommandBinding constructor.
      BindingCMDRefreshOwnShares = new CommandBinding(VMPageShares.CMDRefreshOwnShares, this.BindingCMDRefreshOwnShares_Executed);

      // Groups the NetworkShares view by the property path Category.CategoryName as it resolves on
      // each item.
      NetworkShares.View.GroupDescriptions.Add(new PropertyGroupDescription("Category.CategoryName"));

      _customCommandTargetsOwnPCShares = new ObservableCollection<CustomCommandTarget>();

      // The entries are added to the menu collection in the order they should appear. Only this
      // entry is made visible here; the selection-dependent entries get their visibility from
      // SelectedOwnPCShare_PropertyChanged.
      _cctOwnPCShareCreateNewShare = new CustomCommandTarget("Neue, lokale Freigabe hinzufügen...", ImageLoaderExt.GetImageFromEnum(ImagesEnum.Share16x16), "Öffnet den Assistent zum Erstellen einer neuen, lokalen Freigabe.");
      _cctOwnPCShareCreateNewShare.Visibility.Value = Visibility.Visible;
      _cctOwnPCShareCreateNewShare.IsStaticElement.Value = true;
      _cctOwnPCShareCreateNewShare.Executed += new CustomMenuItemEventHandler(_cctOwnPCShareCreateNewShare_Executed);

      _cctOwnPCShareOpenSelectedShare = new CustomCommandTarget("Freigabe auf diesem PC öffnen", ImageLoaderExt.GetImageFromEnum(ImagesEnum.ExploreFolder), "Öffnet den Windows Explorer am angegebenen Ort.");
      _cctOwnPCShareOpenSelectedShare.Executed += new CustomMenuItemEventHandler(_cctOwnPCShareOpenSelectedShare_Executed);

      _cctOwnPCShareSetSelectedPrinterToDefault = new CustomCommandTarget("Diesen Drucker als XP-Standarddrucker eintragen", ImageLoaderExt.GetImageFromEnum(ImagesEnum.PrinterSettings), null);
      _cctOwnPCShareSetSelectedPrinterToDefault.Executed += new CustomMenuItemEventHandler(_cctOwnPCShareSetSelectedPrinterToDefault_Executed);

      _cctOwnPCShareChangeRightsForSelectedShare = new CustomCommandTarget("Rechte für diese Freigabe ändern...", ImageLoaderExt.GetImageFromEnum(ImagesEnum.ShareEdit), "Öffnet den Assistent mit dem Sie die Rechte für die ausgewählte Freigabe ändern können.");
      _cctOwnPCShareChangeRightsForSelectedShare.Executed += new CustomMenuItemEventHandler(_cctOwnPCShareChangeRightsForSelectedShare_Executed);

      _cctOwnPCShareDeleteSelected = new CustomCommandTarget("Entferne ausgewählte Freigabe", ImageLoaderExt.GetImageFromEnum(ImagesEnum.ShareRemove), "Die ausgewählte Freigabe wird von diesem PC entfernt. Beachten Sie bitte, dass die Freigabe nach dem Entfernen auch auf anderen PCs nicht mehr erreichbar ist, da sie ja dort nicht mehr angeboten wird.");
      _cctOwnPCShareDeleteSelected.Executed += new CustomMenuItemEventHandler(_cctOwnPCShareDeleteSelected_Executed);

      // Menu order for own shares: create, open, set default printer, change rights, delete.
      _customCommandTargetsOwnPCShares.Add(_cctOwnPCShareCreateNewShare);
      _customCommandTargetsOwnPCShares.Add(_cctOwnPCShareOpenSelectedShare);
      _customCommandTargetsOwnPCShares.Add(_cctOwnPCShareSetSelectedPrinterToDefault);
      _customCommandTargetsOwnPCShares.Add(_cctOwnPCShareChangeRightsForSelectedShare);
      _customCommandTargetsOwnPCShares.Add(_cctOwnPCShareDeleteSelected);

      _customCommandTargetsNetworkShares = new ObservableCollection<CustomCommandTarget>();

      _cctNetworkSharesOpenSelectedShare = new CustomCommandTarget("Freigabe auf diesem PC öffnen", ImageLoaderExt.GetImageFromEnum(ImagesEnum.ExploreFolder), "Öffnet den Windows Explorer am angegebenen Ort.");
      _cctNetworkSharesOpenSelectedShare.Executed += new CustomMenuItemEventHandler(_cctNetworkSharesOpenSelectedShare_Executed);
      _cctNetworkSharesMountSelectedShare = new CustomCommandTarget("Diese Freigabe verbinden", ImageLoaderExt.GetImageFromEnum(ImagesEnum.CDMount), "Löst eine Neuverbindung der ausgewählten Freigabe aus.");
      _cctNetworkSharesMountSelectedShare.Executed += new CustomMenuItemEventHandler(_cctNetworkSharesMountSelectedShare_Executed);
      _cctNetworkSharesUmountSelectedShare = new CustomCommandTarget("Diese Freigabe trennen", ImageLoaderExt.GetImageFromEnum(ImagesEnum.CDUmount), "Löst eine Neuverbindung der ausgewählten Freigabe aus.");
      _cctNetworkSharesUmountSelectedShare.Executed += new CustomMenuItemEventHandler(_cctNetworkSharesUmountSelectedShare_Executed);

      _cctNetworkSharesMountSelectedPrinter = new CustomCommandTarget("Diese Freigabe installieren", ImageLoaderExt.GetImageFromEnum(ImagesEnum.PrintConnect), null);
      _cctNetworkSharesMountSelectedPrinter.Executed += new CustomMenuItemEventHandler(_cctNetworkSharesMountSelectedPrinter_Executed);

      _cctNetworkSharesSetSelectedPrinterToDefault = new CustomCommandTarget("Diesen Drucker als XP-Standarddrucker eintragen", ImageLoaderExt.GetImageFromEnum(ImagesEnum.PrinterSettings), null);
      _cctNetworkSharesSetSelectedPrinterToDefault.Executed += new CustomMenuItemEventHandler(_cctNetworkSharesSetSelectedPrinterToDefault_Executed);

      // The login entry is static, like the create-new entry; UpdateMediencenterLinkVisibility
      // shows or hides it based on a login status passed in by the caller.
      _cctNetworkSharesLoginMediencenter = new CustomCommandTarget("Anmelden bei der SELROLIA-Diagnosezentrale", ImageLoaderExt.GetImageFromEnum(ImagesEnum.Login24x24), null);
      _cctNetworkSharesLoginMediencenter.Executed += new CustomMenuItemEventHandler(_cctNetworkSharesLoginMediencenter_Executed);
      _cctNetworkSharesLoginMediencenter.IsStaticElement.Value = true;

      // Menu order for network shares: login first, then open, connect, disconnect, set default
      // printer and install printer.
      _customCommandTargetsNetworkShares.Add(_cctNetworkSharesLoginMediencenter);
      _customCommandTargetsNetworkShares.Add(_cctNetworkSharesOpenSelectedShare);
      _customCommandTargetsNetworkShares.Add(_cctNetworkSharesMountSelectedShare);
      _customCommandTargetsNetworkShares.Add(_cctNetworkSharesUmountSelectedShare);
      _customCommandTargetsNetworkShares.Add(_cctNetworkSharesSetSelectedPrinterToDefault);
      _customCommandTargetsNetworkShares.Add(_cctNetworkSharesMountSelectedPrinter); 
      #region Add_DEBUG_Fake_Elements

      // Only in the designer, a sample share is added so the grouped list has content to render.
      if (HelperDesignTime.IsInDesignTime)
      {
        VMDNetworkShare test = new VMDNetworkShare();
        test.DeviceName = @"DDS-INT";
        test.DNSName = @"DDS-INT";
        test.Category = new VMDNetworkShareCategory();
        test.Category.CategoryName = @"Kategorie eins";
        this.NetworkShares.Add(new MViewType<VMDNetworkShare>(test));
      }
      #endregion
    }

     #endregion

    /// <summary>
    /// The page logic object for this view model, fetched through GetVML every time it is read.
    /// Most commands and menu entries forward their work to it.
    /// </summary>
    public VMLPageShares vml
    {
      get
      {
        return GetVML<VMLPageShares>();
      }
    }
    #region Databingingmemers

    /// <summary>
    /// Bindable state for the page. Each value is wrapped in an MViewType so the view binds to
    /// .Value, and handlers check the wrapper and its Value separately.
    /// </summary>
    public MViewType<bool> IsExpandedExp1 { get; set; } 
    public MViewType<bool> IsExpandedExp2 { get; set; }
    public MViewType<string> TextLinkCMDActivateDeactivateOwnSharing { get; set; }
    public MViewType<string> ToolTipCMDActivateDeactivateOwnSharing { get; set; }
    public MViewType<string> TextLinkCMDChangeViewOwnShares { get; set; }
    public MViewType<string> TextLinkCMDChangeViewNetworkShares { get; set; }

    /// <summary>
    /// 0 or 1; BindingCMDChangeViewNetworkShares_Executed flips it, and the view decides what each
    /// value shows.
    /// </summary>
    public MViewType<uint> ViewSelectorNetworkShares { get; set; }
    /// <summary>
    /// A wrapper around the selected wrapped share: Value is null when nothing is selected, and
    /// Value.Value is the share itself, which may also be null.
    /// </summary>
    public MViewType<MViewType<VMDNetworkShare>> SelectedNetworkShare { get; set; }
    public CustomObservableCollection<MViewType<VMDNetworkShare>> NetworkShares { get; set; }

    public CustomObservableCollection<MViewType<MVOwnPCShareEntry>> OwnPCShares { get; set; }
    public MViewType<MViewType<MVOwnPCShareEntry>> SelectedOwnPCShare { get; set; }

    public MViewType<Visibility> CMDChangeNetworkTypeVisibility { get; set; }
    public MViewType<Visibility> CMDHintXPDefaultShareEnableVisibility { get; set; }

    public MViewType<uint> ViewSelectorOwnShares { get; set; }
    public MViewType<Visibility> CMDActivateDeactivateOwnSharingVisibility { get; set; }
    public MViewType<bool> BtnRefreshOwnSharesIsAnimated { get; set; }
    public MViewType<bool> BtnRefreshNetworkSharesIsAnimated { get; set; }

    /// <summary>
    /// Menu items shown for the own-shares list. Their Visibility is changed in place by the
    /// selection handlers rather than by adding or removing items.
    /// </summary>
    private ObservableCollection<CustomCommandTarget> _customCommandTargetsOwnPCShares;
    public ObservableCollection<CustomCommandTarget> CustomCommandTargetsOwnPCShares
    {
      get { return _customCommandTargetsOwnPCShares; }
    }

    private ObservableCollection<CustomCommandTarget> _customCommandTargetsNetworkShares;
    public ObservableCollection<CustomCommandTarget> CustomCommandTargetsNetworkShares
    {
      get { return _customCommandTargetsNetworkShares; }
    }

    #endregion
    #region Routedcommands

    public CommandBinding BindingCMDChangeViewOwnShares { get; private set; }
    /// <summary>
    /// Toggles the own-shares view. When the selector is 0, the Detail method sets it to 1; when it
    /// is 1, the Kachel method sets it to 0. Any other value leaves the view unchanged.
    /// </summary>
    void BindingCMDChangeViewOwnShares_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if (ViewSelectorOwnShares != null)
      {
        if (ViewSelectorOwnShares.Value == 0)
        {
          ChangeViewOwnShares2Detail();
          return;
        }
        if (ViewSelectorOwnShares.Value == 1)
        {
          ChangeViewOwnShares2Kachel();
          return;
        }
      }
    }

    /// <summary>
    /// Sets the own-shares selector to 1 and shows _kachelView2KachelBtnText. The guards test the
    /// network-share members, so this runs whenever those exist.
    /// </summary>
    public void ChangeViewOwnShares2Detail()
    {
      if (ViewSelectorNetworkShares == null) return;
      if (TextLinkCMDChangeViewNetworkShares != null)
      {
        ViewSelectorOwnShares.Value = 1;
        TextLinkCMDChangeViewOwnShares.Value = _kachelView2KachelBtnText;
      }
    }

    /// <summary>
    /// Sets the own-shares selector to 0 and shows _kachelView2DetailBtnText, but only when both
    /// own-share wrappers exist.
    /// </summary>
    public void ChangeViewOwnShares2Kachel()
    {
      if (ViewSelectorOwnShares != null && TextLinkCMDChangeViewOwnShares != null)
      {
        ViewSelectorOwnShares.Value = 0;
        TextLinkCMDChangeViewOwnShares.Value = _kachelView2DetailBtnText;
      }
    }

    public CommandBinding BindingCMDActivateDeactivateOwnSharing { get; private set; }
    private void BindingCMDActivateDeactivateOwnSharing_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      vml.OnCMDActivateDeactivateOwnSharing();
    }

    public CommandBinding BindingCMDRefreshNetworkShares { get; private set; }
    /// <summary>
    /// The flag is set before the refresh call and cleared by a timer that fires once after
    /// _refreshTimeMs, for example 10000 ms, on a thread-pool thread. The button stays animated for
    /// that fixed time, not until the refresh ends.
    /// </summary>
    private void BindingCMDRefreshNetworkShares_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      BtnRefreshNetworkSharesIsAnimated.Value = true;
      vml.OnCMDRefreshNetworkShares();
      // A new timer replaces the field on every execution, so StopAnimations reaches only the
      // timer started last.
      _timerRefreshNetworkShares = new Timer((o) => { BtnRefreshNetworkSharesIsAnimated.Value = false; }, null, _refreshTimeMs, Timeout.Infinite);
    }

    public CommandBinding BindingCMDChangeViewNetworkShares { get; private set; }
    /// <summary>
    /// Toggles the network-shares view the same way as the own-shares toggle: 0 goes to Detail,
    /// which sets 1, and 1 goes to Kachel, which sets 0.
    /// </summary>
    private void BindingCMDChangeViewNetworkShares_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if (ViewSelectorNetworkShares != null)
      {
        if (ViewSelectorNetworkShares.Value == 0)
        {
          ChangeViewNetworkShares2Detail();
          return;
        }
        if (ViewSelectorNetworkShares.Value == 1)
        {
          ChangeViewNetworkShares2Kachel();
          return;
        }
      }
    }

    /// <summary>
    /// Sets the network selector to 0 and shows _kachelView2DetailBtnText.
    /// </summary>
    public void ChangeViewNetworkShares2Kachel()
    {
      if (ViewSelectorNetworkShares != null)
      {
        if (TextLinkCMDChangeViewNetworkShares != null)
        {
          ViewSelectorNetworkShares.Value = 0;
          TextLinkCMDChangeViewNetworkShares.Value = _kachelView2DetailBtnText;
        }
      }
    }

    /// <summary>
    /// Sets the network selector to 1 and shows _kachelView2KachelBtnText; the constructor calls
    /// this to choose the starting view.
    /// </summary>
    public void ChangeViewNetworkShares2Detail()
    {
      if (ViewSelectorNetworkShares == null) return;
      if (TextLinkCMDChangeViewNetworkShares != null)
      {
        ViewSelectorNetworkShares.Value = 1;
        TextLinkCMDChangeViewNetworkShares.Value = _kachelView2KachelBtnText;
      }
    }

    public CommandBinding BindingCMDHintXPDefaultShareEnable { get; private set; }
    void BindingCMDHintXPDefaultShareEnable_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if (vml != null)
      {
        vml.OnCMDHintXPDefaultShareEnable();
      }
    }

    public CommandBinding BindingCMDRefreshOwnShares { get; private set; }
    /// <summary>
    /// Asks vml for a scan with the argument false, then animates the refresh button for
    /// _refreshTimeMs, the same way as the network refresh.
    /// </summary>
    void BindingCMDRefreshOwnShares_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      vml.TriggerServiceScan(false);

      BtnRefreshOwnSharesIsAnimated.Value = true;
      _timerRefreshOwnShares = new Timer((o) => { BtnRefreshOwnSharesIsAnimated.Value = false; }, null, _refreshTimeMs, Timeout.Infinite);

    }

    #endregion

    #region HelperMethods

    private void _cctOwnPCShareCreateNewShare_Executed(object sender, object parameter)
    {
      vml.OnCMDCreateNewOwnShare();
    }

    /// <summary>
    /// The own-share menu handlers act only when a row is selected; they pass the inner entry,
    /// which may itself be null, on to vml.
    /// </summary>
    private void _cctOwnPCShareOpenSelectedShare_Executed(object sender, object parameter)
    {
      if (SelectedOwnPCShare.Value != null)
      {
        vml.OnCMDOpenSelectedOwnShare(SelectedOwnPCShare.Value.Value);
      }
    }

    private void _cctOwnPCShareSetSelectedPrinterToDefault_Executed(object sender, object parameter)
    {
      // The inner entry is checked too, because its Name is read here. The own-shares list is
      // refreshed only when setting the default printer returned NO_ERROR.
      if (SelectedOwnPCShare.Value != null && SelectedOwnPCShare.Value.Value != null)
      {
        SystemErrorCodes status = SetDefaultPrinter(SelectedOwnPCShare.Value.Value.Name);
        if (status == SystemErrorCodes.NO_ERROR)
        {
          vml.RefreshOwnPCShares();
        }
      }
    }

    private void _cctOwnPCShareChangeRightsForSelectedShare_Executed(object sender, object parameter)
    {
      if (SelectedOwnPCShare.Value != null)
      {
        vml.OnCMDChangeRightsForSelectedOwnShare(SelectedOwnPCShare.Value.Value);
      }
    }

    private void _cctOwnPCShareDeleteSelected_Executed(object sender, object parameter)
    {
      if (SelectedOwnPCShare.Value != null)
      {
        vml.CMDDeleteSelectedOwnShare(SelectedOwnPCShare.Value.Value);
      }
    }

    /// <summary>
    /// Disconnects only a share that is mounted locally or is itself a mounted-share element, and
    /// passes vml its LocalMountPath. After success both connect and disconnect entries are hidden,
    /// because stateUndefined is true, until the selection changes again.
    /// </summary>
    private void _cctNetworkSharesUmountSelectedShare_Executed(object sender, object parameter)
    {
      if (SelectedNetworkShare.Value != null)
      {
        if (SelectedNetworkShare.Value.Value != null && (SelectedNetworkShare.Value.Value.IsLocallyMounted || SelectedNetworkShare.Value.Value.IsMountedShareElement))
        {
          bool isUmounted = vml.OnCMDUnmountShare(SelectedNetworkShare.Value.Value.LocalMountPath);
          if (isUmounted)
          {
            UpdateMountUnmountLinkVisiblity(null, true);
          }
        }
      }
    }

    /// <summary>
    /// Connects the selected share through vml. The path comes from
    /// GetPathToMountSelectedNetworkShare and is null when the share cannot be opened. After
    /// success both mount entries are hidden, as after a disconnect.
    /// </summary>
    private void _cctNetworkSharesMountSelectedShare_Executed(object sender, object parameter)
    {
      if (SelectedNetworkShare.Value == null || SelectedNetworkShare.Value.Value == null)
      {
        return;
      }
      string pathToMount = GetPathToMountSelectedNetworkShare();
      bool ok = vml.OnCMDMountShare(pathToMount);
      if (!ok)
      {
        return;
      }
      UpdateMountUnmountLinkVisiblity(null, true);
    }

    private void _cctNetworkSharesOpenSelectedShare_Executed(object sender, object parameter)
    {
      OpenSelectedNetworkShare();
    }

    /// <summary>
    /// Shared by the menu entry and the double-click path. An installed printer opens its print
    /// queue dialog; any other share opens in the folder dialog only when IsSelectedShareOpenable
    /// holds and a path is found. Otherwise nothing happens.
    /// </summary>
    private void OpenSelectedNetworkShare()
    {
      if (SelectedNetworkShare.Value != null && SelectedNetworkShare.Value.Value != null)
      {
        if (SelectedNetworkShare.Value.Value.IsPrinter && SelectedNetworkShare.Value.Value.IsPrinterInstalled)
        {
          SystemErrorCodes status = Welvetro.MSystemHlp.PrinterHelper.PrintJobQueueDlg(IntPtr.Zero, SelectedNetworkShare.Value.Value.PrinterName4APIs);
          return;
        }
        else
        {
          if (IsSelectedShareOpenable())
          {
            string pathToOpen = GetPathToOpenInExplorerFromSelectedNetworkShare();
            if (pathToOpen == null)
            {
              return;
            }
            // The dialog is owned by vml.SafeOwner(), with a fixed title and a text that names the
            // path being opened.
            ExploreFolderDlgParams param = ExploreFolderDlgParams.Params(pathToOpen, ShareViewerCustomActions.OK);
            param.DlgTitle = @"Freigabe öffnen";
            param.DlgText = @"Der folgende Pfad wird geöffnet: " + pathToOpen.ToString();
            SystemErrorCodes rc = ExploreFolderDlg.ExploreFolder(vml.SafeOwner(), param);
          }
        }
      }
    }

    /// <summary>
    /// Acts only on a selected printer that is installed and not yet the default. Success is judged
    /// by _setDefaultPrinterError, the same value SetDefaultPrinter returned into rc, and only then
    /// are the network shares refreshed.
    /// </summary>
    private void _cctNetworkSharesSetSelectedPrinterToDefault_Executed(object sender, object parameter)
    {
      if (SelectedNetworkShare.Value == null || SelectedNetworkShare.Value.Value == null)
      {
        return;
      }
      if (!(SelectedNetworkShare.Value.Value.IsPrinter) || SelectedNetworkShare.Value.Value.IsPrinterDefault || !(SelectedNetworkShare.Value.Value.IsPrinterInstalled))
      {
        return;
      }

      SystemErrorCodes rc = SetDefaultPrinter(SelectedNetworkShare.Value.Value.PrinterName4APIs);
      if (_setDefaultPrinterError != SystemErrorCodes.NO_ERROR)
      {
        return;
      }
      vml.OnCMDRefreshNetworkShares();
    }

    /// <summary>
    /// Stores the name in a field for the worker callback, then runs
    /// DlgProgressWorkerThread_SetDefaultPrinter on a progress dialog that cannot be cancelled and
    /// is owned by the page's window. It returns whatever the worker last wrote to
    /// _setDefaultPrinterError.
    /// </summary>
    private SystemErrorCodes SetDefaultPrinter(string printerName)
    {
      _setDefaultPrinterPrinterName = printerName;
      DlgTProgress dlg = new DlgTProgress();
      bool ok = HelperWindow.SetWndOwnerSafe(dlg, vml._PM.wndOwnable);
      dlg.DialogText = @"Die Systemvariablen werden umgesetzt, bitte warten..";
      dlg.CancelAllowed = false;
      DlgProgressSettings settings = new DlgProgressSettings();
      ok = dlg.RunWorkerThread(settings, this.DlgProgressWorkerThread_SetDefaultPrinter);

      return _setDefaultPrinterError;
    }

    /// <summary>
    /// Runs on the BackgroundWorker thread. It reads the printer name field and writes the printer
    /// helper's result code back into _setDefaultPrinterError; the sender and argument casts are
    /// not used further.
    /// </summary>
    private void DlgProgressWorkerThread_SetDefaultPrinter(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      var bw = (System.ComponentModel.BackgroundWorker)sender;
      var param = (DlgProgressSettings)e.Argument;
      _setDefaultPrinterError = Welvetro.MSystemHlp.PrinterHelper.SetDefaultPrinter(_setDefaultPrinterPrinterName);
    }

    /// <summary>
    /// Opens the printer-connect dialog only for a selected printer that is not installed yet,
    /// using its complete NetBIOS printer path. The returned code is not checked.
    /// </summary>
    private void _cctNetworkSharesMountSelectedPrinter_Executed(object sender, object parameter)
    {
      if (SelectedNetworkShare.Value == null || SelectedNetworkShare.Value.Value == null)
      {
        return;
      }
      if (!(SelectedNetworkShare.Value.Value.IsPrinter) || SelectedNetworkShare.Value.Value.IsPrinterInstalled)
      {
        return;
      }
      string path = SelectedNetworkShare.Value.Value.GetCompleteNetbiosPrinterPath();
      SystemErrorCodes rc = Welvetro.MSystemHlp.PrinterHelper.ConnectToPrinterDlg(IntPtr.Zero, path);
    }

    /// <summary>
    /// Navigates to page 19 with KillStack set, then sends that page a notification whose payload
    /// is SettingsExpander.SELROLIAServices. The navigation must run first so the notification
    /// reaches the page that is now current.
    /// </summary>
    private void _cctNetworkSharesLoginMediencenter_Executed(object sender, object parameter)
    {
      VMLPageMngCMDParameter parameterND = new VMLPageMngCMDParameter() { TargetPage = 19, KillStack = true };
      NavigationCMDs.VMLPageMngCMD.Execute(parameterND, null);
      VMLPageMngCMDNotifyPageParameter parameterNEG = new VMLPageMngCMDNotifyPageParameter() { TargetPage = 19, Payload = SettingsExpander.SELROLIAServices };
      NavigationCMDs.VMLPageMngCMDNotifyPage.Execute(parameterNEG, null);
    }

    /// <summary>
    /// Installs FilterIVMDFilterVisibilityCallback as the view filter, so each item's own
    /// GetFilterVisibility decides whether it is listed.
    /// </summary>
    public void ActivateFilterOnNetworkDeviceLists()
    {
      NetworkShares.View.Filter = new Predicate<object>(this.FilterIVMDFilterVisibilityCallback);
    }

    /// <summary>
    /// Passes null to the collection's AddFilter instead of setting View.Filter directly.
    /// </summary>
    public void DeActivateFilterOnNetworkDeviceLists()
    {
      NetworkShares.AddFilter(null);
    }

    /// <summary>
    /// Lets items through by default: a null item, an item of another type, an empty wrapper, or a
    /// share that does not implement IVMDFilterVisibility stays visible. Only a share implementing
    /// that interface can hide itself.
    /// </summary>
    private bool FilterIVMDFilterVisibilityCallback(object item)
    {
      bool isVisibleInList = true;
      if (item == null)
      {
        return isVisibleInList;
      }
      MViewType<VMDNetworkShare> viewType = item as MViewType<VMDNetworkShare>;
      if (viewType == null)
      {
        return isVisibleInList;
      }
      if (viewType.Value == null)
      {
        return isVisibleInList;
      }
      IVMDFilterVisibility filter = viewType.Value as IVMDFilterVisibility;
      if (filter != null)
      {
        isVisibleInList = filter.GetFilterVisibility();
      }
      return isVisibleInList;
    }

    /// <summary>
    /// Returns PathToOpenInExplorer only when the share is openable, meaning signaled and in
    /// DetailList, and CanShareBeOpened holds. Otherwise it returns null.
    /// </summary>
    private string GetPathToMountSelectedNetworkShare()
    {
      string path = null;
      if (IsSelectedShareOpenable())
      {
        if (SelectedNetworkShare.Value.Value.CanShareBeOpened)
        {
           path = SelectedNetworkShare.Value.Value.PathToOpenInExplorer;
        }
      }
      return path;
    }

    /// <summary>
    /// The second check alone decides the result: the path is returned whenever CanShareBeOpened
    /// holds, and null otherwise. The share is dereferenced without a null check, and the only
    /// caller invokes this after IsSelectedShareOpenable has returned true.
    /// </summary>
    string GetPathToOpenInExplorerFromSelectedNetworkShare()
    {
      string pathToOpen = null;
      if (IsSelectedShareOpenable())
      {
        if (SelectedNetworkShare.Value.Value.CanShareBeOpened)
        {
          pathToOpen = SelectedNetworkShare.Value.Value.PathToOpenInExplorer;
        }
      }
      if (SelectedNetworkShare.Value.Value.CanShareBeOpened)
      {
        pathToOpen = SelectedNetworkShare.Value.Value.PathToOpenInExplorer;
      }
      return pathToOpen;
    }

    /// <summary>
    /// True only when every level of the selection is non-null, the share is signaled and its
    /// VisibilityState is DetailList. For example, a signaled share in any other visibility state
    /// returns false.
    /// </summary>
    bool IsSelectedShareOpenable()
    {
      bool openable = false;
      if (SelectedNetworkShare != null)
      {
        if (SelectedNetworkShare.Value != null)
        {
          if (SelectedNetworkShare.Value.Value != null)
          {
            if (SelectedNetworkShare.Value.Value.IsSignaled)
            {
              if (SelectedNetworkShare.Value.Value.VisibilityState == MVNetworkDeviceVisibility.DetailList)
              {
                openable = true;
              }
            }
            else
            {
               openable = false;
            }
           }   
          }
        }
      else
      {
        openable = false;
      }
      return openable;
    }

    /// <summary>
    /// Double-clicking an own share opens it through vml whenever a row is selected.
    /// </summary>
    internal void SelectedOwnPcShareDoubleClicked()
    {
      if (SelectedOwnPCShare.Value != null)
      {
        vml.OnCMDOpenSelectedOwnShare(SelectedOwnPCShare.Value.Value);
      }
      
    }

    /// <summary>
    /// Double-clicking a printer that is not installed, is signaled and is in DetailList opens the
    /// connect dialog; every other share goes through OpenSelectedNetworkShare.
    /// </summary>
    internal void SelectedNetworkShareDoubleClicked()
    {
      if (SelectedNetworkShare.Value != null)
      {
        if (SelectedNetworkShare.Value.Value != null)
        {
          if (SelectedNetworkShare.Value.Value.IsPrinter
              && !SelectedNetworkShare.Value.Value.IsPrinterInstalled 
              && SelectedNetworkShare.Value.Value.IsSignaled
              && SelectedNetworkShare.Value.Value.VisibilityState == MVNetworkDeviceVisibility.DetailList)
          {
            SystemErrorCodes rc = Welvetro.MSystemHlp.PrinterHelper.ConnectToPrinterDlg(IntPtr.Zero, SelectedNetworkShare.Value.Value.GetCompleteNetbiosPrinterPath());
            return;
          }

          OpenSelectedNetworkShare();
        }
      }
    }

    /// <summary>
    /// With no selection, all four selection-dependent entries are hidden. With a selection, open
    /// and delete are shown. Change-rights appears only for R or RW rights, and set-default only
    /// for a printer that is not the default. If the inner entry is null, those last two keep their
    /// previous visibility.
    /// </summary>
    void SelectedOwnPCShare_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (SelectedOwnPCShare.Value == null)
      {
        _cctOwnPCShareOpenSelectedShare.Visibility.Value = Visibility.Collapsed;
        _cctOwnPCShareDeleteSelected.Visibility.Value = Visibility.Collapsed;
        _cctOwnPCShareChangeRightsForSelectedShare.Visibility.Value = Visibility.Collapsed;
        _cctOwnPCShareSetSelectedPrinterToDefault.Visibility.Value = Visibility.Collapsed;
      }
      else
      {
        _cctOwnPCShareOpenSelectedShare.Visibility.Value = Visibility.Visible;
        _cctOwnPCShareDeleteSelected.Visibility.Value = Visibility.Visible;
        if (SelectedOwnPCShare.Value.Value != null)
        {
          if (SelectedOwnPCShare.Value.Value.Right == OwnPCShareRights.R
              || SelectedOwnPCShare.Value.Value.Right == OwnPCShareRights.RW)
          {
            _cctOwnPCShareChangeRightsForSelectedShare.Visibility.Value = Visibility.Visible;
          }
          else
          {
            _cctOwnPCShareChangeRightsForSelectedShare.Visibility.Value = Visibility.Collapsed;
          }

          if (SelectedOwnPCShare.Value.Value.IsPrinter && !SelectedOwnPCShare.Value.Value.IsPrinterDefault)
          {
            _cctOwnPCShareSetSelectedPrinterToDefault.Visibility.Value = Visibility.Visible;
          }
          else
          {
            _cctOwnPCShareSetSelectedPrinterToDefault.Visibility.Value = Visibility.Collapsed;
          }
        } 
      }
    }

    /// <summary>
    /// With no selection, all selection-dependent network entries are hidden. A printer gets its
    /// printer entries, the mount entries hidden, and open shown only when it is installed. Any
    /// other selection, including a null inner share, gets its mount entries and openability
    /// computed and the printer entries hidden.
    /// </summary>
    internal void SelectedNetworkShareValue_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (SelectedNetworkShare.Value == null)
      {
        UpdatePrinterLinkVisibilites(null, true);
        UpdateMountUnmountLinkVisiblity(null, true);
        _cctNetworkSharesOpenSelectedShare.Visibility.Value = Visibility.Collapsed;
        return;
      }
      if (SelectedNetworkShare.Value.Value != null && SelectedNetworkShare.Value.Value.IsPrinter)
      {
        UpdatePrinterLinkVisibilites(SelectedNetworkShare.Value.Value, false);
        UpdateMountUnmountLinkVisiblity(null, true);
        if (SelectedNetworkShare.Value.Value.IsPrinterInstalled)
        {
          _cctNetworkSharesOpenSelectedShare.Visibility.Value = Visibility.Visible;
        }
        else
        {
          _cctNetworkSharesOpenSelectedShare.Visibility.Value = Visibility.Collapsed;
        }
      }
      else
      {

        // With a null inner share, this call hides both mount entries and IsSelectedShareOpenable
        // returns false.
        UpdateMountUnmountLinkVisiblity(this.SelectedNetworkShare.Value.Value, false);
        if (IsSelectedShareOpenable())
        {
          _cctNetworkSharesOpenSelectedShare.Visibility.Value = Visibility.Visible;
        }
        else
        {
          _cctNetworkSharesOpenSelectedShare.Visibility.Value = Visibility.Collapsed;
        }
        UpdatePrinterLinkVisibilites(null, true);
      }
    }

    /// <summary>
    /// The login entry is hidden only for LoginIsVerified; every other status shows it.
    /// </summary>
    public void UpdateMediencenterLinkVisibility(SELROLIAServicesLoginVerificationStatus mediencenterLoginStatus)
    {
      if (mediencenterLoginStatus == SELROLIAServicesLoginVerificationStatus.LoginIsVerified)
      {
        _cctNetworkSharesLoginMediencenter.Visibility.Value = Visibility.Collapsed;
        return;
      }

      _cctNetworkSharesLoginMediencenter.Visibility.Value = Visibility.Visible;
    }

    /// <summary>
    /// Hides both printer entries unless a printer is passed and stateUndefined is false. Install
    /// needs signaled, DetailList and not installed; set-default needs installed and not default.
    /// For example, an installed default printer hides both.
    /// </summary>
    public void UpdatePrinterLinkVisibilites(VMDNetworkShare printer, bool stateUndefined)
    {
      if (printer == null || !printer.IsPrinter || stateUndefined)
      {
        _cctNetworkSharesMountSelectedPrinter.Visibility.Value = Visibility.Collapsed;
        _cctNetworkSharesSetSelectedPrinterToDefault.Visibility.Value = Visibility.Collapsed;
        return;
      }

      if (printer.IsSignaled && printer.VisibilityState == MVNetworkDeviceVisibility.DetailList
        && !printer.IsPrinterInstalled)
      {
        _cctNetworkSharesMountSelectedPrinter.Visibility.Value = Visibility.Visible;
      }
      else
      {
        _cctNetworkSharesMountSelectedPrinter.Visibility.Value = Visibility.Collapsed;
      }

      if (printer.IsPrinterInstalled && !printer.IsPrinterDefault)
      {
        _cctNetworkSharesSetSelectedPrinterToDefault.Visibility.Value = Visibility.Visible;
      }
      else
      {
        _cctNetworkSharesSetSelectedPrinterToDefault.Visibility.Value = Visibility.Collapsed;
      }
    }

    /// <summary>
    /// Rules are checked in order: stateUndefined hides both entries; a mounted-share element
    /// offers only disconnect; a null, unsignaled or non-DetailList share hides both; a locally
    /// mounted share offers disconnect; any other share offers connect. For example, a signaled
    /// DetailList share that is not mounted shows only the connect entry.
    /// </summary>
    public void UpdateMountUnmountLinkVisiblity(VMDNetworkShare share, bool stateUndefined)
    {
      if (stateUndefined)
      {
        _cctNetworkSharesMountSelectedShare.Visibility.Value = Visibility.Collapsed;
        _cctNetworkSharesUmountSelectedShare.Visibility.Value = Visibility.Collapsed;
        return;
      }

      if (share != null && share.IsMountedShareElement)
      {
        _cctNetworkSharesMountSelectedShare.Visibility.Value = Visibility.Collapsed;
        _cctNetworkSharesUmountSelectedShare.Visibility.Value = Visibility.Visible;
        return;
      }

      if (share == null || !(share.IsSignaled) || share.VisibilityState != MVNetworkDeviceVisibility.DetailList)
      {
        _cctNetworkSharesMountSelectedShare.Visibility.Value = Visibility.Collapsed;
        _cctNetworkSharesUmountSelectedShare.Visibility.Value = Visibility.Collapsed;
        return;
      }

      if (share.IsLocallyMounted && !share.IsMountedShareElement)
      {
        _cctNetworkSharesMountSelectedShare.Visibility.Value = Visibility.Collapsed;
        _cctNetworkSharesUmountSelectedShare.Visibility.Value = Visibility.Visible;
      }
      else
      {
        _cctNetworkSharesMountSelectedShare.Visibility.Value = Visibility.Visible;
        _cctNetworkSharesUmountSelectedShare.Visibility.Value = Visibility.Collapsed;
      }
    }
    #endregion

    #region INavigationNotifyPagePart

    /// <summary>
    /// Disposes the last refresh timers so their callbacks do not fire later, then clears both
    /// animation flags right away. It runs safely before any refresh too, because the timer fields
    /// start null.
    /// </summary>
    public override void StopAnimations()
    {
      if (_timerRefreshNetworkShares != null)
      {
        _timerRefreshNetworkShares.Dispose();
      }
      if (_timerRefreshOwnShares != null)
      {
        _timerRefreshOwnShares.Dispose();
      }

      BtnRefreshNetworkSharesIsAnimated.Value = false;
      BtnRefreshOwnSharesIsAnimated.Value = false;
    } 
    #endregion
  }
}
