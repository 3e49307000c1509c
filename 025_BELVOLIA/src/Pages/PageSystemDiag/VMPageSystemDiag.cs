/*
 * Holds the data and commands of the system diagnosis page. Ten observable collections of
 * SingleEntry rows, one per information area, are created empty in the constructor for the view to
 * bind to. Three routed commands, for refresh, print and export, each get a CommandBinding. Each
 * binding's handler forwards to the page's layout object through vml.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using TAHMVMStatic = BELVOLIA.Shared.MView.TAHMVMStatic;
using MVShared.MView.Helper;

namespace BELVOLIA.Pages.PageSystemDiag
{
 class VMPageSystemDiag : MVShared.MView.BaseClasses.VMPageBase
 {
 #region Constructor

  public VMPageSystemDiag()
  {
   // Every collection exists before the view binds to it, so a binding never meets null, even
   // while no data has been gathered.
   this.SystemInformation = new ObservableCollection<SingleEntry>();
   this.NetworkInformation = new ObservableCollection<SingleEntry>();
   this.RouterInformation = new ObservableCollection<SingleEntry>();
   this.SecurityInformation = new ObservableCollection<SingleEntry>();
   this.RASInformation = new ObservableCollection<SingleEntry>();
   this.MailInformation = new ObservableCollection<SingleEntry>();
   this.BrowserInformation = new ObservableCollection<SingleEntry>();
   this.TestInformation = new ObservableCollection<SingleEntry>();
   this.InternetAccessInformation = new ObservableCollection<SingleEntry>();
   this.ErrorHistory = new ObservableCollection<SingleEntry>();

   // The bindings take effect only once a view adds them to its CommandBindings. Until then,
   // executing these commands does not reach these handlers.
   this.BindingCMDRefreshInformation = new CommandBinding(CMDRefreshInformation);
   this.BindingCMDRefreshInformation.Executed += this.BindingCMDRefreshInformation_Executed;

   this.BindingCMDPrintInformation = new CommandBinding(CMDPrintInformation);
   this.BindingCMDPrintInformation.Executed += this.BindingCMDPrintInformation_Executed;
   
   this.BindingCMDExportInformation = new CommandBinding(CMDExportInformation);
   this.BindingCMDExportInformation.Executed += this.BindingCMDExportInformation_Executed;
  }

 #endregion

 #region Properties

  public VMLPageSystemDiag vml
  {
   // Fetched from the base class on every access, not cached.
   get { return base.GetVML<VMLPageSystemDiag>(); }
  }

 #endregion


 #region Commands

  /// <summary>
  /// The command names come from text constants, and the owner type ties each command to
  /// VMPageSystemDiag.
  /// </summary>
  public static readonly RoutedCommand CMDRefreshInformation = new RoutedCommand(PEValviviaTxt.G2PageDiagnosis_SysInfo_RefreshCommand, typeof(VMPageSystemDiag));
  public static readonly RoutedCommand CMDPrintInformation = new RoutedCommand(PEValviviaTxt.G2PageDiagnosis_SysInfo_Print, typeof(VMPageSystemDiag));
  public static readonly RoutedCommand CMDExportInformation = new RoutedCommand(PEValviviaTxt.G2PageDiagnosis_SysInfo_Export, typeof(VMPageSystemDiag));

  public CommandBinding BindingCMDRefreshInformation { get; private set; }
  public CommandBinding BindingCMDPrintInformation { get; private set; }
  public CommandBinding BindingCMDExportInformation { get; private set; }

  private void BindingCMDRefreshInformation_Executed(object sender, ExecutedRoutedEventArgs e)
  {
   this.vml.RefreshInformation();
  }

  /// <summary>
  /// Print and export check vml for null first, so these two commands do nothing when no layout
  /// object is present.
  /// </summary>
  private void BindingCMDPrintInformation_Executed(object sender, ExecutedRoutedEventArgs e)
  {
   if (vml != null)
   {
    vml.OnCMDPrintInformation();
   }
  }

  private void BindingCMDExportInformation_Executed(object sender, ExecutedRoutedEventArgs e)
  {
   if (vml != null)
   {
    vml.OnCMDExportInformation();
   }
  }

 #endregion


  #region Observable collection
  public ObservableCollection<SingleEntry> SystemInformation { get; set; }
  public ObservableCollection<SingleEntry> NetworkInformation { get; set; }
  public ObservableCollection<SingleEntry> RouterInformation { get; set; }
  public ObservableCollection<SingleEntry> SecurityInformation { get; set; }
  public ObservableCollection<SingleEntry> RASInformation { get; set; }
  public ObservableCollection<SingleEntry> MailInformation { get; set; }
  public ObservableCollection<SingleEntry> BrowserInformation { get; set; }
  public ObservableCollection<SingleEntry> TestInformation { get; set; }
  public ObservableCollection<SingleEntry> InternetAccessInformation { get; set; }
  public ObservableCollection<SingleEntry> ErrorHistory { get; set; }
  #endregion
 }


 /// <summary>
 /// One row of a diagnosis list: a description, an optional data value, an optional tooltip and an
 /// optional traffic light.
 /// </summary>
 public class SingleEntry
 {
  /// <summary>
  /// Every constructor hides the traffic light by setting TrafficLightVisibility to Collapsed, so a
  /// caller must change it to show one.
  /// </summary>
  public SingleEntry(string description)
  {
   Description = description;
   TrafficLightVisibility = Visibility.Collapsed;
  }

  public SingleEntry(string description, string data)
  {
   Data = data;
   Description = description;
   TrafficLightVisibility = Visibility.Collapsed;
  }

  /// <summary>
  /// The only overload that sets Tooltiptext; with the others it stays null, and the one-argument
  /// form also leaves Data null.
  /// </summary>
  public SingleEntry(string description, string data, string tooltip)
  {
   Data = data;
   Description = description;
   TrafficLightVisibility = Visibility.Collapsed;
   Tooltiptext = tooltip;
  }

  public string Description { get; set; }
  public string Data { get; set; }

  /// <summary>
  /// Nullable, so null exists as a third state besides true and false. No constructor sets it, so
  /// it starts as null.
  /// </summary>
  public bool? TrafficLightState { get; set; }
  public Visibility TrafficLightVisibility { get; set; }
  public string Tooltiptext { get; set; }
 }
}
