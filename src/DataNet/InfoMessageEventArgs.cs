using System;

namespace DataNet
{
    /// <summary>
    /// This class defines the data for the InfoMessage event
    /// </summary>
    public class InfoMessageEventArgs : EventArgs
    {
        public string InfoMessage;
        public bool BufferInfo;

        /// <summary>
        /// Default class constructor
        /// </summary>
        /// <param name="InfoMessage">Information message to be used as the event argument data</param>
        public InfoMessageEventArgs(string InfoMessage, bool BufferInfo)
        {
            this.InfoMessage = InfoMessage;
            this.BufferInfo = BufferInfo;
        }
    }
}
