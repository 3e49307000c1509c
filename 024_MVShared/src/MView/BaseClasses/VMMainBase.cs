/*
 * Routes five WPF routed commands (page selection, page notification, help, overlay help and
 * bottom navigation buttons) to the page manager held in _vmlMain, and raises events that ask the
 * view to swap page content or change the window state. The constructor creates one CommandBinding
 * per command and wires its handler. The bindings are public so they can be added to an element's
 * CommandBindings, and their handlers run only once they are added there. SetVMLMainBase must be
 * called before Init or any command, because the handlers and Init dereference _vmlMain without a
 * null check. Each Fire method raises its event synchronously and returns the ErrorCode a
 * subscriber left in the event args.
 */
#define DEBUG_CMD
using System;
using System.Windows;
using System.Windows.Input;
using MVShared.View.Interfaces;
using MVShared.View.Helper;
using MVShared.MView.Helper;

namespace MVShared.MView.BaseClasses
{
    public class VMMainBase
    {
        /// <summary>
        /// Result container for this wizard
        /// </summary>
        public WizResultContainer ResultContainer { get; set; }

        /// <summary>
        /// Handels CMD for navigating through the pages
        /// </summary>
        protected VMLMainBase _vmlMain;

        public IVMFactory _ivmFactory;
     
        public VMMainBase()
        {
            // Created up front so Cleanup has a container to record the close state in, unless a
            // caller replaces it through the public setter.
            ResultContainer = new WizResultContainer();
            // The commands are static RoutedCommand instances, so these bindings react to any
            // invocation of the same command that routes to the element holding them.
            BindingVMLPageMngCMD = new CommandBinding(MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD);
            BindingVMLPageMngCMD.Executed += new ExecutedRoutedEventHandler(BindingVMLPageMngCMD_Executed);

            BindingVMLPageMngCMDNotifyPage = new CommandBinding(MVShared.View.Helper.NavigationCMDs.VMLPageMngCMDNotifyPage);
            BindingVMLPageMngCMDNotifyPage.Executed += new ExecutedRoutedEventHandler(BindingVMLPageMngCMDNotifyPage_Executed);

            BindingVMCHMHelpCMD = new CommandBinding(MVShared.View.Helper.HelpCMDs.VMCHMHelpCMD);
            BindingVMCHMHelpCMD.Executed += new ExecutedRoutedEventHandler(BindingVMCHMHelpCMD_Executed);

            BindingVMOverlayHelpCMD = new CommandBinding(MVShared.View.Helper.HelpCMDs.VMOverlayHelpCMD);
            BindingVMOverlayHelpCMD.Executed += new ExecutedRoutedEventHandler(BindingVMOverlayHelpCMD_Executed);

            BindingVMNavigBottomBtnCMD = new CommandBinding(NavigBottomBtnCMDs.VMNavigBottomBtnCMD);
            BindingVMNavigBottomBtnCMD.Executed += new ExecutedRoutedEventHandler(BindingVMNavigBottomBtnCMD_Executed);
        }

        /// <summary>
        /// Supplies the page manager that the command handlers forward to; it has to be set before
        /// Init runs or any binding can fire.
        /// </summary>
        public void SetVMLMainBase(VMLMainBase vml)
        {
            _vmlMain = vml;
        }


        public virtual void SetVMFactory(IVMFactory ivmFactory)
        {
            _ivmFactory = ivmFactory;
        }
        #region VMLPageMngCMD
        #region Command

        #region CommandBinding

        public CommandBinding BindingVMLPageMngCMD { get; private set; }

        /// <summary>
        /// Ignores the command unless its parameter is a VMLPageMngCMDParameter with a TargetPage;
        /// SourcePage and KillStack are passed on as nullables, so null means not given.
        /// </summary>
        private void BindingVMLPageMngCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VMLPageMngCMDParameter para = e.Parameter as VMLPageMngCMDParameter;

            if (para != null)
            {
                if (para.TargetPage.HasValue)
                {
                    // Example: a XAML parameter with only TargetPage 3 set becomes
                    // SelectPageCMD(null, 3, null).
                    _vmlMain.SelectPageCMD(para.SourcePage, para.TargetPage, para.KillStack);
                }
            }
        }

        #endregion

        #endregion
        #endregion || VMLPageMngCMD

        #region VMNotifyPage

        public CommandBinding BindingVMLPageMngCMDNotifyPage { get; private set; }

        /// <summary>
        /// Same filtering as page selection: a missing parameter or TargetPage leaves the command
        /// without effect, while Payload is forwarded as is, even when null.
        /// </summary>
        private void BindingVMLPageMngCMDNotifyPage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VMLPageMngCMDNotifyPageParameter para = e.Parameter as VMLPageMngCMDNotifyPageParameter;

            if (para != null)
            {
                if (para.TargetPage.HasValue)
                {
                    _vmlMain.NotifyPageCMD(para.TargetPage, para.Payload);
                }
            }
        }

        #endregion

        #region CMDHelp

        public CommandBinding BindingVMCHMHelpCMD { get; private set; }

        /// <summary>
        /// Unlike the other handlers, a missing or differently typed parameter still opens help,
        /// with a null topic.
        /// </summary>
        private void BindingVMCHMHelpCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VMCHMHelpCMDParameter para = e.Parameter as VMCHMHelpCMDParameter;

            if (para != null)
            {
                _vmlMain.HelpCMD(para.TargetHelpTopic);
            }
            else
            {
                _vmlMain.HelpCMD(null);
            }
        }


        public CommandBinding BindingVMNavigBottomBtnCMD { get; private set; }
        /// <summary>
        /// Unwraps the routed event so that the public method below can also be called directly
        /// from code.
        /// </summary>
        private void BindingVMNavigBottomBtnCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VMNavigBottomBtnCMDParameter para = e.Parameter as VMNavigBottomBtnCMDParameter;
            VMNavigBottomBntCmd_Executed(para);
        }


        /// <summary>
        /// A null parameter, including one of the wrong type that the cast above turned into null,
        /// does nothing.
        /// </summary>
        public void VMNavigBottomBntCmd_Executed(VMNavigBottomBtnCMDParameter para)
        {
            if (para != null)
            {
                _vmlMain.WizBtnCMD(para.BtnID);
            }
        }

      

        public CommandBinding BindingVMOverlayHelpCMD { get; private set; }

        /// <summary>
        /// Passes the whole parameter object rather than a single field, so the page manager reads
        /// what it needs from it.
        /// </summary>
        private void BindingVMOverlayHelpCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VMOverlayHelpCMDParameter para = e.Parameter as VMOverlayHelpCMDParameter;

            if (para != null)
            {
                _vmlMain.OverlayHelpCMD(para);
            }
        }
        #endregion

        /// <summary>
        /// Virtual so a derived wizard can add setup around the page manager's own Init; the result
        /// is the page manager's.
        /// </summary>
        public virtual bool Init()
        {
            return _vmlMain.Init();
        }

        public event EventHandler<ChangeContentEventArgs> ChangeViewContent;
        /// <summary>
        /// Raises ChangeViewContent with the target page and its view model, then reads ErrorCode
        /// back from the same args after all subscribers have run; with no subscriber the result is
        /// null.
        /// </summary>
        public virtual int? FireChangeViewContent(int? targetPage, VMPageBase vm)
        {
            int? errorCode = null;
            if (ChangeViewContent != null)
            {
                ChangeContentEventArgs e = new ChangeContentEventArgs(targetPage);
                e.VM = vm;
                ChangeViewContent(this, e);
                errorCode = e.ErrorCode;
            }
            return errorCode;
        }

    

        public event EventHandler<CustomEventArgs<WindowControlID>> ChangeWindowState;
        /// <summary>
        /// Same request-and-reply pattern as FireChangeViewContent, carrying a WindowControlID
        /// instead of a page.
        /// </summary>
        public virtual int? FireChangeWindowState(WindowControlID id)
        {
            int? errorCode = null;
            if (ChangeWindowState != null)
            {
                CustomEventArgs<WindowControlID> e = new CustomEventArgs<WindowControlID>(id);
                ChangeWindowState(this, e);
                errorCode = e.ErrorCode;
            }
            return errorCode;
        }
        /// <summary>
        /// Accepts the new page only when a subscriber reported ErrorCode 0: 0 gives true, 5 gives
        /// false, and null, for example when nobody listens, also gives false. newPage must not be
        /// null because its ID is read.
        /// </summary>
        public virtual bool OnRealizePageView(VMLPageBase newPage, VMPageBase vm)
        {
            int? temp = FireChangeViewContent(newPage.ID, vm);
            if (temp.HasValue)
            {
                if (temp != 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records the close state before asking the view to close, so handlers reacting to the
        /// Close request can read ResultContainer.ClosedState.
        /// </summary>
        public virtual void Cleanup(WizCloseState closedState)
        {
            this.ResultContainer.ClosedState = closedState;
            FireChangeWindowState(WindowControlID.Close);
        }
    }
}
