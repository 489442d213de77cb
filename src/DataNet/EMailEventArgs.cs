using System;

namespace DataNet
{
    /// <summary>
    /// This class defines the data for the e-mail event
    /// </summary>
    public class EMailEventArgs : EventArgs
    {
        public EMailEventArgs(EMailMessageInformation EMailMessageInfo)
        {
            this.EMailMessageInfo = EMailMessageInfo;
        }

        public EMailMessageInformation EMailMessageInfo;
    }
}
