using System;

namespace DataNet
{
    /// <summary>
    /// This class defines the data for the node event
    /// </summary>
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(NodeInformation NodeInfo)
        {
            this.NodeInfo = NodeInfo;
        }

        public NodeInformation NodeInfo;
    }

    /// <summary>
    /// This class defines the data for the node event
    /// </summary>
    public class NodeMessageEventArgs : NodeEventArgs
    {
        public NodeMessageEventArgs(NodeInformation NodeInfo, OpCodeEnum CommandOpCode)
            : 
            base(NodeInfo)
        {
            this.CommandOpCode = CommandOpCode;
        }

        public OpCodeEnum CommandOpCode;
    }
}
