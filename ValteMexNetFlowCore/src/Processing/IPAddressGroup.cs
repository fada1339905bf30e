namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// A named group of IP addresses. No data store of this product holds any.
    /// </summary>
    public class IPAddressGroup
    {
    }
}
