/*
 * Classifies a grid entity as either a column or a data item.
 */
namespace ControlTraffic
{
    public enum GridEntityType
    {
        Column,
        Data
    }
}
