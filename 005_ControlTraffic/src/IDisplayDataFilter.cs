/*
 * Turns a value from a row into a display value, handed back through an out parameter.
 */
namespace ControlTraffic
{
    public interface IDisplayDataFilter
    {
        bool Convert(IDataRow row, object value, out object result);
    }
}
