/*
 * Event argument carriers for the receiver and collectors: one holds a receiver exception, one a
 * newly heard collector and one the interface whose capture started or stopped. Each keeps its
 * constructor argument in a property that cannot be set from outside.
 */
using System;

namespace ValteMex.NetFlow.Core
{
    public class ReceiverExceptionEventArgs : EventArgs
    {
        public ReceiverExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public string Message
        {
            // Reads through Exception, so it needs the event to have been built with a non-null
            // exception.
            get { return Exception.Message; }
        }
    }

    public class NetFlowCollectorEventArgs : EventArgs
    {
        public NetFlowCollectorEventArgs(NetFlowCollector collector)
        {
            Collector = collector;
        }

        public NetFlowCollector Collector { get; private set; }
    }

    public class CollectorCaptureEventArgs : EventArgs
    {
        public CollectorCaptureEventArgs(NetworkInterface nic)
        {
            Nic = nic;
        }

        public NetworkInterface Nic { get; private set; }
    }
}
