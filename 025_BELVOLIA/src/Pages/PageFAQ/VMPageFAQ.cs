/*
 * Backs the FAQ page with a list of link entries and two routed commands. The constructor creates
 * one CommandBinding per command and hooks up its Executed handler, so a view must register
 * BindingCMDOpenFAQLink and BindingCMDOpenHelpPortal before either command reaches this class.
 * Each handler passes the actual work to the page's layout object, which it fetches through the
 * vml property. At run time FAQLinkList starts empty. Two sample SingleFAQLink entries are added
 * only when the designer is running.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using TAHMVMStatic = BELVOLIA.Shared.MView.TAHMVMStatic;
using MVShared.MView.Helper;

namespace BELVOLIA.Pages.PageFAQ
{
    /// <summary>
    /// Viewmodel for the "FAQ" page
    /// </summary>
    public class VMPageFAQ : MVShared.MView.BaseClasses.VMPageBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public VMPageFAQ()
        {
            // The binding is created first and the handler attached to it after. Once a view
            // registers it, executing CMDOpenFAQLink in that view routes here.
            this.BindingCMDOpenFAQLink = new CommandBinding(CMDOpenFAQLink);
            this.BindingCMDOpenFAQLink.Executed += this.BindingCMDOpenFAQLink_Executed;

            this.BindingCMDOpenHelpPortal = new CommandBinding(CMDOpenHelpPortal);
            this.BindingCMDOpenHelpPortal.Executed += this.BindingCMDOpenHelpPortal_Executed;

            // Created in the constructor so that bindings to FAQLinkList never see null, even
            // before any entries are filled in.
            FAQLinkList = new ObservableCollection<SingleFAQLink>();

            // Sample entries for the designer only; at run time the list stays empty here.
            if (HelperDesignTime.IsInDesignTime)
            {
                this.FAQLinkList.Add(new SingleFAQLink() { ChmID = 0, InpixLink = "http://portal.example/web/neu_kunden/probleme_mit_dem_internetzugang/internet_funktioniert_nicht/hilfe_zur_internetnutzung_erhalten?autoloadflash=true", Text = "Hilfe zur Internetnutzung erhalten" });

                this.FAQLinkList.Add(new SingleFAQLink() { ChmID = 1, InpixLink = "http://portal.example/web/neu_kunden/probleme_mit_dem_internetzugang/internet_funktioniert_nicht/verbindung_wird_unterbrochen?autoloadflash=true", Text = "Internet-Verbindung wird unterbrochen" });
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Static, so every instance shares it. The first argument is the command name, and the
        /// owner type is VMPageFAQ.
        /// </summary>
        public static readonly RoutedCommand CMDOpenFAQLink = new RoutedCommand(VIConvCommons.FAQPage_HyperlinkCommand, typeof(VMPageFAQ));
        public static readonly RoutedCommand CMDOpenHelpPortal = new RoutedCommand(VIConvCommons.FAQPage_OpenPortalPage, typeof(VMPageFAQ));
        #endregion

        #region Properties
        /// <summary>
        /// Getter for the VMLPageFAQ
        /// </summary>
        public VMLPageFAQ vml
        {
            // Looked up from the base class on every access rather than stored, so it returns
            // whatever layout object is current at that moment.
            get { return GetVML<VMLPageFAQ>(); }
        }
        #endregion

        #region Information which Command has to execute what
        /// <summary>
        /// The to "CMDOpenFAQLink" assigned "RoutedCommand"
        /// </summary>
        public System.Windows.Input.CommandBinding BindingCMDOpenFAQLink { get; private set; }

        /// <summary>
        /// Executes when the "RoutedCommand" assigned with "CMDOpenFAQLink" is called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindingCMDOpenFAQLink_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A command fired without a parameter, or with one that is not a SingleFAQLink, does
            // nothing. Only a real entry is passed on to OpenFAQLink.
            if (e.Parameter == null) { return; }
            var senderContent = e.Parameter as SingleFAQLink;
            if(senderContent == null) { return; }        
            this.vml.OpenFAQLink(senderContent);
        } //end BindingCMDOpenFAQLink_Executed
        #endregion

        #region Information which Command has to execute what
        /// <summary>
        /// The to "CMDOpenHelpPortal" assigned "RoutedCommand"
        /// </summary>
        public System.Windows.Input.CommandBinding BindingCMDOpenHelpPortal { get; private set; }

        /// <summary>
        /// Executes when the "RoutedCommand" assigned with "CMDOpenHelpPortal" is called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindingCMDOpenHelpPortal_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDOpenHelpPortal();
        } //end BindingCMDOpenHelpPortal_Executed
        #endregion



        #region Properties
        public ObservableCollection<SingleFAQLink> FAQLinkList { get; set; }
        #endregion

    } //endclass VMPageFAQ

    /// <summary>
    /// Plain data holder for one FAQ entry. The parameterless constructor allows object-initializer
    /// syntax, as used for the designer samples.
    /// </summary>
    public class SingleFAQLink
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SingleFAQLink(string text, string inpixlink, int chmID)
        {
            Text = text;
            InpixLink = inpixlink;
            ChmID = chmID;
        } //end Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SingleFAQLink()
        {
        } //end Constructor
        #endregion

        #region Properties
        public string Text { get; set; }

        public string InpixLink { get; set; }

        public int ChmID { get; set; }
        #endregion
    } //endclass
}
