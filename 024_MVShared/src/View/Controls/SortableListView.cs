using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MVShared.View.Controls
{
    /// <summary>
    /// List view whose grid columns sort the items when their header is clicked (again for the
    /// other direction); the sort path is the column's display-member binding path.
    /// </summary>
    public class SortableListView : ListView
    {
        private string _lastSortPath;
        private ListSortDirection _lastDirection = ListSortDirection.Ascending;

        public SortableListView()
        {
            this.Loaded += new RoutedEventHandler(SortableListView_Loaded);
            this.AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(GridViewColumnHeader_Click));
        }

        protected virtual void SortableListView_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            if (header == null || header.Column == null)
            {
                return;
            }
            Binding binding = header.Column.DisplayMemberBinding as Binding;
            if (binding == null || binding.Path == null || string.IsNullOrEmpty(binding.Path.Path))
            {
                return;
            }
            string sortPath = binding.Path.Path;
            ListSortDirection direction = ListSortDirection.Ascending;
            if (sortPath == _lastSortPath && _lastDirection == ListSortDirection.Ascending)
            {
                direction = ListSortDirection.Descending;
            }
            ICollectionView view = CollectionViewSource.GetDefaultView(this.ItemsSource ?? this.Items);
            if (view == null)
            {
                return;
            }
            view.SortDescriptions.Clear();
            view.SortDescriptions.Add(new SortDescription(sortPath, direction));
            view.Refresh();
            _lastSortPath = sortPath;
            _lastDirection = direction;
        }
    }
}
