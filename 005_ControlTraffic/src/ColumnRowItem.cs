using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    /// <summary>
    /// The header row: one cell a shown column, its key as value and its caption as text.
    /// </summary>
    internal class ColumnRowItem : RowItem
    {
        private readonly List<CellItem> _cells;

        public ColumnRowItem(UltraGridLayout layout)
        {
            _cells = Shown(layout.Bands.SelectMany(b => b.Columns))
                .Select(c => new CellItem(GridEntityType.Column) { Value = c.Key, DisplayText = c.Header.Caption }).ToList();
        }

        public override IEnumerable<CellItem> Cells { get { return _cells; } }
    }
}
