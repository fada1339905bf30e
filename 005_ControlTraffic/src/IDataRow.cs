/*
 * Reads a row's cells by name or by index, as typed values or as text.
 */
namespace ControlTraffic
{
    public interface IDataRow
    {
        bool ContainsCell(string cellName);

        int IndexOfCell(string cellName);

        T GetCellValue<T>(string cellName);

        T GetCellValue<T>(int cellIndex);

        string GetCellText(string cellName);

        string GetCellText(int cellIndex);
    }
}
