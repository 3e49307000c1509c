/*
 * View model for the connection statistics page. It holds bindable values for the connection-type
 * filters and their enabled states, a month-or-custom time span toggle, and from/to dates whose
 * bounds follow each other. It also holds the result strings and a no-data advice. Each change to
 * a filter, a toggle or a date goes through a PropertyChanged handler to vml.UpdateValues, so the
 * page layer recomputes the figures. The toggles clear each other, and only the custom span
 * enables the date pickers.
 */
using System;
using System.Linq;
using System.ComponentModel;

using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.MView.DatabindingHelper;

namespace DlgManagerNS.Pages.PageDlgConnectionStatistics
{
    public class VMPageDlgConnectionStatistics : VMPageBase
    {
        #region Properties

        /// <summary>
        /// This is looked up through the base class on each access. Every handler below forwards to
        /// the page layer through it.
        /// </summary>
        public VMLPageDlgConnectionStatistics vml
        {
            get
            {
                return base.GetVML<VMLPageDlgConnectionStatistics>();
            }
        }

        public DlgTemplateParameter param
        {
            get
            {
                return vml.GetParam<DlgTemplateParameter>();
            }
        }



        #region ConnectionTypeDSL

        /// <summary>
        /// These hold the checked state of each connection-type filter. Any change triggers
        /// vml.UpdateValues.
        /// </summary>
        public MViewType<bool> ConnectionTypeDSL { get; set; }
        public MViewType<bool> ConnectionTypeWLAN { get; set; }
        public MViewType<bool> ConnectionTypeModem { get; set; }
        public MViewType<bool> ConnectionTypeHotSpot { get; set; }

        #endregion

        #region Selectable Connection Types

        /// <summary>
        /// These say whether each filter can be used. All start false, and nothing in this class
        /// changes them.
        /// </summary>
        public MViewType<bool> ConnectionTypeDSLEnabled { get; set; }
        public MViewType<bool> ConnectionTypeWLANEnabled { get; set; }
        public MViewType<bool> ConnectionTypeModemEnabled { get; set; }
        public MViewType<bool> ConnectionTypeHotSpotEnabled { get; set; }

        #endregion


        #region TimeSpan buttons


        /// <summary>
        /// Nullable flags for the two span toggles. Month starts true and custom starts false. When
        /// one is set true, its handler sets the other false, so at most one stays true.
        /// </summary>
        public MViewType<bool?> TimeSpanMonth { get; set; }
        public MViewType<bool?> TimeSpanCustom { get; set; }

        #endregion

        #region TimeSpan time pickers

        /// <summary>
        /// Stays null until a date is picked. A null value leaves the opposite bound as it was.
        /// </summary>
        public MViewType<DateTime?> DateTimeFrom { get; set; }

        public MViewType<DateTime?> DateTimeTo { get; set; }

        /// <summary>
        /// The latest date allowed for From, copied from DateTimeTo. It starts at
        /// DateTime.MaxValue, which means no limit until a to-date exists.
        /// </summary>
        public MViewType<DateTime> DateTimeFromMaximum { get; set; }

        /// <summary>
        /// The earliest date allowed for To, copied from DateTimeFrom. It starts at
        /// DateTime.MinValue, which means no limit.
        /// </summary>
        public MViewType<DateTime> DateTimeToMinimum { get; set; }

        /// <summary>
        /// True only while the custom span is selected. It starts false to match the month default.
        /// </summary>
        public MViewType<bool> DateTimePickerEnabled { get; set; }

        #endregion

        #region Results

        /// <summary>
        /// Figures for the chosen span, the current connection and the last connection. All start
        /// as "0", and this class only changes them at design time.
        /// </summary>
        public MViewType<String> OnlineDurationTimeSpan { get; set; }
        public MViewType<String> DownloadTimeSpan { get; set; }
        public MViewType<String> UploadTimeSpan { get; set; }

        public MViewType<String> OnlineDurationCurrent { get; set; }
        public MViewType<String> DownloadCurrent { get; set; }
        public MViewType<String> UploadCurrent { get; set; }

        public MViewType<String> OnlineDurationLast { get; set; }
        public MViewType<String> DownloadLast { get; set; }
        public MViewType<String> UploadLast { get; set; }

        #endregion

        #region No Data shown Advise 

        /// <summary>
        /// Advice text for the case where no data matches the selected connection types. It starts
        /// empty and hidden.
        /// </summary>
        public MViewType<String> NoDataShownAdviseText { get; set; }
        public MViewType<System.Windows.Visibility> NoDataShownAdviseVisibility { get; set; }

        #endregion

        #endregion


        #region Constructor

        public VMPageDlgConnectionStatistics()
            : base()
        {
            ConnectionTypeDSL = new MViewType<bool>(false);
            ConnectionTypeWLAN = new MViewType<bool>(false);
            ConnectionTypeModem = new MViewType<bool>(false);
            ConnectionTypeHotSpot = new MViewType<bool>(false);

            ConnectionTypeDSLEnabled = new MViewType<bool>(false);
            ConnectionTypeWLANEnabled = new MViewType<bool>(false);
            ConnectionTypeModemEnabled = new MViewType<bool>(false);
            ConnectionTypeHotSpotEnabled = new MViewType<bool>(false);

            TimeSpanMonth = new MViewType<bool?>(true);
            TimeSpanCustom = new MViewType<bool?>(false);

            DateTimeFrom = new MViewType<DateTime?>(null);
            DateTimeTo = new MViewType<DateTime?>(null);

            DateTimeFromMaximum = new MViewType<DateTime>(DateTime.MaxValue);
            DateTimeToMinimum = new MViewType<DateTime>(DateTime.MinValue);

            DateTimePickerEnabled = new MViewType<bool>(false);

            OnlineDurationTimeSpan = new MViewType<string>("0");
            DownloadTimeSpan = new MViewType<string>("0");
            UploadTimeSpan = new MViewType<string>("0");

            OnlineDurationCurrent = new MViewType<string>("0");
            DownloadCurrent = new MViewType<string>("0");
            UploadCurrent = new MViewType<string>("0");

            OnlineDurationLast = new MViewType<string>("0");
            DownloadLast = new MViewType<string>("0");
            UploadLast = new MViewType<string>("0");

            NoDataShownAdviseText = new MViewType<string>("");
            NoDataShownAdviseVisibility = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Hidden);

            // Handlers are attached only after every value exists, because each handler reads
            // other fields. The design-time assignments below touch only result and advice fields,
            // which have no handlers, so they start no recompute.
            DateTimeFrom.PropertyChanged += new PropertyChangedEventHandler(DateTimeFrom_PropertyChanged);
            DateTimeTo.PropertyChanged += new PropertyChangedEventHandler(DateTimeTo_PropertyChanged);

            ConnectionTypeDSL.PropertyChanged += new PropertyChangedEventHandler(ConnectionTypeDSL_PropertyChanged);
            ConnectionTypeWLAN.PropertyChanged += new PropertyChangedEventHandler(ConnectionTypeWLAN_PropertyChanged);
            ConnectionTypeModem.PropertyChanged += new PropertyChangedEventHandler(ConnectionTypeModem_PropertyChanged);
            ConnectionTypeHotSpot.PropertyChanged += new PropertyChangedEventHandler(ConnectionTypeHotSpot_PropertyChanged);

            TimeSpanMonth.PropertyChanged += new PropertyChangedEventHandler(TimeSpanMonth_PropertyChanged);
            TimeSpanCustom.PropertyChanged += new PropertyChangedEventHandler(TimeSpanCustom_PropertyChanged);

            // In the designer, each result field shows its own name and the advice is made
            // visible, so the layout has text to display.
            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
                OnlineDurationTimeSpan.Value = "OnlineDurationTimeSpan";
                DownloadTimeSpan.Value = "DownloadTimeSpan";
                UploadTimeSpan.Value = "UploadTimeSpan";

                OnlineDurationCurrent.Value = "OnlineDurationCurrent";
                DownloadCurrent.Value = "DownloadCurrent";
                UploadCurrent.Value = "UploadCurrent";

                OnlineDurationLast.Value = "OnlineDurationLast";
                DownloadLast.Value = "DownloadLast";
                UploadLast.Value = "UploadLast";

                NoDataShownAdviseText.Value = "Es ist keine aktuelle Verbindung über die gewählten Verbindungsarten vorhanden.";
                NoDataShownAdviseVisibility.Value = System.Windows.Visibility.Visible;
            }
        }

        #endregion

        #region Methods

        #region event handlers

        /// <summary>
        /// Keeps the range ordered. A new to-date becomes the latest allowed from-date; for
        /// example, To = 15th limits From to the 15th. If the to-date is cleared, the previous
        /// limit stays. UpdateValues runs in both cases.
        /// </summary>
        void DateTimeTo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (DateTimeTo.Value != null)
            {
                DateTimeFromMaximum.Value = DateTimeTo.Value.Value;
            }

            vml.UpdateValues();
        }

        /// <summary>
        /// Mirror of the to-date handler. A new from-date becomes the earliest allowed to-date; for
        /// example, From = 1st keeps To on or after the 1st. A null from-date keeps the old
        /// minimum.
        /// </summary>
        void DateTimeFrom_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (DateTimeFrom.Value != null)
            {
                DateTimeToMinimum.Value = DateTimeFrom.Value.Value;
            }

            vml.UpdateValues();
        }

        /// <summary>
        /// Only a true value acts: it enables the pickers and clears the month toggle. If that
        /// clear raises month's PropertyChanged, its handler sees false and only recomputes.
        /// Unchecking custom on its own does not disable the pickers.
        /// </summary>
        void TimeSpanCustom_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // custom span toggle button
            if (TimeSpanCustom.Value == true)
            {
                SwitchToCustomTimeSpan();

                // mind no other buttons pressed at the same time
                TimeSpanMonth.Value = false;
            }

            vml.UpdateValues();
        }

        void TimeSpanMonth_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Switches on a bool?, so false and null both fall to default and only recompute. Only
            // true selects the month span and clears custom.
            switch (TimeSpanMonth.Value)
            {
                case true:
                    SwitchToLastMonth();

                    // mind no other buttons pressed at the same time
                    TimeSpanCustom.Value = false;

                    break;

                default:

                    break;
            }

            vml.UpdateValues();
        }

        /// <summary>
        /// Each connection-type handler only asks the page layer to recompute and touches no other
        /// state.
        /// </summary>
        void ConnectionTypeHotSpot_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            vml.UpdateValues();
        }

        void ConnectionTypeModem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            vml.UpdateValues();
        }

        void ConnectionTypeWLAN_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            vml.UpdateValues();
        }

        void ConnectionTypeDSL_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            vml.UpdateValues();
        }

        #endregion

        // causes VM to update the data used in the view (eg. statistics)
        public void UpdateValues()
        {
            // This is the same call the handlers make. It lets outside code force a refresh
            // without changing a bound value.
            vml.UpdateValues();
        }

        // is called whenever the user wants to view statistics from the last month
        private void SwitchToLastMonth()
        {
            // Only disables the pickers. The existing From/To values and their bounds are kept.
            DateTimePickerEnabled.Value = false;
        }

        // is called whenever the user wants to choose another time span for statistics
        private void SwitchToCustomTimeSpan()
        {
            // Enables the pickers so the user can set From and To, which are bounded by each
            // other's values.
            DateTimePickerEnabled.Value = true;
        }

        #endregion
    }
}
