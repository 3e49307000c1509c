/*
 * View model for the page that edits a network device. It holds bindable name and description
 * text, the image choice, two visibility flags, and a fixed list of device images for a combo box.
 * Decisions are left to the logic object reached through vml, which also supplies the page
 * parameter. Changing the selected combo item, or running the reset command, calls back into that
 * logic object. The constructor must finish before a view adds BindingCMDResetImageToDefault to
 * its command bindings.
 */
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Controls;
using MVShared.View.Helper;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DlgManagerNS.Pages.PageDlgEditNetworkDevice
{
    public class VMPageDlgEditNetworkDevice : VMPageBase
    {
        #region Public Properties

        /// <summary>
        /// Resolved through GetVML on every read and not cached, so it can be null until a logic
        /// object is attached; the handlers below check for that.
        /// </summary>
        public VMLPageDlgEditNetworkDevice vml
        {
            get
            {
                return GetVML<VMLPageDlgEditNetworkDevice>();
            }
        }

        /// <summary>
        /// Reads through vml without a null check, so reading param while no logic object is
        /// attached throws NullReferenceException.
        /// </summary>
        public DlgEditNetworkDeviceParameter param
        {
            get
            {
                return vml.GetParam<DlgEditNetworkDeviceParameter>();
            }
        }

        #region Commands

        /// <summary>
        /// Static, so one command object is shared by every instance; the per-instance
        /// CommandBinding ties it to this instance's handler, and the command only reaches this
        /// object once a view has added that binding.
        /// </summary>
        public static readonly RoutedCommand CMDResetImageToDefault = new RoutedCommand("CMDResetImageToDefault", typeof(VMPageDlgEditNetworkDevice));
        public CommandBinding BindingCMDResetImageToDefault { get; private set; }
        /// <summary>
        /// Forwards the reset to the logic object and does nothing if none is attached yet.
        /// </summary>
        private void BindingCMDResetImageToDefault_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                vml.ResetImageToDefault();
        }


        #endregion

        #region Properties

        public MViewType<string> Description { get; set; }

        public MViewType<string> Name { get; set; }

        /// <summary>
        /// Filled once in the constructor with eleven entries; it is a plain List, so later
        /// additions or removals do not notify the view.
        /// </summary>
        public List<ComboBoxImageItemWithNetworkDeviceUserInfoIcon> CBImageItems { get; set; }

        /// <summary>
        /// Starts as null, meaning nothing is selected; any property change on this wrapper makes
        /// the logic object recompute the reset button's visibility.
        /// </summary>
        public MViewType<ComboBoxImageItemWithNetworkDeviceUserInfoIcon> SelectedItemSearchComboBox { get; set; }

        /// <summary>
        /// Starts Hidden; only the logic object changes it, through ChangeResetToDefaultVisibility.
        /// </summary>
        public MViewType<Visibility> ResetImageToDefaultVisibility { get; set; }

        public MViewType<Visibility> ChangeImageVisibility { get; set; }


        #endregion

        #endregion Public Properties
        #region Construction

        public VMPageDlgEditNetworkDevice()
        {
            Description = new MViewType<string>("");
            Name = new MViewType<string>("");
            // One loader is reused for every entry: each step sets Image, calls ProvideValue(null)
            // and casts the result; if the result is not a DrawingImage, that entry gets a null
            // Image.
            ImageLoaderExt loader = new ImageLoaderExt();

            CBImageItems = new List<ComboBoxImageItemWithNetworkDeviceUserInfoIcon>();

            ChangeImageVisibility = new MViewType<Visibility>(Visibility.Visible);

            System.Windows.Media.DrawingImage res = null;

            //Add rest of the items
            //        MyComputer,
            //        NetworkComputer,
            loader.Image = ImagesEnum.POWERLINE;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            // UserInfoIconIndex values are set explicitly and do not follow list order. The
            // zero-based positions 6 and 7 carry 8 and 7, and 9 is skipped, so Netzwerkspeicher
            // (7) is followed by Webcam (10). Code mapping an index to an item must search by
            // UserInfoIconIndex rather than use the position; for example, Spielekonsole sits at
            // position 6 but has index 8.
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Mein Rechner", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 1 });
            loader.Image = ImagesEnum.PERSON;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Netzwerkrechner", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 2 });

            //        Router,
            loader.Image = ImagesEnum.MT2;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Router", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 3 });


            //        Printer,
            loader.Image = ImagesEnum.WRENCH;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Drucker", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 4 });

            //        Scanner,
            loader.Image = ImagesEnum.WAIT_BORDER;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Scanner", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 5 });

            //        MediaReceiver,
            loader.Image = ImagesEnum.TV;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Mediareceiver", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 6 });

            //        GameConsole,
            loader.Image = ImagesEnum.PHON;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Spielekonsole", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 8 });

            //        NetworkStorage,
            loader.Image = ImagesEnum.WAIT;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Netzwerkspeicher", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 7 });


            loader.Image = ImagesEnum.POWER_OFF;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Webcam", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 10 });

            loader.Image = ImagesEnum.POWER_ON;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "Radio", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 11 });

            loader.Image = ImagesEnum.NET1;
            res = loader.ProvideValue(null) as System.Windows.Media.DrawingImage;
            CBImageItems.Add(new ComboBoxImageItemWithNetworkDeviceUserInfoIcon() { Text = "TV", Image = res, Height = 15, Width = 15, UserInfoIconIndex = 12 });


            // The handler is attached only after the wrapper is built with null, so the initial
            // value triggers no callback.
            SelectedItemSearchComboBox = new MViewType<ComboBoxImageItemWithNetworkDeviceUserInfoIcon>(null);
            SelectedItemSearchComboBox.PropertyChanged += SelectedItemSearchComboBox_PropertyChanged;
            ResetImageToDefaultVisibility = new MViewType<Visibility>(Visibility.Hidden);

            BindingCMDResetImageToDefault = new CommandBinding(CMDResetImageToDefault);
            BindingCMDResetImageToDefault.Executed += BindingCMDResetImageToDefault_Executed;





            // Sample values shown only in the designer; at runtime both fields stay empty strings
            // until the logic object fills them.
            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
                Description.Value = "Design Time Description";
                Name.Value = "Design Time Name";
            }
        }



        #endregion Construction

        /// <summary>
        /// Runs for any property change raised by the wrapper, not only for Value, and hands the
        /// visibility decision to the logic object when one is attached.
        /// </summary>
        private void SelectedItemSearchComboBox_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //Change the visibility of the resetToDefaultImage button.
            if (vml != null)
                vml.ChangeResetToDefaultVisibility();
        }
    }
}
