using System;
using System.ComponentModel;

namespace ValteMex.Common.ApplicationServices
{
    /// <summary>
    /// Raised before an application takes new start data from a second start; a handler sets
    /// Cancel to keep the current data.
    /// </summary>
    public class RuntimeDataChangeEventArgs : CancelEventArgs
    {
    }

    /// <summary>
    /// Raised after an application has taken new start data.
    /// </summary>
    public class RuntimeDataChangedEventArgs : EventArgs
    {
    }
}
