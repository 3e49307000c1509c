/*
 * View-models for the create-own-share page. One handles sharing a device and one handles sharing
 * a folder path, and a container holds both and hands the same VML to each. Routed commands from
 * the view are forwarded to the VML's VMLShareDevice or VMLSharePath handlers, and nothing happens
 * while no VML is resolved. The device list is loaded only the first time the devices expander
 * opens, and choosing a device copies its name into the share name. Value converters for the
 * page's bindings and a plain device record filled from Local_Printer complete the file.
 */
using DlgManagerNS.Shared.MView;
using MCommon.LocalShare;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace DlgManagerNS.Pages.PageDlgCreateOwnShare
{
    public class VMPageDlgCreateOwnShareDevice : VMPageBase
    {

        /// <summary>
        /// Resolved through GetVML on every access. The command handlers check it for null before
        /// forwarding.
        /// </summary>
        public VMLPageDlgCreateOwnShare vml { get { return this.GetVML<VMLPageDlgCreateOwnShare>(); } }

        /// <summary>
        /// Static, so all instances share one command. BindingCMDShareDevice connects it to the
        /// handler, and it only reaches the handler once that binding is added to an element's
        /// CommandBindings.
        /// </summary>
        public static readonly RoutedCommand CMDShareDevice = new RoutedCommand("CMDShareDevice", typeof(VMPageDlgCreateOwnShareDevice));

        public CommandBinding BindingCMDShareDevice { get; private set; }


        private void BindingCMDShareDevice_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.vml != null)
            {
                this.vml.VMLShareDevice.OnCreateShare(true);
            }

        }





        public MViewType<String> Name { get; set; }
        public ObservableCollection<MViewType<VMDDevice>> Devices { get; set; }
        /// <summary>
        /// Two levels of MViewType: the outer one is the observable selection and the inner one is
        /// the chosen entry of Devices. The change handler checks every level for null.
        /// </summary>
        public MViewType<MViewType<VMDDevice>> SelectedDevice { get; set; }

        /// <summary>
        /// Starts true so that the first opening of the expander loads the device list exactly
        /// once.
        /// </summary>
        private bool _firstExpanderDevicesClicked = true;
        /// <summary>
        /// Starts as null, which matches neither branch of the change handler, so no focus change
        /// happens until the value becomes true or false.
        /// </summary>
        public MViewType<Nullable<bool>> IsExpanderDevicesExpanded { get; set; }

        /// <summary>
        /// Invoked to move keyboard focus to the printer list when the expander opens.
        /// FocusShareInvoker does the same for the share field when it closes.
        /// </summary>
        public DataBindingFunctionInvoker FocusPrinterInvoker { get; set; }

        public DataBindingFunctionInvoker FocusShareInvoker { get; set; }

        public VMPageDlgCreateOwnShareDevice()
            : base()
        {
            this.FocusPrinterInvoker = new DataBindingFunctionInvoker();
            this.FocusShareInvoker = new DataBindingFunctionInvoker();

            this.Name = new MViewType<string>("");
            this.Devices = new ObservableCollection<MViewType<VMDDevice>>();
            this.SelectedDevice = new MViewType<MViewType<VMDDevice>>(null);
            // Must run after Name is created, because the reset writes Name.Value.
            this.ResetFieldsToDefault();

            this.SelectedDevice.PropertyChanged += new PropertyChangedEventHandler(this.SelectedDevice_PropertyChanged);

            this.IsExpanderDevicesExpanded = new MViewType<Nullable<bool>>(null);
            this.IsExpanderDevicesExpanded.PropertyChanged += new PropertyChangedEventHandler(this.IsExpanderDevicesExpanded_PropertyChanged);



            this.BindingCMDShareDevice = new CommandBinding(CMDShareDevice);
            this.BindingCMDShareDevice.Executed += new ExecutedRoutedEventHandler(this.BindingCMDShareDevice_Executed);
        

            // Sample data for the designer only.
            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
                VMDDevice vDDevice = new VMDDevice();
                vDDevice.Name = "TestPrinter";
                this.Devices.Add(new MViewType<VMDDevice>(vDDevice ));
                this.Name.Value = "DesignTime TestName";
            }
        }

        private void IsExpanderDevicesExpanded_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.IsExpanderDevicesExpanded.Value == true)
            {
                // Later openings keep the already loaded list.
                if (this._firstExpanderDevicesClicked)
                {
                    this._firstExpanderDevicesClicked = false;
                    if (this.vml != null && this.vml.VMLShareDevice != null) this.vml.VMLShareDevice.UpdateDeviceList();
                }
                // Focus is queued at Loaded priority, so it runs after layout and render of the
                // expanded content instead of during the property change.
                if(System.Windows.Threading.Dispatcher.CurrentDispatcher != null) System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, (ThreadStart)delegate()
                {
                    this.FocusPrinterInvoker.Invoke(true);
                });
            }
            else if (this.IsExpanderDevicesExpanded.Value == false)
            {
                if (System.Windows.Threading.Dispatcher.CurrentDispatcher != null) System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, (ThreadStart)delegate()
                {
                    this.FocusShareInvoker.Invoke(true);
                });
            }
        }

        private void SelectedDevice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // For example, selecting an entry whose device Name is "TestPrinter" sets the share
            // Name to "TestPrinter" and replaces any text typed before.
            if (this.SelectedDevice != null && this.SelectedDevice.Value != null && this.SelectedDevice.Value.Value != null)
            {
                this.Name.Value = this.SelectedDevice.Value.Value.Name;
            }
        }

        /// <summary>
        /// Only the share name is cleared. Devices and the selection stay as they are.
        /// </summary>
        internal void ResetFieldsToDefault()
        {
            this.Name.Value = "";
        }
    }

    public class VMPageDlgCreateOwnSharePath : VMPageBase
    {

        public VMLPageDlgCreateOwnShare vml { get { return this.GetVML<VMLPageDlgCreateOwnShare>(); } }


        /// <summary>
        /// Like the other commands, it is routed to its handler only through
        /// BindingCMDOpenFileDialog.
        /// </summary>
        public static readonly RoutedCommand CMDOpenFileDialog = new RoutedCommand("CMDOpenFileDialog", typeof(VMPageDlgCreateOwnSharePath));

        public CommandBinding BindingCMDOpenFileDialog { get; private set; }

        private void BindingCMDOpenFileDialog_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.vml != null)
            {
                this.vml.VMLSharePath.OnCMDOpenFileDialog();
            }
        }



        public static readonly RoutedCommand CMDSharePath= new RoutedCommand("CMDSharePath", typeof(VMPageDlgCreateOwnSharePath));

        public CommandBinding BindingCMDSharePath { get; private set; }

        private void BindingCMDSharePath_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.vml != null)
            {
                this.vml.VMLSharePath.OnCMDSharePath();
            }
        }


        public MViewType<String> Path { get; set; }
        public MViewType<String> Name { get; set; }
        public MViewType<String> Description { get; set; }
        /// <summary>
        /// Starts false, and ResetFieldsToDefault sets it back to false.
        /// </summary>
        public MViewType<Nullable<bool>> UseRW { get; set; }


        public VMPageDlgCreateOwnSharePath()
            : base()
        {
            this.Path = new MViewType<string>("");
            this.Name = new MViewType<string>("");
            this.Description = new MViewType<string>("");
            this.UseRW = new MViewType<bool?>(false);
            this.ResetFieldsToDefault();


            this.BindingCMDOpenFileDialog = new CommandBinding(CMDOpenFileDialog);
            this.BindingCMDOpenFileDialog.Executed += new ExecutedRoutedEventHandler(this.BindingCMDOpenFileDialog_Executed);


            this.BindingCMDSharePath = new CommandBinding(CMDSharePath);
            this.BindingCMDSharePath.Executed += new ExecutedRoutedEventHandler(this.BindingCMDSharePath_Executed);

            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
                this.UseRW.Value = true;
            }
        }


        /// <summary>
        /// Clears all four fields of the path form.
        /// </summary>
        internal void ResetFieldsToDefault()
        {
            this.Path.Value = "";
            this.Name.Value = "";
            this.Description.Value = "";
            this.UseRW.Value = false;
        }
    }

    public class VMPageDlgCreateOwnShare : VMPageBase
    {

        public VMLPageDlgCreateOwnShare vml { get { return this.GetVML<VMLPageDlgCreateOwnShare>(); } }



        /// <summary>
        /// Fetched from the VML on each access as the same parameter type whose Result
        /// DlgCreateOwnShare.Show returns.
        /// </summary>
        public DlgCreateOwnShareParameter param { get { return this.vml.GetParam<DlgCreateOwnShareParameter>(); } }


        public VMPageDlgCreateOwnShareDevice VMShareDevice { get; set; }
        public VMPageDlgCreateOwnSharePath VMSharePath { get; set; }
  

        public VMPageDlgCreateOwnShare()
            : base()
        {
            this.VMShareDevice = new VMPageDlgCreateOwnShareDevice();
            this.VMSharePath = new VMPageDlgCreateOwnSharePath();
        }

        /// <summary>
        /// The child view-models get the VML first, so their vml getters resolve the same object as
        /// the container.
        /// </summary>
        public override void SetVML(VMLPageBase vml)
        {
            this.VMShareDevice.SetVML(vml);
            this.VMSharePath.SetVML(vml);
            base.SetVML(vml);
        }
    }

    public class VMDDevice
    {
        public bool? DefaultPrinter { get; set; }
        public String DeviceID { get; set; }
        public String DriverName { get; set; }
        public bool? Local { get; set; }
        public bool? Network { get; set; }
        public String Name { get; set; }
        public bool? Shared { get; set;}
        public String ShareName { get; set; }

        public void FillFromLocal_Printer(Local_Printer localprinter)
        {
            // A null printer leaves every property at its current value.
            if (localprinter == null) return;
            this.DefaultPrinter = localprinter._DefaultPtrinter;
            this.DeviceID = localprinter._DeviceID;
            this.DriverName = localprinter._DriverName;
            this.Local = localprinter._Local;
            this.Network = localprinter._Network;
            this.Name = localprinter._Name;
            this.Shared = localprinter._Shared;
            this.ShareName = localprinter._ShareName;
        }


    }



    public class ConverterVMDDevice2Image : IValueConverter
    {
        /// <summary>
        /// Every VMDDevice gets the same question-mark icon. Null or any other type gives null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is VMDDevice)
            {
                VMDDevice vDDevice = (VMDDevice)value;
                return new ImageLoaderExt() { Image = ImagesEnum.iconQuestionmarkBlue }.ProvideValue(null);
            }
                  
           

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }




    }

    class ConverterMultiGridHeight : IMultiValueConverter
    {

        /// <summary>
        /// Expects exactly two bools. Any other input returns the int 0. The first value chooses
        /// the height: [true, false] gives one star and [false, true] gives Auto.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            if (values.Length != 2 || !(values[0] is bool) || !(values[1] is bool))
            {
                return 0;
            }
            bool gridOpen = (bool)values[0];
            bool gridRelease = (bool)values[1];

            GridLength lenght;
            if (gridOpen)
            {
                lenght = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                lenght = GridLength.Auto;
            }


            return lenght;

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ConverterBool2NegBool : IValueConverter
    {


        /// <summary>
        /// Negates a bool in both directions, so true becomes false. Null or a non-bool value gives
        /// null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            if (value == null)
                return null;

            if (value is bool)
            {
                bool res = (bool)value;
                return !res;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is bool)
            {
                bool res = (bool)value;
                return !res;
            }

            return null;
        }




    }



}
