/*
 * Holds the state a security status page binds to: six entry lists, six nullable state flags and
 * six tooltip texts, one of each for firewall, antivirus, wireless, automatic updates, IE and
 * anti-spyware, plus two visibility switches chosen by operating system. Five routed commands are
 * each paired with a CommandBinding whose Executed handler forwards to the matching method on the
 * object returned by vml. Every bound property is created in the constructor, so none is null once
 * construction ends, and the command bindings act only after a view adds them to its own
 * CommandBindings.
 */
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;


using MCommon;


using MVShared.MView;
using MVShared.MView.Helper;

using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using BELVOLIA.Pages.PageSystemDiag;
using Welvetro.MSystemHlp.OS;

namespace BELVOLIA.Pages.PageSecure
{
    /// <summary>
    /// VM-Klasse für die APIPSec
    /// </summary>
    class VMPageSecure : VMPageBase
    {
        /// <summary>
        /// Creates every bound object before any command wiring. The design-time block comes last
        /// so it can overwrite the false defaults through the Value of wrappers that already exist.
        /// </summary>
        public VMPageSecure()
        {
            // The lists start empty. These are plain auto-properties with no change notification,
            // so a bound view sees new entries only when they are added to these same instances,
            // not when an instance is replaced.
            AntivirInformation = new ObservableCollection<SingleEntry>();
            FirewallInformation = new ObservableCollection<SingleEntry>();
            WirelessInformation = new ObservableCollection<SingleEntry>();
            UpdatesInformation = new ObservableCollection<SingleEntry>();
            ExplorerInformation = new ObservableCollection<SingleEntry>();
            AntiSpywareInformation = new ObservableCollection<SingleEntry>();

            // Every flag starts at false. Because the type is bool?, a flag can also hold null as
            // a third state besides true and false, as the design-time block shows for antivirus.
            SecurityStateFirewall = new MViewType<bool?>(false);
            SecurityStateAntivirus = new MViewType<bool?>(false);
            SecurityStateWireless = new MViewType<bool?>(false);
            SecurityStateAutomaticUpdates = new MViewType<bool?>(false);
            SecurityStateIE = new MViewType<bool?>(false);
            SecurityStateAntiSpyware = new MViewType<bool?>(false);

            // A null text means there is no tooltip content until a value is assigned through
            // Value.
            ToolTipTextFirewall = new MViewType<string>(null);
            ToolTipTextAntivirus = new MViewType<string>(null);
            ToolTipTextWireless = new MViewType<string>(null);
            ToolTipTextAutomaticUpdates = new MViewType<string>(null); 
            ToolTipTextIE = new MViewType<string>(null);
            ToolTipTextAntiSpyware = new MViewType<string>(null);            


            // Swchalter für Anzeige der Anti-Spywer bzw. SecurityStateIE
            if(OSInfo.IsOSWinXP())
            {
                // Collapsed removes the anti-spyware area from layout. Hidden keeps the IE state's
                // space reserved but draws nothing, so on XP the surrounding layout still keeps
                // the size of the IE slot.
                AntiSpywareVistaVisibility = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Collapsed);
                SecurityStateIEVisibility = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Hidden);
            }
            else
            {
                // On any Windows version other than XP, both parts are shown.
                AntiSpywareVistaVisibility = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Visible);
                SecurityStateIEVisibility = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Visible);
            }

            // Routed Commands
            BindingCMDChangeWindowsUpdatesSettings = new CommandBinding(VMPageSecure.CMDChangeWindowsUpdatesSettings);
            // Each binding pairs a static command with its handler. Nothing runs until a view adds
            // the binding to its CommandBindings, as the FAQ page does with its own view model's
            // bindings.
            BindingCMDChangeWindowsUpdatesSettings.Executed += new ExecutedRoutedEventHandler(BindingCMDChangeWindowsUpdatesSettings_Executed);

            BindingCMDChangeIESecuritySettings = new CommandBinding(VMPageSecure.CMDChangeIESecuritySettings);
            BindingCMDChangeIESecuritySettings.Executed += new ExecutedRoutedEventHandler(BindingCMDChangeIESecuritySettings_Executed);

            BindingCMDRefreshInformation = new CommandBinding(VMPageSecure.CMDRefreshInformation);
            BindingCMDRefreshInformation.Executed += new ExecutedRoutedEventHandler(BindingCMDRefreshInformation_Executed);

            BindingCMDInfoSecurityPackage = new CommandBinding(VMPageSecure.CMDInfoSecurityPackage);
            BindingCMDInfoSecurityPackage.Executed += new ExecutedRoutedEventHandler(BindingCMDInfoSecurityPackage_Executed);

            BindingCMDInfoGerSecureInINet = new CommandBinding(VMPageSecure.CMDInfoGerSecureInINet);
            BindingCMDInfoGerSecureInINet.Executed += new ExecutedRoutedEventHandler(BindingCMDInfoGerSecureInINet_Executed);


            // Only in the designer, the flags get sample values so the preview shows false, null
            // and true at once. Anti-spyware is not set here and keeps its false default.
            if (HelperDesignTime.IsInDesignTime)
            {
                SecurityStateFirewall.Value = false;
                SecurityStateAntivirus.Value = null;
                SecurityStateWireless.Value = true;
                SecurityStateAutomaticUpdates.Value = false;
                SecurityStateIE.Value = true;
            }
        }

        /// <summary>
        /// Command für die Änderung der Windows-Update-Einstellungen
        /// </summary>
        public static readonly RoutedCommand CMDChangeWindowsUpdatesSettings =
            new RoutedCommand("CMDChangeWindowsUpdatesSettings", typeof(VMPageSecure));

        /// <summary>
        /// Command für Änderung der IE-Sicherheitseinstellungen
        /// </summary>
        public static readonly RoutedCommand CMDChangeIESecuritySettings =
            new RoutedCommand("CMDChangeIESecuritySettings", typeof(VMPageSecure));

        /// <summary>
        /// Command um die angezeigten Windows-Informationen zu aktualisieren
        /// </summary>
        public static readonly RoutedCommand CMDRefreshInformation =
            new RoutedCommand("CMDRefreshInformation", typeof(VMPageSecure));

        /// <summary>
        /// Command, um die Windows-Sicherheitspaket-Information zu bekommmen
        /// </summary>
        public static readonly RoutedCommand CMDInfoSecurityPackage =
            new RoutedCommand("CMDInfoSecurityPackage", typeof(VMPageSecure));

        /// <summary>
        /// Command für: WIndows-500-Meldung oder "Sie gehen ins Netz ohne Schutz"
        /// </summary>
        public static readonly RoutedCommand CMDInfoGerSecureInINet =
            new RoutedCommand("CMDInfoGerSecureInINet", typeof(VMPageSecure));

        /// <summary>
        /// Zugriff auf VML
        /// </summary>
        public VMLPageSecure vml { get { return GetVML<VMLPageSecure>(); } }

        #region Commands and bindings

        /// <summary>
        /// The public getter lets a view register the binding, and the private setter limits
        /// assignment to this class, which happens once in the constructor.
        /// </summary>
        public CommandBinding BindingCMDChangeWindowsUpdatesSettings { get; private set; }
        /// <summary>
        /// Does no work itself: it resolves vml through GetVML on every call and hands the command
        /// to it, ignoring sender and arguments.
        /// </summary>
        void BindingCMDChangeWindowsUpdatesSettings_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDChangeWindowsUpdatesSettings();            
        }

        /// <summary>
        /// Follows the same pattern for the IE security settings: the view reads the binding, and
        /// the handler forwards to vml.
        /// </summary>
        public CommandBinding BindingCMDChangeIESecuritySettings { get; private set; }
        void BindingCMDChangeIESecuritySettings_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDChangeIESecuritySettings();
        }

        /// <summary>
        /// Refreshing happens entirely in vml.OnCMDRefreshInformation, because this class has no
        /// method that fills the lists or sets the flags.
        /// </summary>
        public CommandBinding BindingCMDRefreshInformation { get; private set; }
        void BindingCMDRefreshInformation_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDRefreshInformation();
        }

        public CommandBinding BindingCMDInfoSecurityPackage { get; private set; }
        void BindingCMDInfoSecurityPackage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDInfoSecurityPackage();
        }

        /// <summary>
        /// The last of the five bindings follows the same pattern, and its handler forwards
        /// straight to vml.
        /// </summary>
        public CommandBinding BindingCMDInfoGerSecureInINet { get; private set; }
        void BindingCMDInfoGerSecureInINet_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDInfoGerSecureInINet();
        }


        #endregion


        #region Bindings
        /// <summary>
        /// Holds one list per area, matched by name with the SecurityState and ToolTipText
        /// properties below. This class only holds the SingleEntry items; it never creates or reads
        /// them.
        /// </summary>
        public ObservableCollection<SingleEntry> AntivirInformation { get; set; }
        public ObservableCollection<SingleEntry> FirewallInformation { get; set; }
        public ObservableCollection<SingleEntry> WirelessInformation { get; set; }

        public ObservableCollection<SingleEntry> UpdatesInformation { get; set; }

        public ObservableCollection<SingleEntry> ExplorerInformation { get; set; }

        /// <summary>
        /// Anti-spyware data is created on every operating system. On XP only its display area is
        /// collapsed, through AntiSpywareVistaVisibility.
        /// </summary>
        public ObservableCollection<SingleEntry> AntiSpywareInformation { get; set; }

        /// <summary>
        /// Bool-Value toggelt das SecurityState-Bild farblich
        /// </summary>
        public MViewType<bool?> SecurityStateFirewall { get; set; }

        /// <summary>
        /// Bool-Value toggelt das SecurityState-Bild farblich
        /// </summary>
        public MViewType<bool?> SecurityStateAntivirus { get; set; }

        /// <summary>
        /// Bool-Value toggelt das SecurityState-Bild farblich
        /// </summary>
        public MViewType<bool?> SecurityStateWireless { get; set; }

        /// <summary>
        /// Bool-Value toggelt das SecurityState-Bild farblich
        /// </summary>
        public MViewType<bool?> SecurityStateAutomaticUpdates { get; set; }

        /// <summary>
        /// Bool-Value toggelt das SecurityState-Bild farblich
        /// </summary>
        public MViewType<bool?> SecurityStateIE { get; set; }

        /// <summary>
        /// Bool-Value toggelt das SecurityState-Bild farblich
        /// </summary>
        public MViewType<bool?> SecurityStateAntiSpyware { get; set; }


        /// <summary>
        /// Text für das Tooltip
        /// </summary>
        public MViewType<string> ToolTipTextFirewall { get; set; }

        /// <summary>
        /// Text für das Tooltip
        /// </summary>
        public MViewType<string> ToolTipTextAntivirus { get; set; }

        /// <summary>
        /// Text für das Tooltip
        /// </summary>
        public MViewType<string> ToolTipTextWireless { get; set; }

        /// <summary>
        /// Text für das Tooltip
        /// </summary>
        public MViewType<string> ToolTipTextAutomaticUpdates { get; set; }       

        /// <summary>
        /// Text für das Tooltip
        /// </summary>
        public MViewType<string> ToolTipTextIE { get; set; }

        /// <summary>
        /// Text für das Tooltip
        /// </summary>
        public MViewType<string> ToolTipTextAntiSpyware { get; set; }


        /// <summary>
        /// Visibility für den Bereich Anti-Spyware (bei Vista)
        /// </summary>
        public MViewType<Visibility> AntiSpywareVistaVisibility { get; set; }

        /// <summary>
        /// Visibility für IESecurityState (Vista bzw. andere Windows)
        /// </summary>
        public MViewType<Visibility> SecurityStateIEVisibility { get; set; }
        #endregion
    }
}
