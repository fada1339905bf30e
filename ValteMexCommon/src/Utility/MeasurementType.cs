namespace ValteMex.Common.Utility
{
    /// <summary>
    /// What a traffic value measures: NetFlow bytes, or an SNMP interface rate in bits per second.
    /// </summary>
    public enum MeasurementType
    {
        NetFlow,
        SNMP
    }
}
