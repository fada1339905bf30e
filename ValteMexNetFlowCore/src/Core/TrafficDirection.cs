namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// The side of an interface a flow crossed: In when the interface is the flow's input, Out when
    /// it is its output.
    /// </summary>
    public enum TrafficDirection
    {
        In = 0,
        Out = 1
    }
}
