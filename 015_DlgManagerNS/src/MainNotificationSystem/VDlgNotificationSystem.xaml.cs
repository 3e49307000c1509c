/*
 * Hosts the notification window. On every layout pass it places itself next to the taskbar,
 * jumping to the spot the first time and sliding vertically after that. It shows and hides itself
 * through opacity fades. ShowAnimated fades it in and HideAnimated fades it out; when the fade-out
 * completes, the window is hidden and the notification manager passed to HideAnimated is told
 * through DidHide. Alt+F4 and Alt+Space are swallowed, and closing the window shuts down the
 * dispatcher it runs on. Init wires the content frame to a VPages instance, and a CLOSE request
 * from the base class closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;

using DlgManagerNS.Shared;
using static DlgManagerNS.Shared.MView.DlgManagerVMStatic;


namespace DlgManagerNS.MainNotificationSystem
{
    /// <summary>
    /// Interaction logic for VDlgNotificationSystem.xaml
    /// </summary>
    public partial class VDlgNotificationSystem : MVShared.View.BaseClasses.VMainBase
    {
        #region Properties

        /// <summary>
        /// Page set tied to the content frame in Init; null until Init has run.
        /// </summary>
        VPages _vPages;

        /// <summary>
        /// Storyboard and animation that slide Top to a new value; built once in the constructor
        /// and reused, with From and To reset before each run.
        /// </summary>
        Storyboard _storyBoardYPosition;
        DoubleAnimation _yAnimation;
        /// <summary>
        /// Slide duration in seconds, read only when the storyboard is built, so changing it
        /// afterwards has no effect.
        /// </summary>
        double _animationTime = 0.25;
        /// <summary>
        /// True until a layout pass has placed the window successfully, so the first position is
        /// set directly rather than animated.
        /// </summary>
        bool _isInitialPlacement = true;

        /// <summary>
        /// Manager handed to HideAnimated, kept only until the fade-out completes and DidHide has
        /// been called on it.
        /// </summary>
        MVShared.Model.INSManager4View _notificationManager;
        Storyboard _storyBoardFadeIn;
        DoubleAnimation _animationFadeIn;
        double _animationTimeFadeIn = 0.3;
        Storyboard _storyBoardFadeOut;
        DoubleAnimation _animationFadeOut;
        double _animationTimeFadeOut = 0.3;

        #endregion Properties


        #region Constructor / Destructor

        public VDlgNotificationSystem()
        {
            this.Closed += new EventHandler(VDlgNotificationSystem_Closed);

            this.LayoutUpdated += new EventHandler(VDlgNotificationSystem_LayoutUpdated);

            this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(VDlgNotificationSystem_PreviewKeyDown);

            InitializeComponent();

            // The storyboards are built after InitializeComponent because each one reads Name as
            // its target name.
            CreateWindowMovementStoryBoard();
            CreateFadeInStoryBoard();
            CreateFadeOutStoryBoard();
        }



        #endregion Constructor / Destructor

        #region Implementation


        #region Keyboard Control

        private void VDlgNotificationSystem_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // While Alt is held, WPF reports Key.System and puts the real key in SystemKey;
            // marking the event handled stops Alt+F4 from closing the window and Alt+Space from
            // opening the system menu.
            if (e.Key == System.Windows.Input.Key.System && e.SystemKey == System.Windows.Input.Key.F4)
            {
                e.Handled = true;
            }
            else if (e.Key == System.Windows.Input.Key.System && e.SystemKey == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }
        }

        private void VDlgNotificationSystem_Closed(object sender, EventArgs e)
        {
            // Unsubscribes so the handler runs once, then asynchronously shuts down the dispatcher
            // this window belongs to, which ends its message loop.
            Closed -= this.VDlgNotificationSystem_Closed;

            Dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
        }

        #endregion Keyboard Control

        private void CreateWindowMovementStoryBoard()
        {
            _yAnimation = new DoubleAnimation();
            // With 0.3 for both ratios, the first 0.075 s of the 0.25 s slide speeds up, the last
            // 0.075 s slows down, and the middle runs at constant speed.
            _yAnimation.AccelerationRatio = 0.3;
            _yAnimation.DecelerationRatio = 0.3;
            _yAnimation.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(_animationTime));

            Storyboard.SetTargetName(_yAnimation, Name);
            Storyboard.SetTargetProperty(_yAnimation, new PropertyPath(System.Windows.Window.TopProperty));

            _storyBoardYPosition = new Storyboard();
            _storyBoardYPosition.Children.Add(_yAnimation);
        }

        /// <summary>
        /// Runs after every layout pass, so size changes and taskbar moves reposition the window;
        /// the screen helper computes the target point from the taskbar rectangle, the system DPI
        /// and the window's actual size.
        /// </summary>
        void VDlgNotificationSystem_LayoutUpdated(object sender, EventArgs e)
        {
            double systemDpiX = GetDpiX();
            double systemDpiY = GetDpiY();

            double tnx = 0;
            double tny = 0;
            try
            {
                System.Drawing.Rectangle tPosTask = AppBarHelper.GetTaskBarPosition();
                MWindowsFormsHlp.ScreenHelper.GetNotificationSystemPositionDIP(tPosTask,
                                                                               systemDpiX, systemDpiY,
                                                                               ActualWidth, ActualHeight,
                                                                               out tnx, out tny);
                // Later passes animate only when the target Top differs from the current Top, so a
                // pass that needs no move starts no new slide.
                if (_isInitialPlacement)
                {
                    _isInitialPlacement = false;
                    // set the position
                    Top = tny;
                }
                else
                {
                    if (tny != Top)
                    {
                        _yAnimation.From = Top;
                        _yAnimation.To = tny;

                        _storyBoardYPosition.Begin(this);
                    }
                }
                // Left is set directly on each successful pass; only vertical movement is
                // animated.
                Left = tnx;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // If a Win32Exception is thrown, the window falls back to the top-left corner and
                // _isInitialPlacement is left unchanged, so when no pass has succeeded yet, the
                // next successful pass still places the window without animation.
                Left = 0;
                Top = 0;
            }
        }


        #region FadeIn/FadeOut

        private void CreateFadeInStoryBoard()
        {
            _animationFadeIn = new DoubleAnimation();
            _animationFadeIn.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(_animationTimeFadeIn));

            Storyboard.SetTargetName(_animationFadeIn, Name);
            Storyboard.SetTargetProperty(_animationFadeIn, new PropertyPath(System.Windows.Window.OpacityProperty));

            _animationFadeIn.From = 0;
            _animationFadeIn.To = 1;

            _storyBoardFadeIn = new Storyboard();
            _storyBoardFadeIn.Children.Add(_animationFadeIn);
        }

        private void CreateFadeOutStoryBoard()
        {
            _animationFadeOut = new DoubleAnimation();
            _animationFadeOut.Duration = new System.Windows.Duration(TimeSpan.FromSeconds(_animationTimeFadeOut));

            Storyboard.SetTargetName(_animationFadeOut, Name);
            Storyboard.SetTargetProperty(_animationFadeOut, new PropertyPath(System.Windows.Window.OpacityProperty));

            _animationFadeOut.From = 1;
            _animationFadeOut.To = 0;

            _storyBoardFadeOut = new Storyboard();
            _storyBoardFadeOut.Children.Add(_animationFadeOut);


            // Completion is the only place where the window is actually hidden and the manager
            // notified.
            _storyBoardFadeOut.Completed += new EventHandler(_storyBoardFadeOut_Completed);
        }

        void _storyBoardFadeOut_Completed(object sender, EventArgs e)
        {
            // execute the hide method here.
            this.Hide();

            // The reference is cleared after notifying, so each HideAnimated call leads to at most
            // one DidHide.
            if (null != _notificationManager)
            {
                _notificationManager.DidHide();
                _notificationManager = null;
            }
        }

        /// <summary>
        /// Does nothing if the window is already visible, unless a fade out is running, which is
        /// stopped and replaced by a fade in. Opacity is set to 0 before Show so the
        /// window does not flash at full opacity before the fade in starts.
        /// </summary>
        public void ShowAnimated()
        {
            if (true == IsVisible)
            {
                // If no fade-out is active, the window is already showing and nothing more is
                // done.
                if (ClockState.Active != _storyBoardFadeOut.GetCurrentState(this))
                {
                    return;
                }
                _storyBoardFadeOut.Stop(this);
            }

            this.Opacity = 0;
            this.Show();

            _storyBoardFadeIn.Begin(this);
        }

        /// <summary>
        /// Does nothing when the window is already hidden, so the manager passed in is then never
        /// notified. A second call during a fade-out replaces the stored manager and restarts the
        /// fade from 1, so only the last manager gets DidHide.
        /// </summary>
        internal void HideAnimated(MVShared.Model.INSManager4View notificationManager)
        {
            if (false == IsVisible)
            {
                return;
            }

            _notificationManager = notificationManager;

            // Begun with isControllable set to true so that ShowAnimated can read its clock state
            // and stop it.
            _storyBoardFadeOut.Begin(this, true);
        }

        #endregion FadeIn/FadeOut


        #region Base Implementation 

        /// <summary>
        /// The frame-to-page mapping is added before base.Init runs, and the result is whatever
        /// base.Init returns.
        /// </summary>
        public override bool Init()
        {
            bool tbContinue = false;

            // Create the vPages
            _vPages = new VPages();

            // associate the frame with the VPage
            _framePageFactoryDict.Add(frmContent, _vPages);

            tbContinue = base.Init();

            return tbContinue;
        }


        protected override void OnBaseChangeWindowState(object sender, MVShared.MView.CustomEventArgs<WindowControlID> e)
        {
            // ErrorCode is set to 1 for every ID before the switch, including IDs that are
            // ignored.
            e.ErrorCode = 1;

            switch (e.ID)
            {
                case WindowControlID.CLOSE:
                    {
                        // The flag is raised even when a close is already in progress; Close
                        // itself is called only when it is not.
                        _allowWindowClose = true;
                        if (false == _isWindowClosing)
                        {
                            this.Close();
                        }
                    }
                    break;

                default:
                    // nothing to do
                    break;
            }
        }

        protected override void OnClosingBase(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // nothing to do

            base.OnClosingBase(sender, e);
        }

        #endregion Base Implementation 


        #endregion Implementation


    }
}
