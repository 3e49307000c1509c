/*
 * DlgManager builds and runs one dialog window described by a DlgManagerParameter.
 * InitializeFactoryAndMains stores the parameter in a new DlgManagerVMFactory and links the view,
 * the view-model main and the VML main to that factory and to each other. The Parameter property
 * reads the stored object back from the factory. Init copies the title, button bar, topmost and
 * taskbar settings into the view-model before the base Init and cleans up if that fails. Each show
 * method first applies size settings from the parameter. Cleanup clears both factories and the
 * window owner.
 */
using DlgManagerNS.Shared.MView;
using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.MView.Helper.BaseClasses;
using MVShared.View.BaseClasses;
using System.Windows;
using System.Windows.Threading;

namespace DlgManagerNS.Main
{
    public class DlgManager : MainStarterBase
    {
        private DlgManagerVMFactory _vmFactory;
        private VMDlgManagerMain _vmMain;

        /// <summary>
        /// The as cast yields null if the factory holds an object that is not a
        /// DlgManagerParameter.
        /// </summary>
        public DlgManagerParameter Parameter { get { return this._vmFactory.GetParameter() as DlgManagerParameter; } }


        public DlgManager(Window owner, DlgManagerParameter param)
        {
            this.InitializeFactoryAndMains(owner, param);
        }
        public DlgManager(DlgManagerParameter param, VMainBase vMain)
        {
            // Set before InitializeFactoryAndMains, which creates a VDlgManagerMain only when
            // _vMain is still null. The view passed in is therefore used as the window.
            this._vMain = vMain;
            // This constructor passes a null owner to SetOwner.
            this.InitializeFactoryAndMains(null, param);
        }


        private void InitializeFactoryAndMains(Window owner, DlgManagerParameter param)
        {
            this._vmFactory = new DlgManagerVMFactory();

            this._vmFactory.SetParameter(param);

            
            if (this._vMain == null)
            {
                this._vMain = new VDlgManagerMain();
            }


            // All three main objects share the one factory. The view points to the view-model
            // main, and the view-model and VML mains point to each other.
            this._vmFactory.CurrentWnd = this._vMain;
            this._vmMain = new VMDlgManagerMain();
            VMLDlgManagerMain vmlMain = new VMLDlgManagerMain();
            var vmFactory = (IVMFactory)this._vmFactory;
            this._vMain.SetVMFactory(vmFactory);
            this._vmMain.SetVMFactory(vmFactory);
            vmlMain.SetVMFactory(vmFactory);

            this._vMain.SetVMMainBase(_vmMain);
            this._vmMain.SetVMLMainBase(vmlMain);

            vmlMain.SetVMMainBase(_vmMain);
            this.SetOwner(owner);

        }

        public override bool Init()
        {

            bool rv = false;


            // These values are copied before base.Init runs.
            this._vmMain.WindowTitle.Value = this.Parameter._windowTitle;
            this._vmMain.ButtonBarVisibility.Value = this.Parameter._buttonBarVisibility;

            this._vmMain.Topmost.Value = this.Parameter.Topmost;
            this._vmMain.ShowInTaskbar.Value = this.Parameter.ShowInTaskbar;


            rv = base.Init();

            // A failed Init cleans up by itself before returning false.
            if (!rv)
            {
                this.Cleanup();
            }

            return rv;
        }

        public void Cleanup()
        {
            this._vmFactory.Cleanup();
            DlgManagerVMStatic.ViewModelFactory.Cleanup();
            if (this._vMain != null)
            {
                // Clearing Owner drops the window's link to its owner window. The null check
                // covers a manager whose view was never assigned.
                this._vMain.Owner = null;
            }
        }


        public override bool ShowDialog(WindowStartupLocation windowStartupLocation)
        {
            this.SetWndHeightWidthFromparameter();


            return base.ShowDialog(windowStartupLocation);
        }

        public override bool ShowDialog()
        {
            this.SetWndHeightWidthFromparameter();


            return base.ShowDialog();
        }
        public override bool Show(WindowStartupLocation startuplocation, double top, double left)
        {
            this.SetWndHeightWidthFromparameter();
            return base.Show(startuplocation, top, left);
        }

        /// <summary>
        /// Width, Height, MinWidth and MinHeight are nullable, and a null value leaves the window's
        /// current setting unchanged. SizeToContent is always copied. For example,
        /// DlgCreateOwnShareParameter gives a 500 by 500 window with Manual sizing.
        /// </summary>
        internal void SetWndHeightWidthFromparameter()
        {
            if (this.Parameter.Width != null)
                this._vMain.Width = this.Parameter.Width.Value;
            if (this.Parameter.Height != null)
                this._vMain.Height = this.Parameter.Height.Value;


            this._vMain.SizeToContent = this.Parameter.SizeToContent;

            if (this.Parameter.MinWidth != null)
                this._vMain.MinWidth = this.Parameter.MinWidth.Value;
            if (this.Parameter.MinHeight != null)
                this._vMain.MinHeight = this.Parameter.MinHeight.Value;

        }

        internal void CloseAndCleanUp()
        {
            // The work is queued on the window's dispatcher at Send priority, so this can be
            // called from another thread. After closing and cleaning up, it queues a shutdown of
            // that dispatcher, which ends the window thread's message loop.
            this._vMain.Dispatcher.BeginInvoke(DispatcherPriority.Send, new DispatcherOperationCallback(delegate(object arg) 
            {
                this._vMain.Close();
                this.Cleanup();
                this._vMain.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Send);
                return null;
            }), null);
        }
        /// <summary>
        /// Runs directly on the calling thread. WPF allows a window to be closed only from the
        /// thread that owns it.
        /// </summary>
        internal void CloseSyncAndCleanup()
        {
            this._vMain.Close();

            this.Cleanup();
        }

        public delegate bool delCloseSync();

    }
}
