using System;

namespace DataNet
{
    /// <summary>
    /// This class defines the data for the SMS event
    /// </summary>
    public class SMSEventArgs : EventArgs
    {
        public SMSEventArgs(SMSMessageInformation SMSMessageInfo)
        {
            this.SMSMessageInfo = SMSMessageInfo;
        }

        public SMSMessageInformation SMSMessageInfo;
    }
}
