/*
 * Collects bandwidth samples into an observable list of BwItem entries, each holding the raw rate
 * and that rate divided by the largest rate currently tracked. AddEntry moves each sample onto the
 * GUI dispatcher. NormalizeAndAdd then checks whether the tracked maximum changed, rescales the
 * existing items if it did, and appends the new one. _MaxRate is the state that
 * DoWeHaveToNormalizeAll, NormalizeAll and Normalize share. Clicks arrive through the
 * CCTControlClicked command target and are raised again as ControlClicked.
 */
using System;
using System.Windows.Threading;
using Common;
using Welvetro.CommonUtils;
using MVShared.MView;
using MVShared.View.Helper;

namespace MVShared.View.Controls
{
    public class BandwidthControlManager
    {
        #region Public event system

        public event EventHandler ControlClicked;

        #endregion

        #region Private Methods

        private void RaiseControlClicked()
        {
            // The event is raised with null EventArgs, so handlers must not dereference the
            // arguments.
            if (ControlClicked != null)
            {
                ControlClicked(this, null);
            }
        }

        #endregion

        #region Properties

        public CustomObservableCollection<BwItem> BwItems 
        {
            get; set;
        }

        #endregion

        #region Command handlers
        
        public CustomCommandTarget CCTControlClicked { get; private set; }

        private void CCTControlClicked_Executed(object sender, object parameter)
        {
            RaiseControlClicked();
        }
        #endregion


        #region Private fields

        private DoOnDispatcherDelegate _doOnGuiDispatcher;
        private ITrace _tracer;
        private DoWithLambdaCatch _traceCatcher;

        #endregion


        #region Construction        

        public BandwidthControlManager(Dispatcher guiDispatcher, ITrace tracer)
        {
            ParameterTester.TestObjectArgumentsOnNull(guiDispatcher, tracer);

            // AddEntry runs its work through this delegate, so BwItems is appended to on the GUI
            // dispatcher's thread.
            _doOnGuiDispatcher = DispatcherHelper.CreateDoOnDispatcher(guiDispatcher, DispatcherPriority.Normal);

            _tracer = tracer;
            _traceCatcher = LambdaCatchCreator.CreateTraceCatcher(_tracer);

            CCTControlClicked = new CustomCommandTarget();
            CCTControlClicked.Executed += new CustomMenuItemEventHandler(CCTControlClicked_Executed);

            BwItems = new CustomObservableCollection<BwItem>();
        }
        #endregion

        #region Public Methods

        public void Reset()
        {
            BwItems.Clear();
        }

        public void AddEntry(double bandwidth)
        {
            _doOnGuiDispatcher.Invoke(() => 
            {
                NormalizeAndAdd(bandwidth);
            });
        }

        #endregion

        #region Private methods

        private void NormalizeAndAdd(double rate)
        {
            // Existing items are rescaled against the new maximum before the new item is built, so
            // all entries share one scale. Example: max 4 with items 2 and 4, new rate 8; the max
            // becomes 8, the items become 0.25 and 0.5, and 8 is added as 1.0.
            _traceCatcher.Invoke(() =>
            {
                if (DoWeHaveToNormalizeAll(rate))
                {
                    NormalizeAll();
                }
                BwItem item = new BwItem(Normalize(rate), rate);                
                BwItems.Add(item);
            });
        }

        // normalize the rate. the returned value is in the range from 0.0 to 1.0
        private float Normalize(double rate)
        {
            // ok, we're in real trouble here.. catch all exceptions.
            try
            {
                float res = (float)(rate / _MaxRate);
                // A zero maximum gives infinity, or NaN for 0/0, and both become 0. So a first
                // sample of 0 is stored with a normalized value of 0.
                return ((float.IsInfinity(res) || float.IsNaN(res)) ? 0f : res);
            } 
            catch(Exception ex)
            {
                _tracer.Writeline("Catched {0} while trying to normalize: {1} to {2}", ex.GetType().Name, rate, _MaxRate);
                return 0f;
            }
        }

        /// <summary>
        /// Returns true whenever _MaxRate was raised or derived again. Otherwise, as long as some
        /// item still holds exactly the max, nothing changes. Example: after Reset the list is
        /// empty and the max is still 10; a new rate of 5 finds no item, so the max becomes 5.
        /// </summary>
        private bool DoWeHaveToNormalizeAll(double rate)
        {
            if (rate > _MaxRate)
            {
                _MaxRate = rate;
                return true;
            }

            double currentMax = 0;

            foreach (BwItem item in BwItems)
            {                
                if (item.AbsoluteValue == _MaxRate)
                {
                    return false;
                }
                if (item.AbsoluteValue > currentMax)
                {
                    currentMax = item.AbsoluteValue;
                }                
            }
            _MaxRate = currentMax > rate ? currentMax : rate;
            return true;
        }        

        private void NormalizeAll()
        {
            foreach (BwItem item in BwItems)
            {
                item.NormValue.Value = Normalize(item.AbsoluteValue);
            }
        }

        #endregion

        #region Private fields

        private double _MaxRate;

        #endregion
    }
}
