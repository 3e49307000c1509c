/*
 * Extends ObservableCollection in three ways: its change notifications can be switched off and on,
 * it can be filtered through WPF's default collection view, and it can remember a selected item so
 * that an equal item can be found again after the contents are rebuilt. Matching uses IVMDEquals,
 * taken either from the item itself or from the inner value of an IMViewTypeValueAccessor.
 * Notifications suppressed while disabled are not replayed. After EnableCollectionChangedEvents, a
 * call to FireCollectionChanged sends one Reset that makes bound views reload.
 */
using MVShared.MView.DatabindingHelper;
using MVShared.View.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace MVShared.MView
{
    public class CustomObservableCollection<IType> : ObservableCollection<IType>
    {
        /// <summary>
        /// Gates both CollectionChanged and PropertyChanged, so Count and indexer notifications are
        /// held back too.
        /// </summary>
        private bool _signalCollectionChangedAllowed = true;
        public CustomObservableCollection()
        {
        }

        /// <summary>
        /// GetDefaultView returns the one view shared by all bindings to this collection, so a
        /// filter set here affects each of them.
        /// </summary>
        public ListCollectionView View
        {
            get
            {
                return CollectionViewSource.GetDefaultView(this) as ListCollectionView;
            }
        }

        /// <summary>
        /// Replaces any previous filter instead of combining with it; passing null removes
        /// filtering.
        /// </summary>
        public void AddFilter(Predicate<object> predobj)
        {
            View.Filter = predobj;
        }
        public Predicate<object> GetFilter()
        {
            return View.Filter;
        }
        public void FireCollectionChanged()
        {
            var e = new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset);
            OnCollectionChanged(e);
        }
        public IType SavedSelection { get; set; }
        /// <summary>
        /// Returns the first item whose IVMDEquals matches the saved one. It returns default when
        /// nothing is saved, when the saved item offers no IVMDEquals, or when no item matches.
        /// </summary>
        public IType FindSelectionToRestore()
        {
            IType found = default(IType);
            if (SavedSelection == null)
                return default(IType);
            IVMDEquals ivmdEqS = GetIVMDEqualsFromIType(SavedSelection);
            if (ivmdEqS == null)
                return found;
            foreach (IType item in this.Items)
            {
                IVMDEquals ivmdEqL = GetIVMDEqualsFromIType(item);
                if (ivmdEqL != null)
                {
                    if (ivmdEqL.VMDEquals(ivmdEqS))
                    {
                        found = item;
                        break;
                    }
                }
            }
            return found;
        }

        public bool SaveSelection(IType selection)
        {
            bool ret = false;
            SavedSelection = selection;
            ret = true;
            return ret;
        }
        /// <summary>
        /// Prefers the item's own IVMDEquals and only then looks at the accessor's last inner
        /// value; the result is null when neither applies.
        /// </summary>
        private IVMDEquals GetIVMDEqualsFromIType(IType t)
        {
            IVMDEquals ret = null;
            ret = t as IVMDEquals;
            if (ret != null)
            {
                return ret;
            }
            IMViewTypeValueAccessor acc = t as IMViewTypeValueAccessor;
            if (acc != null)
            {
                IVMDEquals temp = acc.GetLastInnerValueAsObject() as IVMDEquals;
                if (temp != null)
                {
                    ret = temp;
                }
            }
            return ret;
        }
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_signalCollectionChangedAllowed)
                base.OnCollectionChanged(e);
        }
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_signalCollectionChangedAllowed)
                base.OnPropertyChanged(e);
        }

        public void DisableCollectionChangedEvents()
        {
            _signalCollectionChangedAllowed = false;
        }

        public void EnableCollectionChangedEvents()
        {
            _signalCollectionChangedAllowed = true;
        }
    }
}
