/*
 * Six categories, with None first, so a default-initialized value is None.
 */
namespace ValteMex.NetFlow.Core.NetFlowProcessing
{
    public enum NetFlowDataCategory
    {
        None,
        Applications,
        Endpoints,
        Domains,
        Protocols,
        Conversations
    }
}
