/*
 * Walks a grid as a sequence of row items: first a column item built from the layout, then each
 * visible row in display order.
 */
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    internal class UltraGridEnumerator : IEnumerable<RowItem>  // IEnumerable<T> implicitly inherits from IEnumerable
    {
        private readonly UltraGrid _grid;

        internal UltraGridEnumerator(UltraGrid grid)
        {
            _grid = grid;
        }

        public IEnumerator<RowItem> GetEnumerator()
        {
            UltraGridLayout layout = _grid.DisplayLayout;
            yield return new ColumnRowItem(layout);

            // One GridRowItem is reused and changed for every row. Callers must use each item
            // before moving on, because any stored items end up pointing at the last row.
            var rowItem = new GridRowItem();

            int visibleRowsCount = _grid.Rows.VisibleRowCount;

            for (int index = 0; index < visibleRowsCount; index++)
            {
                UltraGridRow row = _grid.Rows.GetRowAtVisibleIndex(index);

                rowItem.Row = row;

                yield return rowItem;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

}
