namespace ValteMex.NetFlow.Core.NetFlowProcessing
{
    /// <summary>
    /// IP protocol numbers; None stands for no protocol.
    /// </summary>
    public enum Protocol : byte
    {
        None = 0,
        ICMP = 1,
        IGMP = 2,
        TCP = 6,
        UDP = 17,
        GRE = 47,
        ESP = 50,
        AH = 51,
        OSPF = 89
    }
}
