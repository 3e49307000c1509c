/*
 * Backs the hotspot search and connection page: it holds the bindable values (MViewType wrappers),
 * the routed-command bindings and the context-menu targets, and passes every user action on to the
 * linked view model returned by vml. The routed-command handlers skip the call when vml is null,
 * so commands do nothing until a link exists. A change of SelectedHotSpot is sent to vml together
 * with the current result table and both context-menu targets, so vml can update those items. Two
 * value converters sit next to the view model: one turns a squared distance into a metre string,
 * the other turns a country code into a country name.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using MVShared.MView;
using MVShared.View.Controls;
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;

using Welvetro.MSystemHlp.HSDB;

using BELVOLIA.Pages.PageCnfConnHomeLAN;


namespace BELVOLIA.Pages.PageHotspotSearchConn
{
    /// <summary>
    /// Viewmodel for the HotSpot Search Connection page
    /// </summary>
    class VMPageHotspotSearchConn : VMPageBase
    {
        //############################
        //#### SharedData 
        //############################
        private ObservableCollection<CustomCommandTarget> _customCommandTargetsHotSpotSearchResults;

        // the custom command target for for the hotspot search results context menu
        private CustomCommandTarget _cctHSSearchResultsDistanceSearch;
        /// <summary>
        /// Both context-menu targets are kept as fields because SelectedHotSpot_PropertyChanged
        /// passes them to vml.UpdateSelectedHotspot each time the selection changes.
        /// </summary>
        private CustomCommandTarget _cctHSSearchResultsShowMap;

        //############################
        //#### Constructor 
        //############################
        public VMPageHotspotSearchConn()
            :base()
        {
            // The login-data menu targets start Visible, and UpdateLoginDataButtons later switches
            // both together between Visible and Collapsed.
            this.CCTChangeLoginData = new CustomCommandTarget();
            this.CCTChangeLoginData.Executed += new CustomMenuItemEventHandler(CCTChangeLoginData_Executed);
            this.CCTChangeLoginData.Visibility.Value = Visibility.Visible;

            this.CCTDeleteLoginData = new CustomCommandTarget();
            this.CCTDeleteLoginData.Executed += new CustomMenuItemEventHandler(CCTDeleteLoginData_Executed);
            this.CCTDeleteLoginData.Visibility.Value = Visibility.Visible;


            // The login state text starts empty and its Visibility starts Hidden, so nothing shows
            // until the linked view model sets it.
            this.LoginDataState = new MViewType<string>("");
            this.LoginDataStateVisibility = new MViewType<Visibility>(Visibility.Hidden);

            // Connect and disconnect start Hidden and login data starts Visible, so no connection
            // action is offered before a hotspot has been evaluated.
            this.IsHotSpotConnectable = new MViewType<Visibility>(Visibility.Hidden);
            this.IsHotSpotDisconnectable = new MViewType<Visibility>(Visibility.Hidden);
            this.IsLoginDataAvailable = new MViewType<Visibility>(Visibility.Visible);

            // Starts null and is passed unchanged to OnCMDStartLocalHotspotSearch, so the receiver
            // can get null if the user never typed anything.
            this.LocalHotSpotSearchString = new MViewType<string>(null);

            // Stays null until a search fills it, and the distance-search handler and the
            // selection handler pass this Value straight through, null included.
            this.HotSpotSearchResults = new MViewType<DataTable>(null);

            this.CMDSolveWlanProblemVisibility = new MViewType<Visibility>(Visibility.Hidden);

            this.HeaderDescriptionBoldVisibility = new MViewType<Visibility>(Visibility.Hidden);
            this.HeaderDescriptionBold = new MViewType<string>(null);

            // At the start the result list is hidden and the info text is shown in its place.
            this.HotSpotSearchResultsVisibility = new MViewType<Visibility>(Visibility.Hidden);
            this.HotSpotSearchInfoTextVisibility = new MViewType<Visibility>(Visibility.Visible);

            this.HotSpotSearchResultInfoVisibility = new MViewType<Visibility>(Visibility.Hidden);
            this.HotSpotSearchResultInfoDescription = new MViewType<string>(null);
            this.HotSpotSearchResultInfoBottomVisibility = new MViewType<Visibility>(Visibility.Hidden);

            // The handler reads HotSpotSearchResults.Value, which is created above, so this
            // subscription must come after that assignment.
            this.SelectedHotSpot = new MViewType<DataRowView>(null);
            this.SelectedHotSpot.PropertyChanged += new PropertyChangedEventHandler(SelectedHotSpot_PropertyChanged);

            this.HeaderDescription = new MViewType<string>(null);
            this.ScrollHotSpotItemIntoView = new MViewType<object>(null);

            // TextBox and button to add a new hotspot id
            this.InputLoginDataText = new MViewType<string>(null);
            this.InputLoginDataDescription = new MViewType<string>(null);
            this.InputLoginDataVisibility = new MViewType<Visibility>(Visibility.Visible);

            // the list for the autocompletion of the input box
            this.AutoCompletionList = new MViewType<List<string>>(null);

            // The distance column starts hidden, which keeps plain search results without a
            // distance column.
            this.IsHotSpotSearchResultColumnDistanceVisible = new MViewType<bool>(false);

            // These invokers let the linked view model trigger view-side actions, such as
            // re-applying the sort descriptions, through data binding.
            this.ForceViewRefreshSort = new DataBindingFunctionInvoker();
            this.InvokeDistanceColumnSort = new DataBindingFunctionInvoker();

            // Each CommandBinding pairs one static RoutedCommand with its handler, and the handler
            // runs only after the binding is added to the CommandBindings of an element on the
            // command's route.
            this.BindingCMDSolveWlanProblem = new CommandBinding(CMDSolveWlanProblem);
            this.BindingCMDSolveWlanProblem.Executed += new ExecutedRoutedEventHandler(BindingCMDSolveWlanProblem_Executed);

            this.BindingCMDConnectHotSpot = new CommandBinding(CMDConnectHotSpot);
            this.BindingCMDConnectHotSpot.Executed += new ExecutedRoutedEventHandler(BindingCMDConnectHotSpot_Executed);

            this.BindingCMDEditHotSpot = new CommandBinding(CMDEditHotSpot);
            this.BindingCMDEditHotSpot.Executed += new ExecutedRoutedEventHandler(BindingCMDEditHotSpot_Executed);

            this.BindingCMDNoHotSpotCustomer = new CommandBinding(CMDNoHotSpotCustomer);
            this.BindingCMDNoHotSpotCustomer.Executed += new ExecutedRoutedEventHandler(BindingCMDNoHotSpotCustomer_Executed);

            this.BindingCMDHotSpotOptions = new CommandBinding(CMDHotSpotOptions);
            this.BindingCMDHotSpotOptions.Executed += new ExecutedRoutedEventHandler(BindingCMDHotSpotOptions_Executed);

            this.BindingCMDSearchHotSpot = new CommandBinding(CMDSearchHotSpot);
            this.BindingCMDSearchHotSpot.Executed += new ExecutedRoutedEventHandler(BindingCMDSearchHotSpot_Executed);

            this.BindingCMDStartLocalHotspotSearch = new CommandBinding(CMDStartLocalHotspotSearch);
            this.BindingCMDStartLocalHotspotSearch.Executed += new ExecutedRoutedEventHandler(BindingCMDStartLocalHotspotSearch_Executed);
            
            this.BindingCMDDisconnectHotSpot = new CommandBinding(CMDDisconnectHotSpot);
            this.BindingCMDDisconnectHotSpot.Executed += new ExecutedRoutedEventHandler(BindingCMDDisconnectHotSpot_Executed);

            // This binding uses the command that AutoCompleteTextBox raises after typing pauses,
            // and the handler reads the typed text from the command parameter.
            this.BindingCMDTextChangedDelayed = new CommandBinding(AutoCompleteTextBox.CMDTextChangedDelayed, BindingCMDTextChangedDelayed_Executed);
            
            // Context-Menu ShowMap & DistanceSearch
            _customCommandTargetsHotSpotSearchResults = new ObservableCollection<CustomCommandTarget>();
            // Each target gets a resource caption, an image and null as the third argument, and
            // its Executed event carries the click.
            _cctHSSearchResultsShowMap = new CustomCommandTarget(Resource.Page_HSC_CtxLinkMap, ImageLoaderExt.GetImageFromEnum(ImagesEnum.Arrow_Forward), null);
            _cctHSSearchResultsShowMap.Executed += new CustomMenuItemEventHandler(_cctHSSearchResultsShowMap_Executed);
            _cctHSSearchResultsDistanceSearch = new CustomCommandTarget(Resource.Page_HSC_CtxHSDistanceSearch, ImageLoaderExt.GetImageFromEnum(ImagesEnum.View_Calc), null);
            _cctHSSearchResultsDistanceSearch.Executed += new CustomMenuItemEventHandler(_cctHSSearchResultsDistanceSearch_Executed);

            // ShowMap is added before DistanceSearch, which fixes their order in the bound
            // collection.
            this._customCommandTargetsHotSpotSearchResults.Add(this._cctHSSearchResultsShowMap);
            this._customCommandTargetsHotSpotSearchResults.Add(this._cctHSSearchResultsDistanceSearch);
        }
        
        //############################
        //#### RoutedCommands 
        //############################
        // one command for each route button
        public static readonly RoutedCommand CMDSolveWlanProblem = new RoutedCommand("CMDSolveWlanProblem", typeof(VMPageHotspotSearchConn));
        /// <summary>
        /// The commands are static and owned by this type, so XAML can refer to them and the
        /// command bindings above can match them.
        /// </summary>
        public static readonly RoutedCommand CMDConnectHotSpot = new RoutedCommand("CMDConnectHotSpot", typeof(VMPageHotspotSearchConn));
        public static readonly RoutedCommand CMDDisconnectHotSpot = new RoutedCommand("CMDDisconnectHotSpot", typeof(VMPageHotspotSearchConn));
        public static readonly RoutedCommand CMDEditHotSpot = new RoutedCommand("CMDEditHotSpot", typeof(VMPageHotspotSearchConn));
        public static readonly RoutedCommand CMDNoHotSpotCustomer = new RoutedCommand("CMDNoHotSpotCustomer", typeof(VMPageHotspotSearchConn));
        public static readonly RoutedCommand CMDHotSpotOptions = new RoutedCommand("CMDHotSpotOptions", typeof(VMPageHotspotSearchConn));
        public static readonly RoutedCommand CMDSearchHotSpot = new RoutedCommand("CMDSearchHotSpot", typeof(VMPageHotspotSearchConn));
        
        public static readonly RoutedCommand CMDStartLocalHotspotSearch = new RoutedCommand("CMDStartLocalHotspotSearch", typeof(VMPageHotspotSearchConn));

        /// <summary>
        /// Gibt das ViewModelLink des VMPageHotspotSearchConn zurück. Hiervon kann vom Hauptviewmodel aus auf Funktionen des verlinkten Viewmodels zugriffen werden.
        /// </summary>
        public VMLPageHotspotSearchConn vml
        {
            // GetVML is called on every read and nothing is cached, so each handler looks up the
            // link once for the null check and once more for the call.
            get
            {
                return this.GetVML<VMLPageHotspotSearchConn>();
            }
        }

        /// <summary>
        /// the CommandBinding for the solve wlan problem in the header
        /// </summary>
        public CommandBinding BindingCMDSolveWlanProblem { get; private set; }

        /// <summary>
        /// The SolveWlanProblem command is forwarded to vml when the link exists and ignored
        /// otherwise.
        /// </summary>
        private void BindingCMDSolveWlanProblem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                vml.OnCMDSolveWlanProblem();
            }
        }

        public CommandBinding BindingCMDConnectHotSpot { get; private set; }
        private void BindingCMDConnectHotSpot_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.OnCMDConnectHotSpot();
        }

        public CommandBinding BindingCMDDisconnectHotSpot { get; private set; }
        private void BindingCMDDisconnectHotSpot_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.OnCMDDisconnectHotSpot();
        }

        public CommandBinding BindingCMDEditHotSpot { get; private set; }
        private void BindingCMDEditHotSpot_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.OnCMDEditHotSpot();
        }

        public CommandBinding BindingCMDNoHotSpotCustomer { get; private set; }
        private void BindingCMDNoHotSpotCustomer_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.OnCMDNoHotSpotCustomer();
        }

        public CommandBinding BindingCMDHotSpotOptions { get; private set; }
        private void BindingCMDHotSpotOptions_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.OnCMDHotSpotOptions();
        }

        public CommandBinding BindingCMDSearchHotSpot { get; private set; }
        private void BindingCMDSearchHotSpot_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.OnCMDSearchHotSpot();
        }

        /// <summary>
        /// die CommandBinding für den Start der lokalen Hotspot-Suche mit dem eingegebenen Suchtext
        /// </summary>
        public CommandBinding BindingCMDStartLocalHotspotSearch { get; private set; }
        /// <summary>
        /// Sends the search text as it stands when the command fires, read from
        /// LocalHotSpotSearchString.Value.
        /// </summary>
        private void BindingCMDStartLocalHotspotSearch_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.OnCMDStartLocalHotspotSearch(LocalHotSpotSearchString.Value);
        }

        /// <summary>
        /// die CommandBinding für die Autocomplete Textbox Komponente
        /// </summary>
        public CommandBinding BindingCMDTextChangedDelayed { get; private set; }
        /// <summary>
        /// The "as string" cast turns any parameter that is not a string into null before it
        /// reaches OnCMDTextChangedDelayed.
        /// </summary>
        private void BindingCMDTextChangedDelayed_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                vml.OnCMDTextChangedDelayed(e.Parameter as string);
            }
        }
        
        //############################
        //#### CustomContextMenuTarget Binding 
        //############################
        /// <summary>
        /// the collection of all CustomCommandTargets for the context-menu of the hostspot search result
        /// </summary>
        public ObservableCollection<CustomCommandTarget> CustomCommandTargetsHotSpotSearchResults
        {
            // Only a getter exists and the collection is filled once in the constructor, so the
            // bound context menu always holds the same two targets.
            get { return _customCommandTargetsHotSpotSearchResults; }
        }

        void _cctHSSearchResultsShowMap_Executed(object sender, object parameter)
        {
            if (vml != null)
            {
                vml.OnCMDShowMap();
            }
        }
        
        /// <summary>
        /// Passes the selected row and the whole result table, so vml can work out distances from
        /// the selection against every result.
        /// </summary>
        void _cctHSSearchResultsDistanceSearch_Executed(object sender, object parameter)
        {
            if (vml != null)
                vml.OnCMDDistanceSearch(this.SelectedHotSpot.Value, this.HotSpotSearchResults.Value);
        }

        /// <summary>
        /// Visibility wrappers like these are bound by the view, and the linked view model switches
        /// them by setting Value.
        /// </summary>
        public MViewType<Visibility> IsHotSpotConnectable { get; set; }
        public MViewType<Visibility> IsHotSpotDisconnectable { get; set; }
        public MViewType<Visibility> IsLoginDataAvailable { get; set; }
        public MViewType<Visibility> CMDSolveWlanProblemVisibility { get; set; }
        public MViewType<string> LocalHotSpotSearchString { get; set; }
        public MViewType<DataTable> HotSpotSearchResults { get; set; }
        public MViewType<Visibility> HotSpotSearchResultsVisibility { get; set; }
        public MViewType<Visibility> HotSpotSearchInfoTextVisibility { get; set; }
        public MViewType<Visibility> HotSpotSearchResultInfoVisibility { get; set; }
        public MViewType<Visibility> HotSpotSearchResultInfoBottomVisibility { get; set; }
        public MViewType<string> HotSpotSearchResultInfoDescription { get; set; }
        /// <summary>
        /// Setting Value raises PropertyChanged, and this class handles that event to refresh the
        /// context-menu targets.
        /// </summary>
        public MViewType<DataRowView> SelectedHotSpot { get; set; }
        public MViewType<string> HeaderDescription { get; set; }
        /// <summary>
        /// Typed as object, so the view model can hand over whatever item the view should scroll
        /// into view.
        /// </summary>
        public MViewType<object> ScrollHotSpotItemIntoView { get; set; }
        
        public MViewType<string> InputLoginDataText { get; set; }
        public MViewType<string> InputLoginDataDescription { get; set; }
        public MViewType<Visibility> InputLoginDataVisibility { get; set; }

        public MViewType<Visibility> HeaderDescriptionBoldVisibility { get; set; }
        public MViewType<string> HeaderDescriptionBold { get; set; }

        public MViewType<List<string>> AutoCompletionList { get; set; }

        public MViewType<bool> IsHotSpotSearchResultColumnDistanceVisible { get; set; }

        /// <summary>
        /// used to enforce refresh of the view SortDescriptions and corresponding binding.
        /// </summary>
        public DataBindingFunctionInvoker ForceViewRefreshSort { get; set; }
        public DataBindingFunctionInvoker InvokeDistanceColumnSort { get; set; }

        public CustomCommandTarget CCTChangeLoginData { get; private set; }
        public CustomCommandTarget CCTDeleteLoginData { get; private set; }
        public MViewType<string> LoginDataState { get; set; }
        public MViewType<Visibility> LoginDataStateVisibility { get; set; }
        
        //############################
        //#### Event Handler 
        //############################
        void CCTDeleteLoginData_Executed(object sender, object parameter)
        {
            // Löschen
            bool result = vml.OnCMDDeleteLoginData();
        }
        /// <summary>
        /// Editing login data calls the same vml.OnCMDEditHotSpot as the CMDEditHotSpot command.
        /// </summary>
        void CCTChangeLoginData_Executed(object sender, object parameter)
        {
            // bearbeiten
            vml.OnCMDEditHotSpot();
        }
        
        /// <summary>
        /// Runs on any PropertyChanged raised by SelectedHotSpot and hands over the selection, the
        /// results and both menu targets in a single call.
        /// </summary>
        void SelectedHotSpot_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // update the visibility values of the context menu items of the found hotspots view
            if (vml != null)
            {
                vml.UpdateSelectedHotspot(SelectedHotSpot.Value, HotSpotSearchResults.Value, _cctHSSearchResultsShowMap, _cctHSSearchResultsDistanceSearch);
            }
        }

        //############################
        //#### private Methods 
        //############################
        /// <summary>
        /// is called if a hotspot of the search results is double clicked
        /// </summary>
        internal void SelectedHotSpotDoubleClicked()
        {
            // A double click on a result calls vml.ConnectToHotSpot directly instead of going
            // through the CMDConnectHotSpot binding.
            vml.ConnectToHotSpot();
        }

        /// <summary>
        /// called by the View during selection change in the TabControl. Savety Disable/Enable the actions due to visibility of the login listbox (which is only visible if there are available login data)
        /// </summary>
        /// <param name="isVisible"></param>
        public void UpdateLoginDataButtons(bool isVisible)
        {
            // False gives Collapsed, not Hidden, so the two menu items also give up their layout
            // space. For example, UpdateLoginDataButtons(false) collapses both change and delete.
            Visibility visi = isVisible ? Visibility.Visible : Visibility.Collapsed;
            this.CCTChangeLoginData.Visibility.Value = visi;
            this.CCTDeleteLoginData.Visibility.Value = visi;
        }
        public void UpdateNewLoginDataLink(bool isVisible)
        {
            // Uses the same mapping as UpdateLoginDataButtons: true gives Visible and false gives
            // Collapsed, here for the input area that adds new login data.
            Visibility visi = Visibility.Collapsed;
            if (isVisible)
                visi = Visibility.Visible;

            this.InputLoginDataVisibility.Value = visi;
        }
    }

    /// <summary>
    /// conversion of the squared distance betweent the switzerland coordinates and the hotspot coordinates to meters
    /// </summary>
    public class ConverterDistanceSquared2DistanceString : IValueConverter
    {

        /// <summary>
        /// Takes the square root of the squared distance it is given. For example, 2500 becomes 50.
        /// </summary>
        public static double Conv(double distanceSqrt)
        {
            return Math.Sqrt(distanceSqrt);
        }


        #region IValueConverter Members

        /// <summary>
        /// Null or any value that is not a boxed double returns null, so an int or float value
        /// shows nothing at all.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (!(value is double))
                return null;

            // The result is rounded to one decimal place before " m" is appended. For example, 2
            // gives sqrt 1.414..., which rounds to 1.4 and shows as "1.4 m". String.Format uses
            // the current culture, so the decimal separator can be a comma.
            return String.Format(@"{0} m", Math.Round(Conv((double)value),1));
        }

        /// <summary>
        /// Conversion works in one direction only, because ConvertBack throws as soon as it is
        /// called.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("not implemented");
        }

        #endregion
    }

    /// <summary>
    /// conversion of the CountryCode of a given hotspot to their default name. ("DE" will be turned into "Deutschland") 
    /// </summary>
    public class ConverterCountryId2CountryName : IValueConverter
    {

        /// <summary>
        /// The code is looked up through the hotspot database's country-code mapping, which here
        /// uses its German-name lookup.
        /// </summary>
        public static string Conv(string countryCode)
        {
            return Welvetro.MSystemHlp.HSDB.HotspotDB.CountryCodeMapping.GetCountryNameForCountryCodeDe(countryCode);
        }


        #region IValueConverter Members

        /// <summary>
        /// Null and values that are not strings give an empty string, so the cell stays blank
        /// instead of showing the raw value.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            if (!(value is string))
                return string.Empty;

            // Once the type check has passed, ToString simply returns the same string, which then
            // goes to Conv.
            return Conv(value.ToString());
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("not implemented");
        }

        #endregion
    }
}
