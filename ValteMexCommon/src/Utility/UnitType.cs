namespace ValteMex.Common.Utility
{
    /// <summary>
    /// The unit a byte count is shown in. Bytes to Gigabytes are numbered as the traffic window's
    /// Units list; Bits stands outside that list.
    /// </summary>
    public enum UnitType
    {
        Bytes = 0,
        Kilobits = 1,
        Kilobytes = 2,
        Megabits = 3,
        Megabytes = 4,
        Gigabits = 5,
        Gigabytes = 6,
        Bits = 7
    }
}
