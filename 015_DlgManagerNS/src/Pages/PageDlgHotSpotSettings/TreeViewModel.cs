/*
 * Models one node of a tri-state check tree. Setting IsChecked to a definite value pushes that
 * value down to all children. Each change also makes the parent recompute its own state: the
 * common value of its children, or null when they differ. Parent links exist only after Initialize
 * has been called on the root, which wires the whole subtree.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace DlgManagerNS.Pages.PageDlgHotSpotSettings
{
    public class TreeViewModel : INotifyPropertyChanged
    {
        #region Data

        /// <summary>
        /// Set only by Initialize; it is null for the root and for nodes not yet initialized, and
        /// that is what stops upward propagation.
        /// </summary>
        TreeViewModel _parent;

        #endregion // Data




        #region Presentation Members

        #region IsChecked

        /// <summary>
        /// Gets/sets whether the TreeViewItem 
        /// associated with this object is checked.
        /// </summary>
        bool? _isChecked = false;

        #endregion

        #endregion

        #region Constructor

        #region NoParams

        /// <summary>
        /// Leaves Children, Name and Data unset.
        /// </summary>
        public TreeViewModel()
        {

        }

        #endregion

        #region TreeViewModel()

        public TreeViewModel(string name, object data)
        {
            this.Name = name;
            this.Data = data;
            this.Children = new List<TreeViewModel>();
        }

        #endregion // Constructor


        public void Initialize()
        {
            // Recursive, so one call on the root links every level below it.
            this.Children.ForEach(c =>
            {
                c._parent = this;
                c.Initialize();
            });
        }

        #endregion

        #region Data

        public List<TreeViewModel> Children { get; set; }


        /// <summary>
        /// Gets/sets whether the TreeViewItem 
        /// associated with this object is selected.
        /// </summary>
        public bool IsInitiallySelected { get; set; }

        /// <summary>
        /// Gets the name to display for this object.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Generice place to store data (for the application purpose)
        /// </summary>
        public object Data { get; private set; }

        #endregion // Data


        #region Presentation Members


        /// <summary>
        /// Gets/sets whether the TreeViewItem 
        /// associated with this object is checked.
        /// </summary>
        public bool? IsChecked
        {
            get { return _isChecked; }
            set { this.SetIsChecked(value, true, true); }
        }

        void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // This early return on an unchanged value ends the back-and-forth between parent and
            // child updates.
            if (value == _isChecked)
                return;

            _isChecked = value;

            // A null (mixed) value is not pushed down; the children keep their own states.
            if (updateChildren && _isChecked.HasValue)
                this.Children.ForEach(c => c.SetIsChecked(_isChecked, true, false));

            if (updateParent && _parent != null)
                _parent.VerifyCheckState();

            this.OnPropertyChanged("IsChecked");
        }

        void VerifyCheckState()
        {
            // Children true, true give true; children true, false give null; a node with no
            // children gets null.
            bool? state = null;
            for (int i = 0; i < this.Children.Count; ++i)
            {
                bool? current = this.Children[i].IsChecked;
                if (i == 0)
                {
                    state = current;
                }
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }
            // updateParent is true here, so the recomputation climbs up to the root.
            this.SetIsChecked(state, false, true);
        }



        #endregion // Presentation Members

        #region INotifyPropertyChanged Members

        void OnPropertyChanged(string prop)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion // INotifyPropertyChanged Members


    }
}
