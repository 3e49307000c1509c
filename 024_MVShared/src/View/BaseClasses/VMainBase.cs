/*
 * Base window for the main view: it sets a VMMainBase view model as DataContext, adds the view
 * model's command bindings and listens for its requests to swap page content. On a page change it
 * asks each registered frame's IPageFactory for the target page id and shows the first page
 * returned in that frame. Closing is gated by _allowWindowClose: a blocked close becomes a
 * NavAbort command to the view model, and the subscriptions made in Init are removed only when the
 * window really closes. SetVMMainBase must be called before Init.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.View.Interfaces;


namespace MVShared.View.BaseClasses
{
    public class VMainBase : BaseWindowView
    {
        protected VMMainBase _vmMain = null;
        protected IVMFactory _ivmFactory = null;
        /// <summary>
        /// Decides in OnClosingBase whether a close goes ahead; while it is false, a close attempt
        /// sends an abort to the view model instead.
        /// </summary>
        protected bool _allowWindowClose = false;
        protected bool _isWindowClosing = false;
        /// <summary>
        /// Maps each content frame to the factory that builds its pages. It starts empty, and while
        /// it stays empty every page change ends with PageNotFound.
        /// </summary>
        protected Dictionary<Frame, IPageFactory> _framePageFactoryDict;

        public virtual void SetVMMainBase(VMMainBase vm)
        {
            _vmMain = vm;
        }

        public virtual void SetVMFactory(IVMFactory ivmFactory) {
            _ivmFactory = ivmFactory;
        }

        public WizResultContainer ResultContainer
        {
            get
            {
                if(_vmMain != null)
                {
                    return _vmMain.ResultContainer;
                }

                return null;
            }
        }

        public VMainBase()
            : base()
        {
            _framePageFactoryDict = new Dictionary<Frame, IPageFactory>();
            this.Closing += new CancelEventHandler(this.OnClosingBase);
        }

        /// <summary>
        /// Order matters: the command bindings and event hooks read _vmMain, so it must be set
        /// first. The result returned is that of the view model's Init.
        /// </summary>
        public override bool Init()
        {
            bool bRetVal = base.Init();

            this.AddCommandBindings();

            // Init ViewModel Binding
            this.DataContext = _vmMain;

            _vmMain.ChangeViewContent += new EventHandler<ChangeContentEventArgs>(this.OnBaseChangeViewContent);
            _vmMain.ChangeWindowState += new EventHandler<CustomEventArgs<WindowControlID>>(this.OnBaseChangeWindowState);

            return _vmMain.Init();
        }

        protected virtual void OnClosingBase(object sender, CancelEventArgs e)
        {
            _isWindowClosing = true;
            if (_allowWindowClose == true)
            {
                // Event ist aufgrund der Initialisierung angemeldet
                _vmMain.ChangeViewContent -= new EventHandler<ChangeContentEventArgs>(this.OnBaseChangeViewContent);
                _vmMain.ChangeWindowState -= new EventHandler<CustomEventArgs<WindowControlID>>(this.OnBaseChangeWindowState);
                return;
            }

            // Abort / Cancel an das ViewModel senden
            _vmMain.VMNavigBottomBntCmd_Executed(new VMNavigBottomBtnCMDParameter()
            {
                BtnID = NavigBottomBtnID.NavAbort
            });

            // Abbrechen des Schliessen kann im ViewModel geschehen
            e.Cancel = !_allowWindowClose;

            // e.Cancel is computed after the abort command has run, so the close proceeds only if
            // _allowWindowClose is true by then. Only in that case are the Init subscriptions
            // removed.
            if (e.Cancel == false)
            {
                // Event ist aufgrund der Initialisierung angemeldet
                _vmMain.ChangeViewContent -= new EventHandler<ChangeContentEventArgs>(this.OnBaseChangeViewContent);
                _vmMain.ChangeWindowState -= new EventHandler<CustomEventArgs<WindowControlID>>(this.OnBaseChangeWindowState);
            }
            // _isWindowClosing stays true only for a close that goes ahead; a cancelled close
            // resets it to false.
            _isWindowClosing = _allowWindowClose;
        }

        public virtual void AddCommandBindings()
        {
            this.CommandBindings.Add(_vmMain.BindingVMCHMHelpCMD);
            this.CommandBindings.Add(_vmMain.BindingVMLPageMngCMD);
            this.CommandBindings.Add(_vmMain.BindingVMNavigBottomBtnCMD);
            this.CommandBindings.Add(_vmMain.BindingVMOverlayHelpCMD);
            this.CommandBindings.Add(_vmMain.BindingVMLPageMngCMDNotifyPage);

        }

        protected virtual void OnBaseChangeViewContent(object sender, ChangeContentEventArgs e)
        {
            // The error code starts as PageNotFound, so a null TargetPage or no factory returning
            // a page leaves it there. Otherwise the first frame, in dictionary order, whose
            // factory returns a page gets that page.
            e.ErrorCode = (int)ChangeContentEventArgsError.PageNotFound;
            if (e.TargetPage == null)
            {
                return;
            }

            int pageId = (int)e.TargetPage;
            foreach (KeyValuePair<Frame, IPageFactory> tmpFramePageItem in _framePageFactoryDict)
            {
                Page page = tmpFramePageItem.Value.GetPageInstance(pageId, e.VM);
                if (page!=null)
                {
                    if (e.VM != null)
                    {
                        page.Loaded += new RoutedEventHandler(e.VM.OnLoaded);        
                    }
                    tmpFramePageItem.Key.Content = page;
                    e.ErrorCode = (int)ChangeContentEventArgsError.Ok;
                    break;
                }
            }
            // Focus goes to the first factory whose SetFocus returns true, whichever frame
            // received the page.
            foreach (KeyValuePair<Frame, IPageFactory> tmpFramePageItem in _framePageFactoryDict)
            {
                if (tmpFramePageItem.Value.SetFocus())
                {
                    break;
                }
            }
        }

        protected virtual void OnBaseChangeWindowState(object sender, CustomEventArgs<WindowControlID> e)
        {
        }
    }
}
