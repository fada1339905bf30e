/*
 * Implements the IP address group lookup for the AccessNetFlowDataStore-backed layer by always
 * reporting no enabled groups.
 */
using System.Collections.Generic;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core.Access
{
    internal class AccessIPAddressGroupDAL : IIPAddressGroupDAL
    {
        private readonly AccessNetFlowDataStore _store;

        public AccessIPAddressGroupDAL(AccessNetFlowDataStore store)
        {
            _store = store;
        }

        /// <summary>
        /// Builds a new empty dictionary on each call, so a caller that adds entries to it does not
        /// change what later calls return.
        /// </summary>
        public Dictionary<double, IPAddressGroup> EnumerateEnabled()
        {
            // Access doesn't support IP Address Groups
            return new Dictionary<double, IPAddressGroup>();
        }
    }
}
