using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    /// <summary>
    /// One exported grid row: its cells in the order the grid shows its columns.
    /// </summary>
    public abstract class RowItem
    {
        public abstract IEnumerable<CellItem> Cells { get; }

        internal static IEnumerable<UltraGridColumn> Shown(IEnumerable<UltraGridColumn> columns)
        {
            return columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition);
        }
    }
}
