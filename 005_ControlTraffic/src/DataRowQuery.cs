/*
 * Adapts an Infragistics grid row to IDataRow so a filter can read cells by name or index. Every
 * name lookup first resolves to an index through Row.Cells, so Row must be set before any call.
 */
using System;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    /// <summary>
    /// Gives a display filter the cells of the row being drawn.
    /// </summary>
    internal class DataRowQuery : IDataRow
    {
        public UltraGridRow Row { get; set; }

        public bool ContainsCell(string cellName)
        {
            // Any negative index counts as a missing cell.
            return IndexOfCell(cellName) >= 0;
        }

        public int IndexOfCell(string cellName)
        {
            return Row.Cells.IndexOf(cellName);
        }

        public T GetCellValue<T>(string cellName)
        {
            return GetCellValue<T>(IndexOfCell(cellName));
        }

        public T GetCellValue<T>(int cellIndex)
        {
            // Convert.ChangeType needs an IConvertible value that can become T, or it throws; a
            // null value gives null for a reference type T but throws for a value type.
            return (T)Convert.ChangeType(Row.Cells[cellIndex].Value, typeof(T));
        }

        public string GetCellText(string cellName)
        {
            return GetCellText(IndexOfCell(cellName));
        }

        public string GetCellText(int cellIndex)
        {
            return Row.Cells[cellIndex].Text;
        }
    }
}
