/*
 * Produces display text from an input of type T, with or without a row object.
 */
namespace ControlTraffic
{
    public interface ILabelFilter<T>
    {
        string FilterID { get; }

        string GetDisplayText(T inText, object row);

        string GetDisplayText(T inText);
    }
}
