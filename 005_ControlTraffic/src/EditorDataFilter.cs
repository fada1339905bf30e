/*
 * Plugs a display conversion into a grid column: a text editor is created with this object as its
 * data filter, and when a cell value is converted for display, that cell's row is handed to the
 * wrapped filter through one reused query object.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
    internal class EditorDataFilter : IEditorDataFilter
    {
        private EditorWithText _editor;
        private readonly IDisplayDataFilter _filter;
        private DataRowQuery _dataQuery;

        public EditorDataFilter(IDisplayDataFilter filter)
        {
            _dataQuery = new DataRowQuery();
            
            _filter = filter;

            _editor = new EditorWithText();

            _editor.DataFilter = this;
        }

        public void ApplyTo(UltraGridColumn column)
        {
            column.Editor = _editor;
        }

        public object Convert(EditorDataFilterConvertArgs conversionArgs)
        {
            // Editor-to-owner conversions, and values the wrapped filter declines, fall through
            // and return null with Handled left false.
            if (conversionArgs.Direction == ConversionDirection.OwnerToEditor)
            {
                _dataQuery.Row = (conversionArgs.Context as UltraGridCell).Row;

                object result;
                if (_filter.Convert(_dataQuery, conversionArgs.Value, out result))
                {
                    conversionArgs.Handled = true;
                    return result;
                }
            }

            conversionArgs.Handled = false;
            return null;
        }
    }
}
