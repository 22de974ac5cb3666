/*
 * Column-click sorting for WinForms list views. The click handler installs a ListViewColumnSorter
 * on first use, then either toggles the order or switches to a new column, and re-sorts. The
 * comparer orders items by the text in that column, ordinal and case-insensitive, so numbers sort
 * as text and "10" comes before "9".
 */
using System;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 列表按列排序：按SortColumn列文字比较(不区分大小写)，Order为None时保持原顺序
    /// </summary>
    public class ListViewColumnSorter : System.Collections.IComparer
    {
        public int SortColumn { get; set; }
        public SortOrder Order { get; set; } = SortOrder.None;

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
                return 0;
            var a = (ListViewItem)x;
            var b = (ListViewItem)y;
            // Both items need at least SortColumn + 1 subitems; a shorter item makes the SubItems
            // indexer throw.
            var result = string.Compare(a.SubItems[SortColumn].Text, b.SubItems[SortColumn].Text, StringComparison.OrdinalIgnoreCase);
            return Order == SortOrder.Ascending ? result : -result;
        }
    }

    /// <summary>
    /// 点击列头排序：点击已排序的列时升降序互换，点击其它列时按该列升序
    /// </summary>
    public static class ListViewSortCtrl
    {
        public static void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var lv = (ListView)sender;
            var sorter = lv.ListViewItemSorter as ListViewColumnSorter;
            if (sorter == null)
                lv.ListViewItemSorter = sorter = new ListViewColumnSorter();
            // A new sorter starts at column 0 with Order None, so the first click on column 0 also
            // lands on Ascending through the toggle.
            if (e.Column == sorter.SortColumn)
                sorter.Order = sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            else
            {
                sorter.SortColumn = e.Column;
                sorter.Order = SortOrder.Ascending;
            }
            lv.Sort();
        }
    }
}
