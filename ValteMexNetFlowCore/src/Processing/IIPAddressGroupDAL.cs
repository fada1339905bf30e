using System.Collections.Generic;

namespace ValteMex.NetFlow.Processing
{
    public interface IIPAddressGroupDAL
    {
        /// <summary>
        /// The enabled groups, keyed by group ID.
        /// </summary>
        Dictionary<double, IPAddressGroup> EnumerateEnabled();
    }
}
