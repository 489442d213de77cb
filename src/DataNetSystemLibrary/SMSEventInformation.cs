/*
 * Records an SMS event whose type the caller chooses, keeping the message text as the event
 * description along with the recipients string.
 */
using System;

namespace DataNet
{   
    [Serializable]
    public class SMSEventInformation : EventInformation
    {
        public string RecipientsString;
        public SMSEventInformation(EventTypeEnum SMSEventType, string MessageText, string eRecipientsString)
            :base(SMSEventType)
        {
            EventType=SMSEventType;
            EventDescription = MessageText;
            RecipientsString = eRecipientsString;
        }
    }
}
