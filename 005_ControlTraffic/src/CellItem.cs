/*
 * Holds one grid cell's value, display text and entity type; the type is fixed when the item is
 * built, while value and text can only be set from inside the assembly.
 */
namespace ControlTraffic
{
    public class CellItem
    {
        private object _value;
        public object Value
        {
            get { return _value; }
            internal set { _value = value; }
        }

        private string _displayText;
        public string DisplayText
        {
            get { return _displayText; }
            internal set { _displayText = value; }
        }

        private GridEntityType _cellType;
        public GridEntityType CellType
        {
            get { return _cellType; }
            internal set { _cellType = value; }
        }
        
        public CellItem(GridEntityType type)
        {
            _cellType = type;
        }
    }
}
