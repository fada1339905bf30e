using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    /// <summary>
    /// A data row: the cells of the current Row, read anew each time, with their text as shown.
    /// </summary>
    internal class GridRowItem : RowItem
    {
        public UltraGridRow Row { get; set; }

        public override IEnumerable<CellItem> Cells
        {
            get
            {
                return Shown(Row.Cells.Select(c => c.Column))
                    .Select(c => Row.Cells[c.Key])
                    .Select(c => new CellItem(GridEntityType.Data) { Value = c.Value, DisplayText = c.Text }).ToList();
            }
        }
    }
}
