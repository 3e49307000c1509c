/*
 * Extends SortableListView so that grid columns marked IsNotVisibleOnXP are dropped on Windows XP
 * before the base load handling runs.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

namespace MVShared.View.Controls
{
    public class  CustomizableSortableListView : SortableListView
    {
        protected override void SortableListView_Loaded(object sender, RoutedEventArgs e) {
            //iterate
            GridView grid = this.View as GridView;
            if (grid != null)
            {
                CustomizableSortableGridViewColumn grid_column = null;
                // Removals are collected first because removing from grid.Columns inside its own
                // foreach would throw InvalidOperationException.
                List<CustomizableSortableGridViewColumn> remove_list = new List<CustomizableSortableGridViewColumn>();
                foreach (GridViewColumn g_c in grid.Columns)
                {
                    grid_column = g_c as CustomizableSortableGridViewColumn;
                    // The OS check is repeated for each flagged column. On other systems every
                    // column is kept.
                    if (grid_column != null && grid_column.IsNotVisibleOnXP && Welvetro.MSystemHlp.OS.OSInfo.IsOSWinXP()) 
                        remove_list.Add(grid_column); // remove
                }

                if (remove_list.Count > 0)
                {
                    foreach (CustomizableSortableGridViewColumn rem in remove_list)
                        grid.Columns.Remove(rem);
                }
            }//end of if

            // This runs after the removal, so the base handler only sees the remaining columns.
            base.SortableListView_Loaded(sender, e);
        }


    }// end of cls
}
